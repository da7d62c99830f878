using System;
using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.EventScene;
using Valdezo.Dialog.MusicPlay;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventMarathonRankingScene;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using Xunit;
using EventType = Valdezo.Scene.EventScene.EventUtility.EventType;

namespace Valdezo.Tests
{
    /// <summary>The open event, a ghost challenge's points and the event ranking, and when an event counts as running.</summary>
    public class EventTests
    {
        /// <summary>A ghost challenge's live holds its points; the result adds those held with the bonus rate of the challenge reached (20% for the second), and ranks the player; the next draw, asked with the challenge the game kept, starts again at the first; a lost challenge adds none.</summary>
        [Fact]
        public void GhostResultAddsTheHeldPointsWithTheChallengesBonusAndNoneWhenLost()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            var open = DataManager.ResponseEventGetopenevent;
            Action<int, int, int> live = (challenge, result, score) => {
                Game.Call(done => ApiManager.Instance.EventGhostGeteventmusic(new RequestEventGhostGeteventmusic { EventId = open.ValdezoEvent.Id, Difficulty = 1, ChallengeId = challenge }, done));
                var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = result, PlayType = (int)PlayType.Event, PlayScore = score, PlayCombo = 20, PlayerCardIdList = new string[0] };
                Game.Call(done => ApiManager.Instance.StageClose(close, done));
            };

            live(1, 2, 200);
            live(2, 2, 100);
            Assert.Equal(70 + 50, DataManager.ResponseStageClose.EventTotalPoint);
            Game.Call(done => ApiManager.Instance.EventGhostResult(new RequestEventGhostResult { EventId = open.ValdezoEvent.Id }, done));
            Game.Call(done => ApiManager.Instance.EventGhostrankingGeteventtop(new RequestEventGhostrankingGeteventtop { Count = 50, EventId = open.ValdezoEvent.Id }, done));

            Assert.Equal(20, DataManager.ResponseEventGhostResult.ValdezoEventBonusRate);
            Assert.Equal(144, DataManager.ResponseEventGhostResult.ValdezoEventGetPoint);
            var ranking = DataManager.ResponseEventGhostrankingGeteventtop;
            var mine = ranking.RankingPlayerList[ranking.MyIndex];
            Assert.Equal(144, mine.Score);
            Assert.Equal(DataManager.ResponseEventGhostResult.ValdezoEventRanking, mine.Rank);

            live(2, 1, 200);
            Assert.Equal(1, DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId);
            Game.Call(done => ApiManager.Instance.EventGhostResult(new RequestEventGhostResult { EventId = open.ValdezoEvent.Id }, done));
            Assert.Equal(0, DataManager.ResponseEventGhostResult.ValdezoEventGetPoint);
            Assert.Equal(144, DataManager.ResponseEventGhostResult.ValdezoEvent.EventTotalPoint);
        }

        /// <summary>The marathon ranking's tabs as its scene wires them: the top players' tab and the friends' each ask for their ranking and show its answer (the players by points; no friend yet).</summary>
        [Fact]
        public void TheRankingsTabsEachAskForTheirRanking()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Event, PlayScore = 10000, PlayCombo = 50, PlayerCardIdList = new string[0] };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            Game.Call(done => ApiManager.Instance.EventGeteventtop(done));
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("EventMarathonRankingScene");
            var root = UnityEngine.GameObject.Find("EventMarathonRankingScene_UI Root");
            try {
                var ranking = root.GetComponentInChildren<EventMarathonRankingTop>(true);
                ranking.SetActive(true);
                UnityEngine.EngineHost.Step(1f / 30);
                Assert.True(ValdezoPlayer.Taps.Tap("TopUserButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => ranking.cellList_.Count > 0);
                Assert.Contains(DataManager.ResponseEventrankingGeteventtop.RankingPlayerList, p => p.PlayerCode == DataManager.PlayerData.InviteCode && p.Score == 70);
                Assert.True(ValdezoPlayer.Taps.Tap("FrendButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => Screen.Part<UILabel>(ranking, "CautionLabel").text == "EventRanking_NoFriend");
                Assert.Empty(ranking.cellList_);
            } finally {
                UnityEngine.Object.DestroyImmediate(root);
            }
        }

        /// <summary>A ranking rewards' row as the list reuses it: an item reward's row shows the item's name and count, and the same row then set up as a rank band's hides them.</summary>
        [Fact]
        public void ARankRowReusedFromAnItemRewardsRowHidesTheItemsLabel()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Game.Call(done => ApiManager.Instance.EventrankingGetrewardrankingall(new RequestEventrankingGetrewardrankingall { EventId = DataManager.PlayerData.EventInfo.EventId }, done));
            var item = new MasterItem { Item_id = 1, Name = "Candy" };
            DataManager.MasterData.MasterItem.Add(item);
            try {
                var row = Screen.Dialog<RewardEventRankingParts>();
                var label = Screen.Part<UILabel>(row, "ItemLabel");
                row.Setup(new ValdezoEventRewardRanking { RankHigh = 1, RankLower = 1, RewardType = (int)GiftItemType.Item, RewardId = 1, RewardCount = 3 }, true);
                Assert.Equal("Candy x3", label.text);
                Assert.True(label.gameObject.activeSelf);
                row.Setup(new ValdezoEventRewardRanking { RankHigh = 2, RankLower = 10 }, false);
                Assert.False(label.gameObject.activeSelf);
            } finally {
                DataManager.MasterData.MasterItem.Remove(item);
                Screen.Clear();
            }
        }

        /// <summary>The event's story as its list's row starts it: its script, downloaded with the story files at the tutorial's end, plays its lines in the theater's message plate, each read with the plate's next button, to its end.</summary>
        [Fact]
        public void TheEventStoryPlaysItsLinesToItsEnd()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, "1"), 60);
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            ValdezoPlayer.SceneBuilder.Build("TheaterScene");
            var root = UnityEngine.GameObject.Find("TheaterScene_UI Root");
            var lines = new System.Collections.Generic.List<string>();
            try {
                // on the theater's display, which the story fades to (so the fade stays put)
                ScreenHelpers.SetCurrentDisplay(game, Valdezo.Scene.GameManager.Displays.TheaterMain);
                Valdezo.EventScript.EventManager2.Instance.StartScript(Valdezo.EventScript.EventManager2.EventType.Event, 0, 1, DataManager.PlayerData.EventInfo.EventId, null, Valdezo.Scene.GameManager.Displays.EventStory);
                var theater = root.GetComponentInChildren<TheaterMainDisplay>(true);
                theater.SetActive(true);
                UnityEngine.EngineHost.Step(1f / 30);
                theater.StartCoroutine(theater.OnActivateStart());
                Valdezo.EventScript.EventManager2.Instance.EventStart();
                var text = Screen.Part<UILabel>(theater, "MessageViewContainer");
                Game.RunUntil(() => {
                    // a line shown as it is typed out is one line
                    if (text.gameObject.activeInHierarchy && text.text.Length > 0 && !lines.Contains(text.text)) {
                        if (lines.Count > 0 && text.text.StartsWith(lines[lines.Count - 1])) lines[lines.Count - 1] = text.text; else lines.Add(text.text);
                    }
                    // a tap shows the whole line, the next reads on
                    ValdezoPlayer.Taps.Tap("NextButton", ValdezoPlayer.Taps.Targets());
                    return lines.Count == 2 && Valdezo.EventScript.EventManager2.Instance.IsEnd();
                }, 30);
            } finally {
                ScreenHelpers.SetCurrentDisplay(game, resting);
                UnityEngine.Object.DestroyImmediate(root);
            }
            Assert.Equal(new[] { "The festival starts today!", "Let's collect points together." }, lines);
        }

        /// <summary>A marathon's LP is taken as its song is drawn, twice its need for a double play, and not again as its live starts.</summary>
        [Fact]
        public void AMarathonsLpIsTakenOnceAsItsSongIsDrawn()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Game.Call(done => ApiManager.Instance.EventGeteventmusic(new RequestEventGeteventmusic { EventId = DataManager.ResponseEventGetopenevent.ValdezoEvent.Id, Difficulty = 1, DoublePlayFlag = 1 }, done));
            Game.Call(done => ApiManager.Instance.StageEntry(new RequestStageEntry { MusicId = 1, Difficulty = 1, PlayType = (int)PlayType.Event, PlayRate = 2, PlayerCardIdList = new string[0] }, done));

            Assert.Equal(10, DataManager.ResponseEventGeteventmusic.ValdezoEventPaidLp);
            Assert.Equal(0, DataManager.ResponseStageEntry.PaidLp);
            Assert.Equal(20, DataManager.PlayerData.PlayerInfo.Lp);
        }

        /// <summary>A marathon difficulty needing more LP than the player holds opens the no-LP pop-up (master_config 200, the recovery's stones); its recovery takes the stones, fills the LP and goes on to the draw.</summary>
        [Fact]
        public void AMarathonDifficultyShortOfLpOpensTheNoLpPopUpWhoseRecoveryGoesOnToTheDraw()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Game.Call(done => ApiManager.Instance.EventGeteventtop(done));
            int id = DataManager.ResponseEventGeteventtop.ValdezoEvent.Id;
            // Hard doubled (20 LP) drawn once: 10 of 30 left
            Game.Call(done => ApiManager.Instance.EventGeteventmusic(new RequestEventGeteventmusic { EventId = id, Difficulty = 3, DoublePlayFlag = 1 }, done));
            int stones = DataManager.PlayerData.StoneInfo.StoneCount;
            Device.Scene();
            try {
                var choose = DialogsManager.CreateDialog<EventChooseLpPopUp>("Prefab/Dialog/Dialogs/GF_Event/EventChooseLpPopUp");
                choose.OpenDialog(DataManager.ResponseEventGeteventtop.ValdezoEventNeedLpList, Difficulty.Hard);
                Game.RunUntil(() => choose.State_ == DialogState.Show);
                EventDelegate.Execute(Screen.Part<UIButton>(choose, "DoublePlayButton").onClick);
                MusicPlayNoHpPopup noLp = null;
                Game.RunUntil(() => (noLp = UnityEngine.Object.FindObjectOfType<MusicPlayNoHpPopup>()) != null && noLp.State_ == DialogState.Show);
                noLp.OnExecHealing();
                MusicPlayHealAfterPopup healed = null;
                Game.RunUntil(() => (healed = UnityEngine.Object.FindObjectOfType<MusicPlayHealAfterPopup>()) != null && healed.State_ == DialogState.Show);
                Assert.Equal(40, DataManager.PlayerData.PlayerInfo.Lp);
                healed.OnCloseButton();
                Game.RunUntil(() => DataManager.PlayerData.PlayerInfo.Lp == 20);
            } finally {
                Device.LeaveScene();
            }

            Assert.Equal(stones - 10, DataManager.PlayerData.StoneInfo.StoneCount);
            Assert.Equal(20, DataManager.ResponseEventGeteventmusic.ValdezoEventPaidLp);
        }

        /// <summary>The girls' limit pop-up, which a marathon's join opens with the girls' places full: the girls held against the limit; its close button closes it.</summary>
        [Fact]
        public void TheGirlsLimitPopUpShowsTheGirlsHeldAgainstTheLimit()
        {
            Screen.SignInWithMasterData();
            Device.Scene();
            try {
                var full = DialogsManager.CreateDialog<MusicPlayGirlsLimitOverPopup>(MusicPlayGirlsLimitOverPopup.PREFAB_PATH);
                full.OpenDialog(null, null, false);
                Game.RunUntil(() => full.State_ == DialogState.Show);
                Assert.Equal(DataManager.PlayerData.CardList.Count.ToString(), Screen.Part<UILabel>(full, "GirlsNumLabel").text);
                Assert.Equal("/" + DataManager.PlayerData.PlayerInfo.CardLimit, Screen.Part<UILabel>(full, "GirlsNumLimitLabel").text);
                EventDelegate.Execute(Screen.Part<UIButton>(full, "CloseButton").onClick);
                Game.RunUntil(() => full == null);
            } finally {
                Device.LeaveScene();
            }
        }

        /// <summary>A marathon's roulette, as its display starts it: each of its eight cells shows the song drawn for it, so the
        /// normal draw of Song One and Song Two (never the same twice in a row) alternates along all the cells, the later ones too.</summary>
        [Fact]
        public void TheRoulettesCellsEachShowTheSongDrawnForThem()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Game.Call(done => ApiManager.Instance.EventGeteventtop(done));
            DataManager.PlayerData.EventInfo.Difficulty = 1;   // as the difficulty pop-up sets it
            Game.Call(done => ApiManager.Instance.EventGeteventmusic(new RequestEventGeteventmusic { EventId = DataManager.ResponseEventGeteventtop.ValdezoEvent.Id, Difficulty = 1 }, done));
            try {
                var roulette = Screen.Dialog<RouletteManager>();
                roulette.RouletteStart();
                var songs = roulette.cells_.Select(c => c.musicNameLabel_.text).ToList();
                Assert.Equal(8, songs.Count);
                for (int i = 1; i < songs.Count; i++) {
                    Assert.NotEqual(songs[i - 1], songs[i]);
                }
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>An event's live plays the event's stage: its clears (Normal, then Hard) open none of the song's difficulties nor its music video, and keep no stage of the player's.</summary>
        [Fact]
        public void AnEventLiveOpensNoneOfTheSongsStagesNorItsVideo()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            foreach (int difficulty in new[] { 2, 3 })
            {
                var close = new RequestStageClose { MusicId = 1, Difficulty = difficulty, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Event, PlayScore = 10000, PlayCombo = 50, PlayerCardIdList = new string[0] };
                Game.Call(done => ApiManager.Instance.StageClose(close, done));
                Assert.Empty(DataManager.ResponseStageClose.AddStageList);
                Assert.Equal(0, DataManager.ResponseStageClose.MusicVideoList.OpenFlag);
            }
            Game.Call(done => ApiManager.Instance.HomeLogin(done));

            Assert.DoesNotContain(DataManager.ResponseHomeLogin.StageList, s => s.MusicId == 1 && s.Difficulty == 3);
        }

        /// <summary>A marathon live's clear adds the event's points of its score and combo, a double play's (play rate 2) twice them; the event top's answer brings the total and the rank into the event info the top shows.</summary>
        [Theory]
        [InlineData(1, 70)]
        [InlineData(2, 140)]
        public void AMarathonLiveAddsPointsThatTheEventTopShows(int playRate, int points)
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Game.Call(done => ApiManager.Instance.StageEntry(new RequestStageEntry { MusicId = 1, Difficulty = 1, PlayType = (int)PlayType.Event, PlayRate = playRate, PlayerCardIdList = new string[0] }, done));
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Event, PlayScore = 10000, PlayCombo = 50, PlayerCardIdList = new string[0] };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            Game.Call(done => ApiManager.Instance.EventGeteventtop(done));

            var info = DataManager.PlayerData.EventInfo;
            Assert.Equal(points, info.TotalEventPoint);
            Assert.Equal(DataManager.ResponseStageClose.EventRanking, info.MyRankEventTop);
            Assert.Equal(DataManager.ResponseEventGetopenevent.ValdezoEvent.Id, info.EventId);
        }

        /// <summary>
        /// A soul play's clear gains its event stage's note souls times its play rate (Easy's 10, doubled), which the event info then holds,
        /// as it does from the open event's answer at a later start; a task live spends the souls of the need picked by its bonus rate (20 for +30%), takes no LP, and its points take that rate.
        /// </summary>
        [Fact]
        public void SoulPlaysGainNoteSoulsThatATaskLiveSpendsForItsBonusRate()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Action<PlayType, int> live = (type, rate) => {
                Game.Call(done => ApiManager.Instance.StageEntry(new RequestStageEntry { MusicId = 1, Difficulty = 1, PlayType = (int)type, PlayRate = rate, PlayerCardIdList = new string[0] }, done));
                var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)type, PlayScore = 10000, PlayCombo = 50, PlayerCardIdList = new string[0] };
                Game.Call(done => ApiManager.Instance.StageClose(close, done));
            };

            live(PlayType.SoulNormal, 2);
            Assert.Equal(20, DataManager.ResponseStageClose.EventSoulDataList.AddSoulPoint);
            Assert.Equal(20, DataManager.PlayerData.EventInfo.EventSoul);
            Assert.Equal(20, DataManager.PlayerData.PlayerInfo.Lp);
            // a later start's event info has them from the open event's answer
            DataManager.PlayerData.EventInfo = null;
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            Assert.Equal(20, DataManager.PlayerData.EventInfo.EventSoul);
            live(PlayType.SoulTask, 30);
            Assert.Equal(0, DataManager.PlayerData.EventInfo.EventSoul);
            Assert.Equal(20, DataManager.PlayerData.PlayerInfo.Lp);
            Assert.Equal(new[] { 65, 26 }, new[] { DataManager.ResponseStageClose.EventScorePoint, DataManager.ResponseStageClose.EventComboPoint });
        }

        /// <summary>
        /// While the soul event runs, the music select's start of a song opens the soul play's LP pop-up (Easy's 5, the double open at
        /// level 1), and of the soul top's task song the note souls pop-up, whose needs the souls held cover (20 of 10, 20, 40) are on;
        /// a pick sets its bonus rate and souls; a join after it, which presets nothing, opens the soul play's LP pop-up again.
        /// </summary>
        [Fact]
        public void TheMusicSelectOpensASoulPlaysLpPopUpAndTheTaskSongsSoulsPopUp()
        {
            Screen.SignInWithMasterData();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            DataManager.PlayerData.EventInfo.IsNowSoulEvent = true;
            DataManager.PlayerData.EventInfo.EventSoul = 20;
            Device.Scene();
            try {
                var select = Screen.Dialog<Valdezo.Scene.MusicSelect.MusicSelectScene>();
                Func<Action, Type, BaseDialog> start = (preset, dialog) => {
                    preset();
                    select.ColdStart();
                    select.OnStartButton();
                    BaseDialog shown = null;
                    Game.RunUntil(() => (shown = UnityEngine.Object.FindObjectsOfType<BaseDialog>().FirstOrDefault(d => d.GetType() == dialog && d.State_ == DialogState.Show)) != null);
                    return shown;
                };

                var lp = (EventSoulChooseLpPopUp)start(() => Valdezo.Scene.MusicSelect.MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal), typeof(EventSoulChooseLpPopUp));
                Assert.Equal("5", Screen.Part<UILabel>(lp, "NeedLp").text);
                Assert.True(Screen.Part<UIButton>(lp, "DoubleNeedLpPlayButton").gameObject.activeSelf);
                lp.OnCloseButton();
                Game.RunUntil(() => lp == null || lp.State_ != DialogState.Show);
                var souls = (SelectSpendNoteSoulPopup)start(() => {
                    Valdezo.Scene.MusicSelect.MusicSelectScene.DisableKickStart();
                    Valdezo.Scene.MusicSelect.MusicSelectScene.SetSelectedMusic(1, 0, PlayType.SoulTask);
                }, typeof(SelectSpendNoteSoulPopup));
                Assert.Equal(new[] { true, true, false }, new[] { "RightPlayButton", "CenterPlayButton", "LeftPlayButton" }.Select(b => Screen.Part<UIButton>(souls, b).isEnabled));
                EventDelegate.Execute(Screen.Part<UIButton>(souls, "CenterPlayButton").onClick);
                Assert.Equal(new[] { 30, 20 }, new[] { DataManager.InGamePrepareData.PlayRate_, DataManager.PlayerData.EventInfo.NeedLp });
                Assert.IsType<EventSoulChooseLpPopUp>(start(() => { }, typeof(EventSoulChooseLpPopUp)));
            } finally {
                Valdezo.Scene.MusicSelect.MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal);
                Device.LeaveScene();
            }
        }

        /// <summary>A ghost event's song is drawn for a challenge (the first when none is held), which the event info keeps for the roulette, the unit select and the results; the song is then forced, so the unit select matches a rival.</summary>
        [Fact]
        public void TheGhostSongAnswerKeepsItsChallengeAndForcesTheSong()
        {
            Screen.NewPlayer();
            Game.Call(done => ApiManager.Instance.EventGetopenevent(done));
            DataManager.PlayerData.EventInfo = new EventGhostInfo { EventId = 1 };
            Game.Call(done => ApiManager.Instance.EventGhostGeteventmusic(new RequestEventGhostGeteventmusic { EventId = 1, Difficulty = 1 }, done));

            var info = (EventGhostInfo)DataManager.PlayerData.EventInfo;
            Assert.Equal(1, info.ChallengeId);
            Assert.Equal(1, DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster[info.ChallengeId - 1].ChallengeId);
            Assert.Equal((int)EventWarmupInfo.IsDecidedType.Force, info.IsDecided);
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, false)]
        [InlineData(2, true)]
        [InlineData(3, true)]
        [InlineData(7, false)]
        public void SoulEventStartOrEndAtTheLivesCloseShowsTheNoticeFirst(int soulFlag, bool notice)
        {
            Game.SignIn();
            var popUp = CommonUIManager.Instance_.PopUp_;
            popUp.Deactivate();
            bool straightOn = false;

            EventUtility.UpdateSoulEventDataOnClose(new ResponseStageClose { EventSoulFlag = soulFlag }, () => straightOn = true, () => { });
            Game.RunUntil(() => straightOn || popUp.IsShow());

            Assert.Equal(!notice, straightOn);
            Assert.Equal(notice, popUp.IsShow());
            if (notice) Assert.Equal("  Soul_Event_UpdateDataPopup_Title", ((UILabel)ValdezoPlayer.GameTypes.GetValue(popUp, "titleLabel_")).text);
            popUp.Deactivate();
        }

        [Theory]
        [InlineData(1, -1, 1, EventType.Marathon, true)]
        [InlineData(1, -1, 1, null, true)]
        [InlineData(1, -1, 1, EventType.Ghost, false)]
        [InlineData(1, 1, 2, EventType.Marathon, false)]
        [InlineData(1, -2, -1, EventType.Marathon, false)]
        [InlineData(0, -1, 1, null, false)]
        public void EventRunsOnlyBetweenItsDatesAndForItsType(int id, int startHours, int endHours, EventType? type, bool running)
        {
            var now = DataManager.Instance.GetGameTime();
            var open = new ResponseEventGetopenevent { ValdezoEvent = new ValdezoEvent {
                Id = id, Type = (int)EventType.Marathon,
                StartDate = now.AddHours(startHours).ToString("yyyy-MM-dd HH:mm:ss"), EndDate = now.AddHours(endHours).ToString("yyyy-MM-dd HH:mm:ss") } };

            Assert.Equal(running, EventUtility.IsNowEvent(open, type));
        }
    }
}
