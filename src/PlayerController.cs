/*
 * Makes the mouse jump on a mouse-button press while a run is going and the mouse is grounded. The
 * vertical velocity becomes JumpForce, the jump animation starts, and the selected stage's jump
 * count in GameManager goes up. The run state comes from the start, pause and game-over events,
 * and grounded comes from collisions with objects tagged Ground.
 */
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The mouse's jump: a tap while it touches Ground during a run.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is not reset when a new PlayerController starts; it keeps whatever the
        /// last Ground collision left.
        /// </summary>
        public static bool grounded;

        public float JumpForce;

        bool isRunning;

        Rigidbody2D rigidbody2d;
        PlayerScript player;

        void Start()
        {
            rigidbody2d = GetComponent<Rigidbody2D>();
            player = GetComponent<PlayerScript>();

            EventManager.Instance.OnGameStart.AddListener(() =>
            {
                isRunning = true;
            });
            EventManager.Instance.OnGamePause.AddListener(() =>
            {
                isRunning = false;
            });
            EventManager.Instance.OnGameOver.AddListener((completed) =>
            {
                isRunning = false;
            });
        }

        void Update()
        {
            if (isRunning && grounded && Input.GetMouseButtonDown(0))
            {
                // Cleared at once, so further presses do nothing until Ground is touched again.
                grounded = false;
                // The horizontal velocity is kept and only the vertical one is set, to 10 as Host
                // builds it.
                rigidbody2d.velocity = new Vector2(rigidbody2d.velocity.x, JumpForce);
                player.PlayerAnimator.SetBool("jump", true);
                player.JumpPlayer();
                player.StartCoroutine("WaitPlay");

                if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
                {
                    GameManager.Instance.LivingJumps++;
                }
                else if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
                {
                    GameManager.Instance.KitchenJumps++;
                }
                else if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
                {
                    GameManager.Instance.JunkyardJumps++;
                }
            }
        }

        void OnCollisionEnter2D(Collision2D col)
        {
            if (col.gameObject.tag == "Ground")
            {
                grounded = true;
            }
        }

        void OnCollisionExit2D(Collision2D col)
        {
            if (col.gameObject.tag == "Ground")
            {
                grounded = false;
            }
        }
    }
}
