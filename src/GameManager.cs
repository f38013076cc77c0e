using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// Holds the game data and the stages: shows the selected stage and scrolls it left while a
    /// run lasts, keeps this run's jumps, and starts a replayed run by itself.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        public GameData gamedata;

        public Text DeathsText;
        public Slider StaminaSlider;

        public Transform LivingRoomTransform;
        public Transform KitchenTransform;
        public Transform JunkyardTransform;

        public GameObject BloodSpatter;

        /// <summary>
        /// Units a second of scaled time that the stage moves left during a run.
        /// </summary>
        public float Speed;

        public int LivingJumps;
        public int KitchenJumps;
        public int JunkyardJumps;

        bool isRunning;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            EventManager.Instance.OnGameStart.AddListener(() =>
            {
                Singletone.Gamestate = Singletone.GameState.Start;
                LivingRoomTransform.gameObject.SetActive(false);
                KitchenTransform.gameObject.SetActive(false);
                JunkyardTransform.gameObject.SetActive(false);
                SelectedStageTransform().gameObject.SetActive(true);
                isRunning = true;
            });

            EventManager.Instance.OnGameOver.AddListener((completed) =>
            {
                isRunning = false;
            });

            // Retry sets Replay before reloading the scene.
            if (Singletone.Gamestate == Singletone.GameState.Replay)
            {
                StartCoroutine(Replay());
            }
        }

        IEnumerator Replay()
        {
            // Every Start has run by the next frame.
            yield return null;
            UIManager.Instance.PlayGame();
        }

        void Update()
        {
            if (isRunning)
            {
                Transform stage = SelectedStageTransform();
                stage.localPosition = new Vector3(stage.localPosition.x - Speed * Time.deltaTime, stage.localPosition.y, stage.localPosition.z);
            }
        }

        Transform SelectedStageTransform()
        {
            if (Singletone.SelectedStage == Singletone.Stages.Kitchen)
            {
                return KitchenTransform;
            }
            if (Singletone.SelectedStage == Singletone.Stages.Junkyard)
            {
                return JunkyardTransform;
            }
            return LivingRoomTransform;
        }

        public void ShowBloodSpatter(Vector3 position)
        {
            BloodSpatter.transform.position = position;
            BloodSpatter.SetActive(true);
        }
    }
}
