using TalsaRa;
using UnityEngine;
using Valdezo.Scene.Home;
using Valdezo.Data;

namespace Valdezo.Tests
{
    /// <summary>Jobs 1, 2, 3, 20 and 24: a device the game has never run on, and a scene for the game's dialogs.</summary>
    internal static class Device
    {
        /// <summary>A fresh data folder, no data held nor saved, no download running, no player token and no platform account.</summary>
        public static void Fresh()
        {
            DataManager.Instance.OnInitialize();
            DataManager.DownloadList = new DownloadList();
            DataManager.UserPreference = new UserPreference();
            DataManager.PlayerToken = null;
            Singleton<AssetDownloadManager>.Instance.Stop();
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

        /// <summary>A home scene's root, whose panel holds the dialogs the game opens, kept over the scenes the game loads meanwhile; destroy it when done.</summary>
        public static GameObject Scene()
        {
            var root = new GameObject("HomeScene_UI Root");
            root.AddComponent<UIPanel>();
            Object.DontDestroyOnLoad(root);
            root.AddComponent<HomeSceneManager>();
            return root;
        }
    }
}
