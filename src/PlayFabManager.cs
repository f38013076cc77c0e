using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;

namespace Assets.Scripts
{
    /// <summary>
    /// Keeps GameData on the server as JSON under one key of the player's data, since the asset
    /// does not keep its changes in a built player.
    /// </summary>
    public static class PlayFabManager
    {
        public enum PlayFabStats
        {
            Wins,
        }

        const string GameDataKey = "GameData";

        public static void SendGameData()
        {
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string> { { GameDataKey, JsonConvert.SerializeObject(GameManager.Instance.gamedata) } }
            }, result => { }, OnlineServicesManager.OnError);
        }

        /// <summary>
        /// Fills GameData from the saved copy, if there is one.
        /// </summary>
        public static void GetGameData()
        {
            PlayFabClientAPI.GetUserData(new GetUserDataRequest(), result =>
            {
                if (result.Data.TryGetValue(GameDataKey, out UserDataRecord record))
                {
                    JsonConvert.PopulateObject(record.Value, GameManager.Instance.gamedata);
                    EventManager.Instance.OnGetUserCustomDataRecievingSuccesEvent.Invoke(record.Value);
                }
            }, OnlineServicesManager.OnError);
        }
    }
}
