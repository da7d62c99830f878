using TalsaRa;
using UnityEngine;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 25: the debug connection selector's delete button forgets the saved player and the device's account; the theater debug's script button picks debug script 1.</summary>
    public class DebugToolTests
    {
        [Fact]
        public void ConnectionSelectorDeletesTheSaveAndThePlatformAccount()
        {
            Device.NewPlayer();
            var selector = new GameObject("ConnectionSelecter");
            new GameObject("Log").AddComponent<UITextList>().transform.SetParent(selector.transform, false);
            var buttons = selector.AddComponent<ConnectionSelecterButton>();
            EngineHost.Step(1.0f / 30);
            Assert.True(UserPreferenceUtility.IsSaveData(DataManager.PlayerData.LastConnection));

            buttons.onPress(new GameObject("deleteSaveData"));

            Assert.False(UserPreferenceUtility.IsSaveData(DataManager.PlayerData.LastConnection));
            Assert.Null(MonoBehaviourSingleton<NativePlatformManager>.Instance.user_token);
        }

        [Fact]
        public void TheTheaterDebugsScriptButtonPicksDebugScriptOneAfterAStory()
        {
            Game.Start();
            var game = ScreenHelpers.SettledGameManager();
            var current = typeof(GameManager).GetProperty("CurrentDisplay_");
            var resting = game.CurrentDisplay_;
            // on the display a story plays on, which the button fades to (so the fade stays put)
            current.SetValue(game, GameManager.Displays.TheaterMain);
            ScriptFile.StartStory(2);
            new GameObject("TheaterDebug").AddComponent<TheaterDebug>().Test_OnClickDebug(0);
            current.SetValue(game, resting);
            Assert.Equal(ScriptFile.EventType.Debug, ScriptFile.GetEventType());
            Assert.Equal(1, ScriptFile.ScriptIndex);
        }
    }
}
