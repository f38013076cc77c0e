using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Shows each stage's lock and purchase offer while it is locked, and selects an unlocked
    /// stage. The living room is always unlocked.
    /// </summary>
    public class LevelDetailManager : MonoBehaviour
    {
        public static LevelDetailManager Instance;

        public GameObject KitchenLockedGameObject;
        public GameObject KitchenUnloackedGameObject;
        public GameObject JunkyardLockedGameObject;
        public GameObject JunkyardUnloackedGameObject;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            ShowLocks();

            // Saved progress arrives after login and may unlock stages.
            EventManager.Instance.OnGetUserCustomDataRecievingSuccesEvent.AddListener((string data) =>
            {
                ShowLocks();
            });
        }

        void ShowLocks()
        {
            KitchenLockedGameObject.SetActive(!GameManager.Instance.gamedata.KitchenUnlocked);
            KitchenUnloackedGameObject.SetActive(!GameManager.Instance.gamedata.KitchenUnlocked);
            JunkyardLockedGameObject.SetActive(!GameManager.Instance.gamedata.JunkYardUnlocked);
            JunkyardUnloackedGameObject.SetActive(!GameManager.Instance.gamedata.JunkYardUnlocked);
        }

        /// <summary>
        /// stage is a Singletone.Stages value, as the stage's button passes it.
        /// </summary>
        public void SelectStage(int stage)
        {
            Singletone.Stages selected = (Singletone.Stages)stage;

            if (selected == Singletone.Stages.LivingRoom
                || (selected == Singletone.Stages.Kitchen && GameManager.Instance.gamedata.KitchenUnlocked)
                || (selected == Singletone.Stages.Junkyard && GameManager.Instance.gamedata.JunkYardUnlocked))
            {
                Singletone.SelectedStage = selected;
            }
        }
    }
}
