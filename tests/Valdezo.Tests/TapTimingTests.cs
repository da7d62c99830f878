using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.HomeDialog.Settings;
using Valdezo.Scene.TapTimingSettingScene;
using Valdezo.Scene.TapTimingSettingScene.Popups;
using Valdezo.Utility;
using ValdezoPlayer;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 21: the tap timing setting's result: the mean of the measured taps, in frames, kept as the player's setting and shown by the settings.</summary>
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
    }
}
