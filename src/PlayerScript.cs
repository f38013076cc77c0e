/*
 * Drives the player's reactions during a stage. It starts the run animation and sets the cat's
 * collider when the game starts. It also turns physics contacts into sounds, shadows and game-over
 * outcomes. Ground contacts play one landing sound per jump, because JumpPlayer and HighJumpPlayer
 * clear the flag that a landing sets. Reaching Home raises OnGameOver with true; floors, traps,
 * the saw and the crane car go through GameOver, which raises it with false. Several handlers also
 * change Time.timeScale, which the pause and resume logic in UIManager relies on.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using Assets.Scripts;


public class PlayerScript : MonoBehaviour
{
    public Animator PlayerAnimator;
    public GameObject Shadow;
    public GameObject DeathShadow;
    public Animator CatAnimator;

    /// <summary>
    /// Set only by the OnGameStart listener, so ground contacts before the run starts make no
    /// sound.
    /// </summary>
    bool _isGameStart;

    public float MaxSize;

    Rigidbody2D rigidbody2d;
    public float MaxYOnFall;
    public float MaxOnFall;
    public bool isHome;


    public float Speed;

    string msg;

    /// <summary>
    /// True after a landing sound has played; each jump method clears it so the next landing plays
    /// exactly once.
    /// </summary>
    bool isGroundSoundPlaying;

    public GameObject Trap;
    public GameObject PoofEffect;

    void Start()
    {

        // Cached once because GameOver, the Home branch and the trap branch all change this body.
        rigidbody2d = GetComponent<Rigidbody2D>();

        EventManager.Instance.OnGameStart.AddListener(() =>
        {
            _isGameStart = true;
            PlayerAnimator.SetTrigger("Run");
            // Each listed stage sets the cat's box collider offset and size; a stage not listed
            // keeps the collider as authored.
            if (Singletone.SelectedStage == Singletone.Stages.LivingRoom)
            {
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.4f,-1.65f);
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(2.07f,4.89f);
            }
            else if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
            {
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.4f,-1.65f);
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(2.07f,4.89f);
            }
            else if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.4f,-1.65f);
                CatAnimator.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(2.07f,4.89f);
            }
        });


        EventManager.Instance.OnGameOver.AddListener(delegate (bool b) { });
    }

    
    /// <summary>
    /// Waits until PlayerController.grounded is true, then clears the jump flag on the animator.
    /// </summary>
    IEnumerator WaitPlay()
    {
        yield return new WaitUntil(() => PlayerController.grounded);

        PlayerAnimator.SetBool("jump", false);

    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // A time scale of zero (paused or frozen) skips the landing, and the flag limits the sound
        // to the first ground contact after a jump.
        if (col.gameObject.tag == "Ground" && Time.timeScale>0 &&  _isGameStart && !isGroundSoundPlaying)
        {
            Shadow.SetActive(true);
            isGroundSoundPlaying = true;

            // The junkyard uses the steel tap sound; every other stage uses footsteps.
            if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {
                AudioManager.instance.PlayOnShot(AudioManager.instance.SteelTapclip, 1f, AudioManager.instance.SteelTapSound);
            }
            else
            {
                AudioManager.instance.PlayOnShot(AudioManager.instance.FootStepSound, 1f, AudioManager.instance.FootStepSource);
            }            
        }

        // Falling onto the floor ends the run as a failure; the scale shrinks by 0.34 on each
        // axis, so 1.0 becomes 0.66.
        if (col.gameObject.tag == "Floor")
        {
            Debug.Log("Florr");
            DeathShadow.SetActive(false);
            Shadow.SetActive(false);
            PlayerAnimator.SetTrigger("Fall");
            GameOver();
            transform.localScale = new Vector2(transform.localScale.x - 0.34f, transform.localScale.y - 0.34f);
        }

        // The only case in this class that raises OnGameOver with true; time scale 0 and a
        // non-simulated body freeze the scene while UIManager shows the result panel.
        if (col.gameObject.tag == "Home")
        {
            isHome = true;
            Time.timeScale = 0;
            rigidbody2d.isKinematic = true;
            rigidbody2d.simulated = false;

            EventManager.Instance.OnGameOver.Invoke(true);

        }
        // Detaching the object stops it from following its parent's movement; Trali later fades it
        // out when it enters that trigger.
        if (col.gameObject.name == "trali" || col.gameObject.name == "BurnedTyre")
        {
            col.transform.parent = null;
            AudioManager.instance.PlayOnShot(AudioManager.instance.TrolliSound, 1f, AudioManager.instance.TroliSource);
        }

        // Calls MoveUp on the car's Jaw, hides the player and stops time; the method keeps running
        // after deactivation, so GameOver still fires with time at 0.
        if (col.gameObject.name == "CarinCrane")
        {
            col.gameObject.GetComponent<Jaw>().MoveUp();
            gameObject.SetActive(false);
            Time.timeScale = 0f;

            AudioManager.instance.PlayOnShot(AudioManager.instance.Craneclip, 1f, AudioManager.instance.CraneSource);

            CatAnimator.SetTrigger("End");

            GameOver();
        }    
    }

    /// <summary>
    /// Shared failure ending: it freezes the body, plays the game-over track without looping and
    /// raises OnGameOver with false, which UIManager counts as a death and an attempt.
    /// </summary>
    void GameOver() 
    {
        rigidbody2d.isKinematic = true;

        AudioManager.instance.PlaySingleBG(AudioManager.instance.GameOverSound, 1f, false);

        EventManager.Instance.OnGameOver.Invoke(false);
    }

    /// <summary>
    /// Hides the landing shadow whenever the player leaves a ground collider.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            Shadow.SetActive(false);
        }
    }



    void OnTriggerEnter2D(Collider2D col)
    {
        // Cheese hides the pickup and sets the stamina slider to 20, whatever its current value.
        if (col.tag == "Cheese")
        {
            col.gameObject.SetActive(false);
            GameManager.Instance.StaminaSlider.value = 20f;

            AudioManager.instance.PlayOnShot(AudioManager.instance.ObjectCollectionSound, 1f, AudioManager.instance.ObjectCollect);
        }

        // Every trap stops physics and reparents the player under the trap's parent, so the player
        // moves with that parent.
        if (col.gameObject.tag == "Trap")
        {                CatController.IsMouseTrapped = true;

            rigidbody2d.simulated = false;
            transform.parent = col.transform.parent;

            // Ordinary traps hide their own object, show the Trap object on the player and snap
            // the player to the trap's x position.
            if (col.gameObject.name != "Saw")
            {
                col.gameObject.SetActive(false);
                Trap.SetActive(true);

                rigidbody2d.isKinematic = true;
                transform.position = new Vector3(col.transform.position.x, transform.position.y, transform.position.z);

                AudioManager.instance.PlayOnShot(AudioManager.instance.ObjectCollectionSound, 1f, AudioManager.instance.TrapSource);
            }

            // The saw hides the player and shows blood at the saw's position; execution continues,
            // so the end animations and GameOver below still run.
            if (col.gameObject.name == "Saw")
            {
                AudioManager.instance.PlayOnShot(AudioManager.instance.BodyCutclip, 1f, AudioManager.instance.BodyCutSound);

                GameManager.Instance.ShowBloodSpatter(col.gameObject.transform.position);

                gameObject.SetActive(false);
            }
            OnGameOverPlayRatTrapAnimation();
            GameOver();

        }
    }

    /// <summary>
    /// Sets the time scale to 2 and plays the end animations on both the player and the cat; the
    /// trap path calls it just before GameOver.
    /// </summary>
    public void OnGameOverPlayRatTrapAnimation()
    {
        Time.timeScale = 2;
        PlayerAnimator.SetTrigger("End");
        PlayerAnimator.SetBool("jump", false);
        CatAnimator.SetTrigger("End");
    }

    /// <summary>
    /// Clearing the flag lets the next ground contact play its landing sound again.
    /// </summary>
    public void JumpPlayer()
    {
        isGroundSoundPlaying = false;
        AudioManager.instance.PlayOnShot(AudioManager.instance.JumpSound, 1f, AudioManager.instance.JumpSoundSource);
    }

    /// <summary>
    /// Same as JumpPlayer, plus the poof effect shown for three seconds.
    /// </summary>
    public void HighJumpPlayer()
    {
        isGroundSoundPlaying = false;
        StartCoroutine(HidePoofEffect());
        AudioManager.instance.PlayOnShot(AudioManager.instance.JumpSound, 1f, AudioManager.instance.JumpSoundSource);
    }

  /// <summary>
  /// Toggling the effect off and on restarts it even if it is still showing; the realtime wait
  /// lasts three real seconds at any time scale.
  /// </summary>
  IEnumerator HidePoofEffect() {

        StopAllCoroutines();
        PoofEffect.SetActive(false);
        PoofEffect.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        PoofEffect.SetActive(false);

    }    



}
