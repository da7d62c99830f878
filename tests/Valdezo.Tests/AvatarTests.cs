using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Dialog.Avatar;
using Valdezo.Scene;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.CommonUI;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The center girl; talking to her in her talk dialog raises her level on the server for her level's gal, the talk's gal cost (the own gal shown red when short), a voice noticed in her library, her dress-up's tabs and reset, her detail menu's men's heart, her episode's ending plate, and her behaviour conditions.</summary>
    public class AvatarTests : ScreenTest
    {
        private static PlayerAvatarInfo girl()
        {
            return DataManager.PlayerData.AvatarList.Single(a => a.AvatarInfo.PlayerAvatarId == DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId);
        }

        /// <summary>The talk dialog of the favourite girl, as her detail screen opens it.</summary>
        private static AvatarTalkToGirlDialog talk(AvatarTalkToGirlDialog.ApiSuccessCallback talked)
        {
            AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
            var dialog = Screen.Dialog<AvatarTalkToGirlDialog>();
            dialog.SetUp(talked);
            return dialog;
        }

        /// <summary>The talk takes her level's gal (100 at level 1), which the player holds at once.</summary>
        [Fact]
        public void TalkingToTheGirlRaisesHerLevelOnTheServer()
        {
            Screen.SignInWithMasterData();
            int gal = DataManager.PlayerData.PlayerInfo.GalCount;
            bool talked = false;
            var dialog = talk(d => talked = true);
            dialog.OnClickBefriendButton();
            Game.RunUntil(() => talked, 5);
            Assert.Equal(gal - 100, DataManager.PlayerData.PlayerInfo.GalCount);

            DataManager.PlayerData.AvatarList.Clear();
            Game.Call(done => ApiManager.Instance.GetAvatarList(done));
            Assert.Equal(2, girl().AvatarInfo.Level);
        }

        /// <summary>As her detail screen does it: the favourite request for the girl shown, then her status plate set up again.</summary>
        [Fact]
        public void AGirlMadeFavouriteShowsTheFavouriteMarkOnHerStatusPlate()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.AvatarInvite(new RequestAvatarInvite { AvatarId = 2 }, done));
            var invited = DataManager.PlayerData.AvatarList.Single(a => a.AvatarInfo.AvatarId == 2).AvatarInfo.PlayerAvatarId;
            AvatarSceneManager.RefreshTargetAvatarData(invited);
            var favourite = new RequestHomeSetfavoriteavatar { PlayerAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId };
            Game.Call(done => ApiManager.Instance.HomeSetFavoriteavatar(favourite, done));

            var plate = Screen.Dialog<Valdezo.Scene.Avatar.AvatarDetail.AvatarStatusPlate>();
            plate.SetUpViews(AvatarSceneManager.targetAvatarData);
            Assert.True(Screen.Part<UnityEngine.Transform>(plate, "FavoriteOnObject").gameObject.activeSelf);
            Assert.Equal(invited, girl().AvatarInfo.PlayerAvatarId);
        }

        /// <summary>A voice she says goes to her voice library at once: the notice's answer gives the voices held.</summary>
        [Fact]
        public void AVoiceNoticedIsHeardInTheLibrary()
        {
            Screen.SignInWithMasterData();
            AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
            var voices = new UnityEngine.GameObject().AddComponent<Valdezo.Scene.AvatarVoiceLibraryManager>();
            Game.Call(done => voices.CheckAndSaveVoiceLibrary(264, 1, girl().AvatarInfo.PlayerAvatarId, done));
            Assert.True(new Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarVoiceLibrary.Data(DataManager.MasterData.MasterAvatarLibrary.Single(v => v.Script_id == 264)).IsReaded);
        }

        /// <summary>The episodes' badge counts the episodes her level opens that are not read: her first, once read (story/noticeepisode), leaves it from the next login.</summary>
        [Fact]
        public void AnEpisodeReadLeavesTheEpisodesBadge()
        {
            Screen.SignInWithMasterData();
            Assert.Equal(1, Valdezo.Utility.BrowseUtility.IsShowBadge(Valdezo.Utility.BadgeCategory.Episode));
            Game.Call(done => ApiManager.Instance.StoryNoticeepisode(new RequestStoryNoticeepisode { EpisodeId = 1 }, done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(0, Valdezo.Utility.BrowseUtility.IsShowBadge(Valdezo.Utility.BadgeCategory.Episode));
        }

        /// <summary>An episode's ending plate (no tournament) offers its close, which ends the script.</summary>
        [Fact]
        public void AnEpisodesEndingPlateOffersItsClose()
        {
            var plate = Screen.Dialog<Valdezo.Scene.Avatar.Episode.EpisodePlate>();
            plate.SetUp(Valdezo.Scene.Avatar.Episode.EpisodePlate.Mode.END, new Valdezo.Scene.Avatar.Episode.EpisodePlateData(), mode => { });
            Assert.True(Screen.Part<UIButton>(plate, "CloseButton").gameObject.activeInHierarchy);
        }

        /// <summary>Her dress-up list's body tab, tapped, lists the bodies held alone (its rows the only ones offered), and is kept for her next dress-up.</summary>
        [Fact]
        public void TheDressUpsBodyTabListsTheBodiesHeld()
        {
            Screen.SignInWithMasterData();
            AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
            var plate = Screen.Dialog<Valdezo.Scene.Avatar.AvatarDressUp.AvatarDressUpPlate>();
            plate.SetUp(girl());
            Assert.True(ValdezoPlayer.Taps.Tap("TabBody", ValdezoPlayer.Taps.Targets()));
            Assert.Equal(2, DataManager.UserPreference.AvatarDressUpConditionsTab);
            int bodies = DataManager.PlayerData.CostumeList.Count(c => c.MasterCostume.Position == 2);
            Assert.Equal(bodies, Screen.Part<Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarDressUp>(plate, "ScrollView").playerCostumeListCount);
            // the carousel's rows with no item are parked off the screen its camera shows (the avatar scene's) and not offered
            var camera = new UnityEngine.GameObject("Camera").AddComponent<UnityEngine.Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 540f;
            camera.gameObject.AddComponent<UICamera>();
            try {
                Assert.Equal(bodies, ValdezoPlayer.Taps.Targets().Count(g => g.name == "CellPrefab(Clone)"));
            } finally {
                UnityEngine.Object.DestroyImmediate(camera.gameObject);
            }
        }

        /// <summary>Her detail's menu as its scene gives it: the men's heart button opens the men's heart screen.</summary>
        [Fact]
        public void TheMenusMensHeartOpensItsScreen()
        {
            Screen.SignInWithMasterData();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            ValdezoPlayer.SceneBuilder.Build("AvatarScene");
            var root = UnityEngine.GameObject.Find("AvatarScene_UI Root");
            try {
                AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
                var detail = root.GetComponentInChildren<Valdezo.Scene.Avatar.AvatarDetail.AvatarDetailDisplay>(true);
                detail.SetActive(true);
                UnityEngine.EngineHost.Step(1f / 30);   // its Start hands the menu its callback
                ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.Avatar_Detail);
                Assert.True(ValdezoPlayer.Taps.Tap("MensHeartButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.Avatar_MensHeart && !game.IsTransition_, 10);
            } finally {
                ScreenHelpers.SetCurrentDisplay(game, resting);
                UnityEngine.Object.DestroyImmediate(root);
            }
        }

        /// <summary>Her dress-up's reset empties the three places, and the dress change stores her so (avatar/setcostume).</summary>
        [Fact]
        public void TheDressUpsResetIsStoredByTheDressChange()
        {
            Screen.SignInWithMasterData();
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            var costumes = DataManager.PlayerData.CostumeList;
            Func<int, string> held = position => costumes.First(c => c.MasterCostume.Position == position).CostumeInfo.PlayerCostumeId;
            var dressed = new RequestAvatarSetcostume { PlayerAvatarId = girl().AvatarInfo.PlayerAvatarId, HeadPlayerCostumeId = held(1), BodyPlayerCostumeId = held(2), FootPlayerCostumeId = held(3) };
            Game.Call(done => ApiManager.Instance.AvatarSetcostume(dressed, done));
            AvatarSceneManager.RefreshTargetAvatarData(string.Empty);
            var plate = Screen.Dialog<Valdezo.Scene.Avatar.AvatarDressUp.AvatarDressUpPlate>();
            plate.SetUp(girl());
            // the game manager stands on the after screen, so the change's fade to it (her model, which the tests lack) is not run
            ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.Avatar_DressUpAfter);
            try {
                Assert.True(ValdezoPlayer.Taps.Tap("DressResetButton", ValdezoPlayer.Taps.Targets()));
                Assert.True(ValdezoPlayer.Taps.Tap("DressChangeButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => girl().AvatarInfo.EquipHeadPlayerCostumeId == string.Empty, 5);
            } finally {
                ScreenHelpers.SetCurrentDisplay(game, resting);
            }

            DataManager.PlayerData.AvatarList.Clear();
            Game.Call(done => ApiManager.Instance.GetAvatarList(done));
            var info = girl().AvatarInfo;
            Assert.Equal(new[] { "", "", "" }, new[] { info.EquipHeadPlayerCostumeId, info.EquipBodyPlayerCostumeId, info.EquipFootPlayerCostumeId });
        }

        [Theory]
        [InlineData(100, true)]
        [InlineData(99, false)]
        public void TheTalkIsOfferedOnlyWhenTheGalCoversItsCost(int gal, bool offered)
        {
            Screen.SignInWithMasterData();
            DataManager.PlayerData.PlayerInfo.GalCount = gal;
            var dialog = talk(d => { });
            Assert.Equal(offered, Screen.Part<UILabel>(dialog, "HaveGalText").gameObject.activeSelf);
            Assert.Equal(!offered, Screen.Part<UILabel>(dialog, "HaveRedGalText").gameObject.activeSelf);
            Assert.Equal(gal.ToString(), Screen.Part<UILabel>(dialog, "HaveRedGalText").text);
        }

        /// <summary>
        /// Home at a later start, as the game manager readies it: her behaviour, analysed from the player's state, plays her line
        /// of her script file (story/Avatar, downloaded at the tutorial's end) on the marquee.
        /// </summary>
        [Fact]
        public void TheCentreGirlSaysHerHomeLineOnTheMarquee()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, Valdezo.Utility.DownloadShow.Full, Valdezo.Utility.DownloadType.All, false, null, "1"), 60);
            DataManager.UserPreference.TutorialClearFlag = true;
            DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialFinished;
            var game = ScreenHelpers.SettledGameManager();
            var avatar = CommonUIManager.Instance_.AvatarManager_;
            var marquee = CommonUIManager.Instance_.Marquee_;
            marquee.setMarqueeText(new[] { string.Empty }, UnityEngine.Vector4.zero, UnityEngine.Vector3.zero, 0, 0, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1);   // as Home readies it
            var text = (UILabel)ValdezoPlayer.GameTypes.GetValue(marquee, "marqueeText_");

            var home = GameManager.Displays.MyPageTop;
            Game.Call(done => avatar.StartCoroutine(avatar.AvatarBehaviourAnalyze(home, game.DisplayStatusDic_[home], id => done())));
            try {
                avatar.AvatarBehaviourPlayStart();
                Game.RunUntil(() => text.text.StartsWith("Aoi: line "), 10);
            } finally {
                // her behaviour and the wait motions that follow it stopped, as leaving Home does
                avatar.AvatarBehaviourPlayStop();
                avatar.WaitModeStop();
                avatar.StopScript();
            }
        }

        /// <summary>A new player is at level 1 with 30 life points.</summary>
        [Theory]
        [InlineData("LevelOrMore", 1, true)]
        [InlineData("LevelOrMore", 2, false)]
        [InlineData("LevelOrMore", 0, false)]
        [InlineData("LevelOrLess", 1, true)]
        [InlineData("LifeLessThan", 30, true)]
        [InlineData("LifeLessThan", 29, false)]
        [InlineData("TimeZone", 5, false)]
        public void ABehaviourConditionJudgesThePlayersState(string condition, int option, bool fires)
        {
            Screen.NewPlayer();
            var judges = new Dictionary<string, Func<int, bool>> {
                { "LevelOrMore", ConditionUserLevelOrMore.Instance.Judge }, { "LevelOrLess", ConditionUserLevelOrLess.Instance.Judge },
                { "LifeLessThan", ConditionLifePointLessThan.Instance.Judge }, { "TimeZone", ConditionTimeZone.Instance.Judge },
            };
            Assert.Equal(fires, judges[condition](option));
        }
    }
}
