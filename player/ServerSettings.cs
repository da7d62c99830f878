using System;

namespace ValdezoPlayer
{
    /// <summary>
    /// Points the game at a server through its own settings, as its connection selector does: the servers of the
    /// UserPreference of the last connection (ApiServer = base/api, AssetsServer = base, MasterDataServer =
    /// base/master, StatusServer = base/status/status.bin, Webview = base/webview, Information = base/webview/information.html, the news page).
    /// A saved preference is loaded, changed and saved again; with none, the game's fresh one gets the servers.
    /// </summary>
    static class ServerSettings
    {
        public static void Apply(string server)
        {
            var dataManager = GameTypes.Get("Valdezo.Data.DataManager");
            var utility = GameTypes.Get("Valdezo.Utility.UserPreferenceUtility");
            if (dataManager == null || utility == null)
            {
                Console.WriteLine("player: UserPreference is not in the build yet; the game's servers stay unset");
                return;
            }
            var baseUrl = server.TrimEnd('/');
            var connection = (string)GameTypes.Call(utility, "LastConnectionLoad");
            GameTypes.SetValue(GameTypes.GetValue(dataManager, "PlayerData"), "LastConnection", connection);
            bool saved = (bool)GameTypes.Call(utility, "IsSaveData", connection);
            var preference = saved ? GameTypes.Call(utility, "Load", connection) : GameTypes.GetValue(dataManager, "UserPreference");
            GameTypes.SetValue(preference, "ApiServer", baseUrl + "/api");
            GameTypes.SetValue(preference, "AssetsServer", baseUrl);
            GameTypes.SetValue(preference, "MasterDataServer", baseUrl + "/master");
            GameTypes.SetValue(preference, "StatusServer", baseUrl + "/status/status.bin");
            GameTypes.SetValue(preference, "Webview", baseUrl + "/webview");
            GameTypes.SetValue(preference, "Information", baseUrl + "/webview/information.html");
            GameTypes.SetValue(dataManager, "UserPreference", preference);
            if (saved) GameTypes.Call(utility, "Save", preference);
            Console.WriteLine("player: game server " + baseUrl + " (connection " + connection + ")");
        }
    }
}
