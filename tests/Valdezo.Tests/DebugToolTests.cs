using System.Linq;
using TalsaRa;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.EventScript;
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.Scene;
using Valdezo.Scene._3DModelDebug;
using Valdezo.Scene.Menu;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The debug connection selector's delete button forgets the saved player and the device's account; the theater debug's script button picks debug script 1; the model debug loads the second avatar and plays a story motion, its next motion button wraps to the first motion, its screenshot leaves the active render texture as it was, its return with the head's and the body's skills on fills both skill slots, and it lists the costume table's rows; the debug menu back from a live of the master list shows that list with the song's row marked.</summary>
    public class DebugToolTests
    {
        /// <summary>The model debug's scene built for a new player past the tutorial, as the music select that leads to it is, with the tables the title loads.</summary>
        private static GameObject modelDebug()
        {
            Screen.SignInWithMasterData();
            DataManager.UserPreference.TutorialClearFlag = true;
            Game.Call(done => AvatarModelInfomations.Instance.LoadAvatarIdModelInfomationList(done));
            Game.Call(done => CsvFile.Instance.StartCoroutine(CsvFile.Instance.LoadCpkCsvWithoutAndroidEffect(done)));
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("3DModelDebugScene");
            return GameObject.Find("3DModelDebugScene_UI Root");
        }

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

        /// <summary>
        /// The model debug's list of the avatars' models: the bundles its downloads name are in the download list (none
        /// fetched before: only the first download's files are), the first and then the second avatar's model loads, and the
        /// story motion picked from its list plays on each.
        /// </summary>
        [Fact]
        public void TheModelDebugLoadsTheSecondAvatarsModelAndPlaysAStoryMotionOnEach()
        {
            var unknown = new System.Collections.Generic.List<string>();
            Application.LogCallback caught = (text, stack, type) => { if (text.StartsWith("Unknown filename")) unknown.Add(text); };
            var root = modelDebug();
            Application.logMessageReceived += caught;
            try {
                root.GetComponentInChildren<ModelPreviewDisplay>(true).SetActive(true);
                var models = root.GetComponentInChildren<ModelParent>(true);
                System.Func<OutGameCharacterModelObjectLoader> loader = () => (OutGameCharacterModelObjectLoader)ValdezoPlayer.GameTypes.GetValue(models, "loader_");
                System.Action playsTheMotion = () => {
                    Game.RunUntil(() => ValdezoPlayer.Taps.Tap("MotionComboBox/wait", ValdezoPlayer.Taps.Targets()));
                    var body = loader().scriptSetter_.bodyInfoSetter_.targetAnimator_;
                    Assert.Equal("StoryMotion_001", ((AnimatorOverrideController)body.runtimeAnimatorController).clips[0].overrideClip.name);
                    Assert.True(body.GetCurrentAnimatorStateInfo(1).IsName("StoryMotionBase_01"));
                };
                // once the first avatar's model and the motion list are up, as a user waits for them
                playsTheMotion();
                var first = loader();
                var firstBody = (Animator)ValdezoPlayer.GameTypes.GetValue(models, "bodyAnimator_");
                Assert.True(ValdezoPlayer.Taps.Tap("AvatarComboBox/avatar_002", ValdezoPlayer.Taps.Targets()));
                // once her animators are the ones the debug drives
                Game.RunUntil(() => loader() != first && loader().isReady_ && (Animator)ValdezoPlayer.GameTypes.GetValue(models, "bodyAnimator_") != firstBody);
                Assert.True(loader().isSuccess_);
                playsTheMotion();
            } finally {
                Application.logMessageReceived -= caught;
                Object.DestroyImmediate(root);
            }
            Assert.Empty(unknown);
        }

        /// <summary>The model debug's next motion button goes through the story motions in turn (wait, then nod) and past the last back to the first, not the placeholder at the combo's head nor the last again.</summary>
        [Fact]
        public void TheModelDebugsNextMotionWrapsToTheFirstMotion()
        {
            var root = modelDebug();
            try {
                root.GetComponentInChildren<ModelPreviewDisplay>(true).SetActive(true);
                var models = root.GetComponentInChildren<ModelParent>(true);
                Game.RunUntil(() => ValdezoPlayer.Taps.Tap("MotionComboBox/wait", ValdezoPlayer.Taps.Targets()));
                var body = (Animator)ValdezoPlayer.GameTypes.GetValue(models, "bodyAnimator_");
                Assert.True(ValdezoPlayer.Taps.Tap("NextMotionButton", ValdezoPlayer.Taps.Targets()));
                Assert.Equal("StoryMotion_002", ((AnimatorOverrideController)body.runtimeAnimatorController).clips[0].overrideClip.name);
                Assert.True(ValdezoPlayer.Taps.Tap("NextMotionButton", ValdezoPlayer.Taps.Targets()));
                Assert.Equal("StoryMotion_001", ((AnimatorOverrideController)body.runtimeAnimatorController).clips[0].overrideClip.name);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>The model debug's screenshot button saves the camera's picture and leaves the render texture that was active so, not the temporary one it released.</summary>
        [Fact]
        public void TheModelDebugsScreenShotLeavesTheActiveRenderTextureAsItWas()
        {
            var root = modelDebug();
            try {
                root.GetComponentInChildren<ModelPreviewDisplay>(true).SetActive(true);
                Game.RunUntil(() => ValdezoPlayer.Taps.Tap("MotionComboBox/wait", ValdezoPlayer.Taps.Targets()));
                var active = RenderTexture.active;
                Assert.True(ValdezoPlayer.Taps.Tap("ScreenShotButton", ValdezoPlayer.Taps.Targets()));
                Assert.Same(active, RenderTexture.active);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>With the head's and the body's skill toggles on, the model debug's return puts the head's costume in the live's left skill slot and the body's in the right one.</summary>
        [Fact]
        public void TheModelDebugsReturnPutsTheHeadsAndTheBodysSkillCostumesInBothSlots()
        {
            var root = modelDebug();
            var game = GameManager.Instance_;
            var resting = game.CurrentDisplay_;
            var transition = ScreenHelpers.RunningTransition(game);
            try {
                root.GetComponentInChildren<ModelPreviewDisplay>(true).SetActive(true);
                var models = root.GetComponentInChildren<ModelParent>(true);
                Game.RunUntil(() => ValdezoPlayer.Taps.Tap("MotionComboBox/wait", ValdezoPlayer.Taps.Targets()));
                var head = DataManager.PlayerData.CostumeList.Last(c => c.MasterCostume != null && c.MasterCostume.Position == 1);
                var body = DataManager.PlayerData.CostumeList.Last(c => c.MasterCostume != null && c.MasterCostume.Position == 2);
                Assert.True(ValdezoPlayer.Taps.Tap("PlayerCostumeHeadComboBox/" + head.MasterCostume.Name, ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("PlayerCostumeBodyComboBox/" + body.MasterCostume.Name, ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("HeadSkillToggle", ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("BodySkillToggle", ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("ReturnButton", ValdezoPlayer.Taps.Targets()));
                // once avatar/setcostume has answered
                Game.RunUntil(() => (bool)ValdezoPlayer.GameTypes.GetValue(models, "isEndHttp_"));
                Assert.Equal(head.CostumeInfo.PlayerCostumeId, DataManager.InGamePrepareData.LeftPlayerCostumeId_);
                Assert.Equal(body.CostumeInfo.PlayerCostumeId, DataManager.InGamePrepareData.RightPlayerCostumeId_);
            } finally {
                ModelParent.IsPlayerHeadCostumeUseSkill_ = false;
                ModelParent.IsPlayerBodyCostumeUseSkill_ = false;
                Object.DestroyImmediate(root);
                ScreenHelpers.DropTransitionBegunSince(game, transition, resting);
            }
        }

        /// <summary>The model debug lists the heads, bodies and shoes of the costume table (cpka_acCM.cpk's Costume.csv) as it starts, reading each row's columns without IndexOutOfRange.</summary>
        [Fact]
        public void TheModelDebugListsTheCostumeTablesRows()
        {
            var shortRows = new System.Collections.Generic.List<string>();
            Application.LogCallback caught = (text, stack, type) => { if (text.Contains("IndexOutOfRange")) shortRows.Add(text); };
            var root = modelDebug();
            Application.logMessageReceived += caught;
            try {
                root.GetComponentInChildren<ModelPreviewDisplay>(true).SetActive(true);
                Game.RunUntil(() => root.GetComponentsInChildren<Transform>().Any(t => t.name == "School loafers" && t.parent.name == "ShoeComboBox"));
            } finally {
                Application.logMessageReceived -= caught;
                Object.DestroyImmediate(root);
            }
            Assert.Empty(shortRows);
        }

        [Fact]
        public void TheTheaterDebugsScriptButtonPicksDebugScriptOneAfterAStory()
        {
            Game.Start();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            // on the display a story plays on, which the button fades to (so the fade stays put)
            ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.TheaterMain);
            ScriptFile.StartStory(2);
            new GameObject("TheaterDebug").AddComponent<TheaterDebug>().Test_OnClickDebug(0);
            ScreenHelpers.SetCurrentDisplay(game, resting);
            Assert.Equal(ScriptFile.EventType.Debug, ScriptFile.GetEventType());
            Assert.Equal(1, ScriptFile.ScriptIndex);
        }

        /// <summary>Back from a live started from the debug menu's master list (the list and the row kept in static fields), the menu shows that list alone with the song's row marked: its cells are made as the scene loads, before the display's start marks one.</summary>
        [Fact]
        public void TheDebugMenuBackFromAMasterSongsLiveShowsTheMasterListWithTheSongMarked()
        {
            var masterShown = typeof(MenuSceneDisplay).GetField("isActiveMasterMusicScrollView_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // a second player on the server, the menu's guest
            Screen.NewPlayer();
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            masterShown.SetValue(null, true);
            MenuSceneDisplay.currentIndex_ = 1;
            try {
                ValdezoPlayer.SceneBuilder.Build("MenuScene");
                var display = GameObject.Find("MenuScene_UI Root").GetComponentInChildren<MenuSceneDisplay>(true);
                var master = (DebugMasterMusicScrollView)ValdezoPlayer.GameTypes.GetValue(display, "masterMusicScrollView_");
                display.StartCoroutine(display.OnActivateStart());
                Game.RunUntil(() => master.musicObjList_.Count > 1 && master.musicObjList_[1].GetComponent<UIButton>().defaultColor == Color.red);
                display.SetActive(true);
                Assert.True(master.gameObject.activeInHierarchy);
                Assert.False(((Component)ValdezoPlayer.GameTypes.GetValue(display, "panel_")).gameObject.activeInHierarchy);
            } finally {
                masterShown.SetValue(null, false);
                MenuSceneDisplay.currentIndex_ = 0;
                Object.DestroyImmediate(GameObject.Find("MenuScene_UI Root"));
            }
        }
    }
}
