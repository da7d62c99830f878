using System.Collections.Generic;
using UnityEngine;
using Valdezo.Character;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.HomeDialog.Settings;
using Valdezo.Scene.InGame;
using Valdezo.Scene.TapTimingSettingScene;
using Valdezo.Scene.TapTimingSettingScene.Popups;
using Valdezo.Utility;
using ValdezoPlayer;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The tap timing setting's result: the mean of the measured taps, in frames, kept as the player's setting and shown by the settings.</summary>
    public class TapTimingTests
    {
        [Fact]
        public void MeasuredTapsBecomeTheSavedTapTimingInFrames()
        {
            Game.SignIn();
            var game = ScreenHelpers.SettledGameManager();   // else the scene manager's Awake starts it, and its first scene load drops this scene
            DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_ = game.CurrentDisplay_;   // the screen that opened the setting
            // the scene as its file holds it: the manager with its four popups, and the display that opens them
            var root = new GameObject("TapTimingSettingScene_UI Root");
            root.SetActive(false);
            var manager = (TapTimingSettingSceneManager)Wiring.AddWired(root, typeof(TapTimingSettingSceneManager), new List<Component>());
            T Popup<T>() where T : Component
            {
                var popup = (T)Prefabs.Load("Prefab/" + typeof(T).Name, typeof(T));
                popup.transform.SetParent(root.transform, false);
                return popup;
            }
            var result = manager.TapTimingSettingResultPopup_ = Popup<TapTimingSettingResultPopup>();
            manager.TapTimingSettingStartPopup_ = Popup<TapTimingSettingStartPopup>();
            manager.TapTimingSettingCancelPopup_ = Popup<TapTimingSettingCancelPopup>();
            manager.TapTimingTestPlayConfirmPopup_ = Popup<TapTimingTestPlayConfirmPopup>();
            var go = new GameObject("TapTimingSettingSelecterDisplay");
            go.transform.SetParent(root.transform, false);
            var display = (TapTimingSettingSelecterDisplay)Wiring.AddWired(go, typeof(TapTimingSettingSelecterDisplay), new List<Component> { manager });
            root.SetActive(true);

            // the taps measured: 0.06 s, 0.04 s and 0.045 s early: a mean of -2.9 frames at 60 fps, shown and kept as -3
            manager.tapTimingTimeList_ = new List<float> { -0.06f, -0.04f, -0.045f };
            manager.TapTimingScenePopupType_ = TapTimingScenePopupType.SettingResultPopup;
            display.StartCoroutine(display.OnActivateStart());
            var label = (UILabel)GameTypes.GetValue(result, "frameLabel_");
            Game.RunUntil(() => !string.IsNullOrEmpty(label.text));
            Assert.Equal("-3", label.text);
            EventDelegate.Execute(((UIButton)GameTypes.GetValue(result, "decideButton_")).onClick);
            Game.RunUntil(() => DataManager.UserPreference.OptionTapTiming == -3, 5);

            Assert.Equal(-3, UserPreferenceUtility.Load().OptionTapTiming);
            Object.Destroy(root);

            // and shown again by the settings' tap timing slider, on the minus side the settings display's prefab gives it
            var settings = (GameObject)Object.Instantiate(Prefabs.Load("Prefab/HomeDialog/Displays/SettingsDisplay", typeof(GameObject)));
            var slider = (SettingsTopDisplay.SliderSettingClass)GameTypes.GetValue(settings.GetComponentInChildren<SettingsTopDisplay>(true), "tapTimigSlider_");
            Assert.Equal("-3", slider.percentNumLabel_.text);
            Object.Destroy(settings);
        }

        /// <summary>The tap timing setting's girl first shows with her eyes open, once its renderer is up: the face layer drawn, not the blink.</summary>
        [Fact]
        public void TheTapTimingSettingsGirlFirstShowsWithHerEyesOpen()
        {
            try {
                var render = Screen.Dialog<TapTimigSettingCharacterRender>();
                var face = (UITexture)GameTypes.GetValue(render, "faceImg");
                ((UITexture)GameTypes.GetValue(render, "mainImg")).mainTexture = face.mainTexture = new Texture2D(1, 1);
                face.alpha = 0.5f;
                Screen.Dialog<TapTimingSettingGirlImage>();
                Game.RunUntil(() => face.alpha != 0.5f, 2);
                Assert.Equal(1f, face.alpha);
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>
        /// The settings' test play button sets up the test play of the server's song 10002 (its chart downloaded), which the live's scene plays
        /// with the pause button exchanged for its cancel button: pressed as the player presses it, that ends the play and goes back to the tap
        /// timing setting, with no exception.
        /// </summary>
        [Fact]
        public void TheSettingsTestPlayPlaysItsSongAndItsCancelGoesBackToTheTapTimingSetting()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, "2"));   // the chart and the songs' cue sheet, as the first download brings them
            Game.Call(done => SoundDictionary.SoundResourceDictionary.Instance_.DictionaryCreate(done));   // as the title makes it
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            var thrown = new List<string>();
            Application.LogCallback caught = (text, stack, type) => { if (type == LogType.Exception) thrown.Add(text); };
            Application.logMessageReceived += caught;
            try {
                // the button's fade into the live is the scene's load below: the game manager stands on the live's display already
                ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.InGamePlay);
                var settings = (GameObject)Object.Instantiate(Prefabs.Load("Prefab/HomeDialog/Displays/SettingsDisplay", typeof(GameObject)));
                EventDelegate.Execute(((UIButton)GameTypes.GetValue(settings.GetComponentInChildren<SettingsTopDisplay>(true), "tapTimingTestPlayButton_")).onClick);
                Object.Destroy(settings);
                SceneBuilder.Build("InGameScene");
                var live = Object.FindObjectOfType<InGameManagerBase>();
                live.UIManager_.SetActive(true);   // as the fade into it shows it
                Game.RunUntil(() => live.GameStateCurrent_ == GameState.PlayingSoundMotion);
                Assert.IsType<InGameTestPlayManager>(live);

                Assert.True(Taps.Tap("Pause", Taps.Targets()));

                Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.TapTimingSettingSelecter && !game.IsTransition_);
            } finally {
                Application.logMessageReceived -= caught;
                ScreenHelpers.SetCurrentDisplay(game, resting);
                // the scene left as the next screen's load leaves it: the live dropped (gone already once the setting has loaded) and the common UI it hid back
                Object.Destroy(GameObject.Find("InGame"));
                Object.Destroy(GameObject.Find("TapTimingSettingScene_UI Root"));
                Valdezo.Scene.CommonUI.CommonUIManager.Instance_.gameObject.SetActive(true);
            }
            Assert.Empty(thrown);
            Assert.Equal(TapTimingScenePopupType.SettingTestPlayConfirmPopup, DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_);
        }
    }
}
