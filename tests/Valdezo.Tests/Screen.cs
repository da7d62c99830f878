using System.Collections.Generic;
using System.Linq;
using TalsaRa;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Tests
{
    /// <summary>Dialogs and screen parts as their prefabs give them, found by the names their wiring gives them, and a player with master data.</summary>
    public static class Screen
    {
        private static readonly List<GameObject> made_ = new List<GameObject>();

        /// <summary>
        /// A player new to the server on a fresh device (no held data, settings, token nor keychain; the master data
        /// stays), signed in as the title screen does it.
        /// </summary>
        public static void NewPlayer()
        {
            DataManager.PlayerData = new PlayerData();
            DataManager.UserPreference = new UserPreference();
            DataManager.PlayerToken = null;
            Game.Start();
            MonoBehaviourSingleton<NativePlatformManager>.Instance.DbgDeleteKeychainData();
            Game.Call(done => ApiManager.Instance.ManageTitle(done));
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
        }

        /// <summary>
        /// A new player with the master data downloaded as the first download does it, the player's holdings read
        /// against it.
        /// </summary>
        public static void SignInWithMasterData()
        {
            NewPlayer();
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, Valdezo.Utility.DownloadShow.Full, Valdezo.Utility.DownloadType.All, false, null, "3"));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
        }

        /// <summary>The component of that type on the object of that name under root (a field's wired object: userNameLabel_ is "UserNameLabel").</summary>
        public static T Part<T>(Component root, string name) where T : Component
        {
            return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
        }

        /// <summary>
        /// A dialog or part built in place as its prefab would be (wired, blank art; not a clone), woken, and initialised in
        /// a parent of its own when it is a dialog.
        /// </summary>
        public static T Dialog<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            made_.Add(go);
            go.SetActive(false);
            var part = (T)ValdezoPlayer.Wiring.AddWired(go, typeof(T), new List<Component>());
            go.SetActive(true);
            var dialog = part as Valdezo.Dialog.BaseDialog;
            if (dialog != null) {
                made_.Add(new GameObject(typeof(T).Name + "Parent"));
                dialog.Initialize(made_[made_.Count - 1]);
            }
            return part;
        }

        /// <summary>Destroys the dialogs and parts made for a test, so that none is left open or updating for the next.</summary>
        public static void Clear()
        {
            made_.ForEach(Object.DestroyImmediate);
            made_.Clear();
        }
    }

    /// <summary>A test of dialogs and screen parts, which are destroyed after it.</summary>
    public abstract class ScreenTest : System.IDisposable
    {
        public void Dispose()
        {
            Screen.Clear();
        }
    }
}
