using TalsaRa;
using Valdezo.Data;

namespace Valdezo.Tests
{
    /// <summary>Jobs 1, 2, 3 and 20: a device the game has never run on.</summary>
    internal static class Device
    {
        /// <summary>A fresh data folder, no data held nor saved, no player token and no platform account.</summary>
        public static void Fresh()
        {
            DataManager.Instance.OnInitialize();
            DataManager.DownloadList = new DownloadList();
            DataManager.UserPreference = new UserPreference();
            DataManager.PlayerToken = null;
            Game.Start();
            MonoBehaviourSingleton<NativePlatformManager>.Instance.DbgDeleteKeychainData();
        }

        /// <summary>A new player on a fresh device, signed in as the title screen does it.</summary>
        public static void NewPlayer()
        {
            Fresh();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
        }
    }
}
