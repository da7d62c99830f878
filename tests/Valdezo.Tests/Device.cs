using System.Collections.Generic;
using TalsaRa;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.Home;
using Valdezo.Data;

namespace Valdezo.Tests
{
    /// <summary>A device the game has never run on, a scene for the game's dialogs, the app's restart.</summary>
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

        private static GameObject scene_;
        private static GameManager manager_;

        /// <summary>
        /// A home scene's root, whose panel holds the dialogs the game opens, kept over scene loads. A game manager made
        /// for it stays switched off, so the title flow does not start behind the test. LeaveScene removes both.
        /// </summary>
        public static void Scene()
        {
            if (Object.FindObjectOfType<GameManager>() == null) {
                GameManager.CreateInstance();
                manager_ = GameManager.Instance_;
                manager_.enabled = false;
            }
            scene_ = new GameObject("HomeScene_UI Root");
            Object.DontDestroyOnLoad(scene_);
            scene_.AddComponent<UIPanel>();
            scene_.AddComponent<HomeSceneManager>();
        }

        /// <summary>
        /// Steps frames until the device restarts the app, and gives the scenes the new start loaded (its boot scene). They are not
        /// built, so the new start does not run behind the test.
        /// </summary>
        public static List<string> RunUntilRestart()
        {
            var loaded = new List<string>();
            EngineHost.SceneBuilder = loaded.Add;
            try {
                Game.RunUntil(() => loaded.Count > 0);
            } finally {
                EngineHost.SceneBuilder = ValdezoPlayer.SceneBuilder.Build;
            }
            return loaded;
        }

        public static void LeaveScene()
        {
            Object.Destroy(scene_);
            if (manager_ != null) {
                Object.Destroy(manager_.gameObject);
                manager_ = null;
            }
        }
    }
}
