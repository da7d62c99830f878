using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Home.Girls.Popup;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Girls (cards); one locked from her detail pop-up stays locked on the server, the lead girl, and the girl list's sort orders.</summary>
    public class GirlsTests : ScreenTest
    {
        private static PlayerCardInfo held(int cardId)
        {
            return DataManager.PlayerData.CardList.First(c => c.CardInfo.CardId == cardId);
        }

        /// <summary>A signed-in player's detail pop-up.</summary>
        private static GirlsDetailPopup detail()
        {
            Screen.SignInWithMasterData();
            return Screen.Dialog<GirlsDetailPopup>();
        }

        [Fact]
        public void AGirlLockedFromHerDetailStaysLockedOnTheServer()
        {
            var popup = detail();
            popup.ShowDetailPopup(held(1001001));
            Screen.Part<ProtectionSwitch>(popup, "ProtectionSwitch").OnClick();
            Game.RunUntil(() => held(1001001).CardInfo.ProtectFlg == 1, 5);

            DataManager.PlayerData.CardList.Clear();
            Game.Call(done => ApiManager.Instance.CardList(done));
            Assert.Equal(1, held(1001001).CardInfo.ProtectFlg);
            Assert.Equal(0, held(1002001).CardInfo.ProtectFlg);
        }

        [Fact]
        public void ANewLeadGirlCanNoLongerBeMadeLeadFromHerDetail()
        {
            var popup = detail();
            var support = Screen.Part<UIButton>(popup, "SupportButton");
            popup.ShowDetailPopup(held(1002001));
            Assert.True(support.isEnabled);

            var lead = new RequestHomeSetleadcard { PlayerCardId = held(1002001).CardInfo.PlayerCardId };
            Game.Call(done => ApiManager.Instance.HomeSetleadcard(lead, done));
            popup.ShowDetailPopup(held(1002001));
            Assert.False(support.isEnabled);
            popup.ShowDetailPopup(held(1001001));
            Assert.True(support.isEnabled);
        }

        /// <summary>A lesson with two partners: the base girl's level and exp rise on the server as the lesson screen reckons them, it takes the gal shown and her partners are gone from the held girls.</summary>
        [Fact]
        public void ALessonRaisesTheBaseGirlAsTheLessonScreenReckonsAndTakesHerPartners()
        {
            Screen.SignInWithMasterData();
            var partners = new List<PlayerCardInfo> { held(1002001), held(1004001) };
            int exp = new Valdezo.Scene.Home.Girls.GirlsUtility().GetTotalExp(held(1001001), partners);
            int level = new Valdezo.Scene.Home.Girls.GirlsUtility().GetResultLevelOfPowerUp(held(1001001), exp);
            int gal = DataManager.PlayerData.PlayerInfo.GalCount - partners.Count * held(1001001).MasterCardLevel.Upgrade_money;
            var lesson = new RequestCardUpgrade { BasePlayerCardId = held(1001001).CardInfo.PlayerCardId, MaterialPlayerCardList = partners.Select(c => c.CardInfo.PlayerCardId).ToArray() };
            Game.Call(done => ApiManager.Instance.CardUpgrade(lesson, done));

            DataManager.PlayerData.CardList.Clear();
            Game.Call(done => ApiManager.Instance.CardList(done));
            Assert.Equal(new[] { 120, 2, 9800 }, new[] { exp, level, gal });
            Assert.Equal(new[] { level, 70, gal }, new[] { held(1001001).CardInfo.Level, held(1001001).CardInfo.Exp, DataManager.PlayerData.PlayerInfo.GalCount });
            Assert.DoesNotContain(DataManager.PlayerData.CardList, c => c.CardInfo.CardId == 1002001 || c.CardInfo.CardId == 1004001);
        }

        /// <summary>An evolution with the items her master terms ask: on the server the girl becomes the next card of her group, and the items and the gal are taken.</summary>
        [Fact]
        public void AnEvolutionWithTheItemsTheTermsAskMakesTheGirlTheNextCardOfHerGroup()
        {
            Screen.SignInWithMasterData();
            string id = held(1002001).CardInfo.PlayerCardId;
            int items = FindData.GetCardEvolveItemInfo(1).Count - FindData.GetMasterCardEvolveItemTerms(1002001).Item_r_count;
            Game.Call(done => ApiManager.Instance.CardEvolve(new RequestCardEvolve { BasePlayerCardId = id, CardEvolveItemId = 1 }, done));

            DataManager.PlayerData.CardList.Clear();
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            var girl = DataManager.PlayerData.CardList.Single(c => c.CardInfo.PlayerCardId == id);
            Assert.Equal(new[] { 1002002, 1, 9000 }, new[] { girl.CardInfo.CardId, items, DataManager.PlayerData.PlayerInfo.GalCount });
            Assert.Equal(items, FindData.GetCardEvolveItemInfo(1).Count);
        }

        /// <summary>A welcome girl, of no unit, may graduate: the girls left are of seven groups (GraduationSelectDisplay's check).</summary>
        [Fact]
        public void AWelcomeGirlOfNoUnitMayGraduate()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = new string[0] }, done));
            Assert.True(new Valdezo.Scene.Home.Girls.GirlsUtility().CheckOfCardListMinimums(new List<PlayerCardInfo> { held(1003001) }));
        }

        /// <summary>At sign-in the girls of a unit are known as such, so none is offered as a lesson partner or for graduation.</summary>
        [Fact]
        public void AtSignInTheGirlsOfAUnitAreKnownAsSuch()
        {
            Screen.NewPlayer();
            Assert.True(held(1001001).UseDeck);
        }

        /// <summary>A girl with no lines for a scene says nothing (the girls' top and detail play the shown girl's speech).</summary>
        [Fact]
        public void AGirlWithNoLinesSaysNothing()
        {
            Screen.SignInWithMasterData();
            Assert.Equal(0, MainSoundManager.Instance_.PlayVoice(new Valdezo.Scene.Home.Girls.GirlsUtility().GetSpeechSound(99, 4).CueName));
        }

        /// <summary>A signed-in player with the voices (the download after the tutorial) and the sound dictionary the title makes; gives the cue sheet of Rin's talk line.</summary>
        private static string voiceSheet()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, "1"));
            var sounds = SoundDictionary.SoundResourceDictionary.Instance_;
            Game.Call(done => sounds.DictionaryCreate(done));
            return sounds.SoundResourcePath + sounds.GetCueSheetOnCueName("vg_2_4_1");
        }

        /// <summary>A girl's line heard to its end lets its cue sheet go.</summary>
        [Fact]
        public void AGirlsLineHeardToItsEndLetsItsCueSheetGo()
        {
            string sheet = voiceSheet();
            Assert.NotEqual(0, MainSoundManager.Instance_.PlayVoice("vg_2_4_1"));
            Assert.NotNull(CriAtom.GetCueSheet(sheet));
            Game.RunUntil(() => MainSoundManager.Instance_.PlayVoiceCount() == 0, 5);
            Assert.Null(CriAtom.GetCueSheet(sheet));
        }

        /// <summary>The length of a girl's line asked while it plays (the voice library's play button) leaves its cue sheet loaded.</summary>
        [Fact]
        public void TheLengthOfAGirlsLineAskedWhileItPlaysLeavesItsCueSheetLoaded()
        {
            string sheet = voiceSheet();
            Assert.NotEqual(0, MainSoundManager.Instance_.PlayVoice("vg_2_4_1"));
            Assert.Equal(1500, MainSoundManager.Instance_.GetPlayTime_Voice("vg_2_4_1"));
            Assert.NotNull(CriAtom.GetCueSheet(sheet));
        }

        /// <summary>A girl's detail names her rarity from the served master (GirlsCharacterName.SetGirlName).</summary>
        [Fact]
        public void AGirlsRarityIsNamed()
        {
            Screen.SignInWithMasterData();
            Assert.Equal("N", new Valdezo.Scene.Home.Girls.GirlsUtility().GetMasterCardRarity(held(1001001).MasterCard.Rarity).Name);
        }

        /// <summary>A lesson's material icon as its prefab gives it: with no long press connected, its frames run.</summary>
        [Fact]
        public void AMaterialIconWithNoLongPressConnectedRunsItsFrames()
        {
            var icon = Screen.Dialog<Valdezo.Scene.Home.Girls.MaterialGirlIcon>();
            typeof(UiTouchForSwipe).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(icon, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// The girls' first visit as its scene gives it: the top's first pop-up (invoked as its activation invokes it) offers
        /// DecisionButton and CancelButton, and its cancel keeps it in the first pop-ups' history, so no later visit opens it.
        /// </summary>
        [Fact]
        public void TheGirlsFirstPopupClosedByItsButtonOpensNoMore()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("GirlsScene");
            var root = GameObject.Find("GirlsScene_UI Root");
            try {
                Assert.True(11.IsNew(Browse.FirstPopup));
                root.GetComponentInChildren<Valdezo.Scene.Home.Girls.Top.GirlsTopDisplay>(true).Invoke("ShowFirestPopUp", 0);
                Game.RunUntil(() => ValdezoPlayer.Taps.Targets().Any(t => t.name == "DecisionButton") && ValdezoPlayer.Taps.Tap("CancelButton", ValdezoPlayer.Taps.Targets()), 5);
                Game.RunUntil(() => !11.IsNew(Browse.FirstPopup), 5);
            } finally {
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>Cards 1001001 and 1002001 (rarity 1) and 1003001 (rarity 2), with attack 300/200/100, level 1/5/3, life 10/30/20; rarity ties go to attack.</summary>
        [Theory]
        [InlineData(SortCondition.Rarity, SortOrder.Desc, new[] { 1003001, 1001001, 1002001 })]
        [InlineData(SortCondition.Rarity, SortOrder.Asc, new[] { 1002001, 1001001, 1003001 })]
        [InlineData(SortCondition.Level, SortOrder.Desc, new[] { 1002001, 1003001, 1001001 })]
        [InlineData(SortCondition.Level, SortOrder.Asc, new[] { 1001001, 1003001, 1002001 })]
        [InlineData(SortCondition.HitPoint, SortOrder.Desc, new[] { 1002001, 1003001, 1001001 })]
        [InlineData(SortCondition.Performance, SortOrder.Desc, new[] { 1001001, 1002001, 1003001 })]
        [InlineData(SortCondition.Performance, SortOrder.Asc, new[] { 1003001, 1002001, 1001001 })]
        public void TheGirlListSortsByTheChosenConditionAndOrder(SortCondition condition, SortOrder order, int[] expected)
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.GiftGettaball(new RequestGiftGetlist { PlayerGiftIdList = new string[0] }, done));
            var values = new Dictionary<int, int[]> { { 1001001, new[] { 300, 1, 10 } }, { 1002001, new[] { 200, 5, 30 } }, { 1003001, new[] { 100, 3, 20 } } };
            foreach (var pair in values) {
                held(pair.Key).CardInfo.Attack = pair.Value[0];
                held(pair.Key).CardInfo.Level = pair.Value[1];
                held(pair.Key).CardInfo.StageLp = pair.Value[2];
            }
            var sorted = SortUtility.GetSortGirls(SortDisplay.GirlsGirlList, values.Keys.Select(held).ToList(), new List<ValdezoAttribute> { ValdezoAttribute.All }, condition, order);
            Assert.Equal(expected, sorted.Select(c => c.CardInfo.CardId));
        }
    }
}
