using TalsaRa;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 25: the debug connection selector's delete button forgets the saved player and the device's account.</summary>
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
    }
}
