// Stand-in for the PlayFab game service and its client API (a game server and sign-in, not
// rebuilt here): an in-memory service in this process. Each call is answered on a later frame, as
// over the network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;

        /// <summary>
        /// The real report starts from the API endpoint and adds any error details; here it is only
        /// a fixed prefix and the message.
        /// </summary>
        public string GenerateErrorReport() => "PlayFab error: " + ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        class Account
        {
            public string DisplayName;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static Account player;

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() =>
            {
                bool created = !accounts.ContainsKey(request.CustomId);
                if (created && !request.CreateAccount)
                {
                    throw new InvalidOperationException("User not found");
                }
                if (created)
                {
                    accounts[request.CustomId] = new Account();
                }
                player = accounts[request.CustomId];
                return new LoginResult { NewlyCreated = created };
            }, resultCallback, errorCallback);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() => new GetUserDataResult
            {
                Data = Player().Data.ToDictionary(pair => pair.Key, pair => new UserDataRecord { Value = pair.Value })
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() =>
            {
                Account account = Player();
                foreach (var pair in request.Data)
                {
                    account.Data[pair.Key] = pair.Value;
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() =>
            {
                Account account = Player();
                foreach (StatisticUpdate statistic in request.Statistics)
                {
                    account.Statistics[statistic.StatisticName] = statistic.Value;
                }
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        /// <summary>
        /// The players that have the statistic, highest first.
        /// </summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() =>
            {
                Player();
                return new GetLeaderboardResult
                {
                    Leaderboard = accounts.Values.Where(a => a.Statistics.ContainsKey(request.StatisticName))
                        .OrderByDescending(a => a.Statistics[request.StatisticName])
                        .Take(request.MaxResultsCount)
                        .Select(a => new PlayerLeaderboardEntry { DisplayName = a.DisplayName, StatValue = a.Statistics[request.StatisticName] })
                        .ToList()
                };
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, ErrorCallback errorCallback)
        {
            Answer(() =>
            {
                Account account = Player();
                if (request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
                {
                    throw new InvalidOperationException("Invalid display name: it must have 3 to 25 characters");
                }
                account.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult();
            }, resultCallback, errorCallback);
        }

        static Account Player() => player ?? throw new InvalidOperationException("Must be logged in to call this method");

        static void Answer<T>(Func<T> call, Action<T> resultCallback, ErrorCallback errorCallback)
        {
            // Every answer comes exactly one frame after the call; the real service answers after
            // a network round trip, which can take many frames or fail, which this stub never
            // does.
            new MonoBehaviour().StartCoroutine(AnswerLater(call, resultCallback, errorCallback));
        }

        static IEnumerator AnswerLater<T>(Func<T> call, Action<T> resultCallback, ErrorCallback errorCallback)
        {
            yield return null;
            T result;
            try
            {
                result = call();
            }
            catch (InvalidOperationException e)
            {
                // Only an InvalidOperationException becomes an error callback, carrying a message
                // alone; the real PlayFabError also has an error code and HTTP status, and any
                // other exception here escapes into the frame.
                errorCallback(new PlayFabError { ErrorMessage = e.Message });
                yield break;
            }
            resultCallback(result);
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public bool NewlyCreated;
    }

    public class GetUserDataRequest
    {
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int MaxResultsCount;
    }

    public class PlayerLeaderboardEntry
    {
        public string DisplayName;
        public int StatValue;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class UpdateUserTitleDisplayNameRequest
    {
        public string DisplayName;
    }

    public class UpdateUserTitleDisplayNameResult
    {
    }
}
