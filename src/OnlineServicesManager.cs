/*
 * Talks to PlayFab. Start logs in with the device's identifier as a custom id, creating an account
 * the first time; on success it sets IsLogin, raises OnNewUserCreatedEvent for a new account,
 * loads the saved GameData and asks for the Wins leaderboard. GetLeaderboard raises its call event
 * at once and, when the answer arrives, stores it and raises either the empty or the ready event.
 * Every request reports errors through OnError, which only logs them.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Logs the device in at start, creating its account, then loads the saved data and the Wins
    /// leaderboard. Posts the score and the display name. Errors are logged.
    /// </summary>
    public class OnlineServicesManager : MonoBehaviour
    {
        public static OnlineServicesManager Instance;

        /// <summary>
        /// False until the login answer arrives, since these PlayFab calls return before their
        /// callbacks run.
        /// </summary>
        public bool IsLogin;

        /// <summary>
        /// Cap on the entries requested; with 10, at most ten come back.
        /// </summary>
        public int LeaderboardSize = 10;

        public List<PlayerLeaderboardEntry> Leaderboard = new List<PlayerLeaderboardEntry>();

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true }, result =>
            {
                IsLogin = true;

                if (result.NewlyCreated)
                {
                    EventManager.Instance.OnNewUserCreatedEvent.Invoke();
                }

                PlayFabManager.GetGameData();
                GetLeaderboard(PlayFabManager.PlayFabStats.Wins.ToString());
            }, OnError);
        }

        public void GetLeaderboard(string statistic)
        {
            EventManager.Instance.OnLeaderboardCallEvent.Invoke();

            PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest { StatisticName = statistic, MaxResultsCount = LeaderboardSize }, result =>
            {
                // The list is replaced, not appended to; on an error it keeps its old entries, and
                // neither the empty nor the ready event is raised.
                Leaderboard = result.Leaderboard;

                if (Leaderboard.Count == 0)
                {
                    EventManager.Instance.OnLeaderboardEmptyEvent.Invoke();
                }
                else
                {
                    EventManager.Instance.OnLeaderboardReadyToShow.Invoke();
                }
            }, OnError);
        }

        public void UpdatePlayerStat(string statistic, int value)
        {
            PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = statistic, Value = value } }
            }, result => { }, OnError);
        }

        public void UpdatePlayerDisplayName(string name)
        {
            PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = name }, result => { }, OnError);
        }

        public static void OnError(PlayFabError error)
        {
            Debug.Log(error.GenerateErrorReport());
        }
    }
}
