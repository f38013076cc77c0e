/*
 * Holds the scene's shared events as UnityEvent fields built at field initialisation, so any
 * script can add listeners in its Start without a null check. Awake publishes this instance, and
 * one built in a new scene replaces it; listeners added to the old one do not carry over.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts
{
    /// <summary>
    /// The scene's events, raised and heard by every script through Instance.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        public static EventManager Instance;

        public UnityEvent OnGameStart = new UnityEvent();
        public UnityEvent OnGamePause = new UnityEvent();
        public UnityEvent OnGameResume = new UnityEvent();
        public UnityEvent OnZDepthEffect = new UnityEvent();
        public UnityEvent OnResetZDepthEffect = new UnityEvent();
        public UnityEvent OnNewUserCreatedEvent = new UnityEvent();
        public UnityEvent OnLeaderboardCallEvent = new UnityEvent();
        public UnityEvent OnLeaderboardEmptyEvent = new UnityEvent();
        public UnityEvent OnLeaderboardReadyToShow = new UnityEvent();

        /// <summary>
        /// True when the stage was completed.
        /// </summary>
        public UnityEvent<bool> OnGameOver = new UnityEvent<bool>();

        /// <summary>
        /// Raised by PlayFabManager with the saved JSON after that JSON has filled GameData.
        /// </summary>
        public UnityEvent<string> OnGetUserCustomDataRecievingSuccesEvent = new UnityEvent<string>();
        public UnityEvent<string> OnSuccessfullStringEvent = new UnityEvent<string>();

        void Awake()
        {
            Instance = this;
        }
    }
}
