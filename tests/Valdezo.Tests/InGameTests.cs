using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.ResultInGame;
using Valdezo.Dialog.Shop;
using Valdezo.Scene;
using Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.InGame;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.PrepareInGame.ScrollView;
using Valdezo.Scene.PrepareInGame.SelectGuestDisplay;
using Valdezo.Scene.PrepareInGame.SelectUnitDisplay;
using Valdezo.Scene.ResultInGameScene;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The live's chart, judgement, score, combo, power and where the result goes.</summary>
    public class InGameTests
    {
        [Fact]
        public void PlayedLiveIsJudgedScoredAndKeptAsTheStagesHighScore()
        {
            // taps on time, on time, 0.08 s late; the note at 1.5 s and the leader's at 3 s not tapped
            var manager = InGameHelpers.Play(Chart,
                (0.0f, ButtonType.Girl1, TouchPhase.Began), (0.5f, ButtonType.Girl1, TouchPhase.Began), (1.08f, ButtonType.Girl1, TouchPhase.Began),
                (2.0f, ButtonType.Girl2, TouchPhase.Began));

            var record = manager.InGameRecord_;
            Assert.Equal(new[] { 3, 1, 2, 3 }, new[] { record.perfectCount_, record.greatCount_, record.missCount_, record.maxCombo_ });
            Assert.Equal(128, record.score_);   // three perfect taps and a great one (0.88) of the deck's tap value, 33
            Assert.Equal(record.score_, DataManager.ResponseStageClose.PlayScore);
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            var stage = DataManager.ResponseHomeLogin.StageList.Find(s => s.MusicId == 1001);
            Assert.Equal(record.score_, stage.HighScore);
        }

        /// <summary>
        /// A card skill's type as MasterNormalSkill.Type_id gives it (CardSkillType): a Focus, type 3, is a middle perception up whose value,
        /// 10 in tenths, runs 1.0 s; at its combo it raises the girls' perception and ends after its time, as the replay log records.
        /// </summary>
        [Fact]
        public void APerceptionUpSkillRaisesTheGirlsPerceptionAndEndsAfterItsTime()
        {
            var skills = DataManager.MasterData.MasterNormalSkill;
            // the live's cards hold normal skill 0 at level 0
            var focus = new MasterNormalSkill { Normal_skill_id = 0, Skill_level = 0, Type_id = 3, Type_value = 10, Term_id = 2, Term_value = 1, Rate = 10000 };
            skills.Add(focus);
            var seen = new System.Collections.Generic.List<RecognizeUpType>();
            try {
                var manager = InGameHelpers.Play(Chart, GameState.Finish, () => {
                    var live = Object.FindObjectOfType<InGameManagerBase>();
                    var girl = live == null || live.ButtonManager_ == null ? null : live.ButtonManager_.GetGirlButton(ButtonType.Girl1);
                    if (girl != null) seen.Add(girl.GetCurrentRecognizeUpType());
                }, (0.0f, ButtonType.Girl1, TouchPhase.Began), (0.5f, ButtonType.Girl1, TouchPhase.Began), (1.08f, ButtonType.Girl1, TouchPhase.Began));

                var girl1 = manager.ReplayLog_.skillList.FindAll(s => s.buttonType == (int)ButtonType.Girl1);
                Assert.Contains(RecognizeUpType.Middle, seen);
                Assert.Equal(new[] { (int)GhostSkillState.Running, (int)GhostSkillState.Finish }, girl1.Take(2).Select(s => s.state));
                Assert.InRange(girl1[1].soundSec - girl1[0].soundSec, 0.95f, 1.1f);
                Assert.Equal(RecognizeUpType.None, seen.Last());   // each end takes the perception up off: none after the second (2.1 s)
            } finally {
                skills.Remove(focus);
            }
        }

        /// <summary>The player's typed lines naming the girls' buttons (InGame/Girl: whichever a note is on) tap the notes as they reach a button.</summary>
        [Fact]
        public void TypedTapsHitTheNotesAsTheyReachTheGirlsButtons()
        {
            int typed = 0;
            var manager = InGameHelpers.Play(Chart, GameState.Finish, () => { if (typed < 2 && ValdezoPlayer.Taps.Tap("InGame/Girl", ValdezoPlayer.Taps.Targets())) typed++; });

            Assert.Equal(2, typed);
            Assert.Equal(2, manager.InGameRecord_.perfectCount_ + manager.InGameRecord_.greatCount_);
        }

        /// <summary>The music select opens a song's difficulties of the stages the player holds, as the login gives them (song 1: the first two).</summary>
        [Fact]
        public void MusicSelectOpensTheDifficultiesOfTheHeldStages()
        {
            Screen.SignInWithMasterData();
            var song = MusicSet.CreateMusicSet(1, PlayType.Normal);
            Assert.Equal(new[] { true, true, false }, song.difficulty.Take(3).Select(d => d.isEnable));
            Assert.True(song.isMusicEnable);
        }

        /// <summary>
        /// The music select's ranking button asks the shown song's ranking and opens its screen on the players who cleared it,
        /// the player among them with the best score at the song.
        /// </summary>
        [Fact]
        public void MusicSelectsRankingButtonOpensTheShownSongsRanking()
        {
            Screen.SignInWithMasterData();
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Normal, PlayScore = 100, PlayCombo = 4, PlayerCardIdList = new string[0] };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            var game = ScreenHelpers.SettledGameManager();
            var resting = game.CurrentDisplay_;
            ValdezoPlayer.SceneBuilder.Build("MusicSelectScene");
            try {
                ScreenHelpers.SetCurrentDisplay(game, GameManager.Displays.MusicSelectRotate);
                MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal);
                Object.FindObjectOfType<MusicSelectScene>().ColdStart();
                Assert.True(ValdezoPlayer.Taps.Tap("RankingButton", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => game.CurrentDisplay_ == GameManager.Displays.TotalRankingEachMusic && !game.IsTransition_, 10);

                var ranking = Object.FindObjectOfType<TotalRankingEachMusicDisplay>();
                Assert.Equal("Song One", Screen.Part<UILabel>(ranking, "MusicNameLabel").text);
                var rows = (System.Collections.Generic.List<MusicRankingStatus>)ValdezoPlayer.GameTypes.GetValue(ranking, "list_");
                Assert.Contains(rows, r => r.playerCode == DataManager.PlayerData.InviteCode && r.score == 100);
            } finally {
                ScreenHelpers.SetCurrentDisplay(game, resting);
                Object.Destroy(GameObject.Find("MusicSelectRotateScene_UIRoot"));
                Object.Destroy(GameObject.Find("ResultInGameScene_Hiroi_UI Root"));
            }
        }

        /// <summary>
        /// The music select's panels show the song's difficulties as the music list's rows do (song 1 of a new player, its Easy played):
        /// the Hard not held locked, the Normal held new, the played Easy and the song no longer new.
        /// </summary>
        [Fact]
        public void MusicSelectLocksTheDifficultiesNotHeldAndMarksTheUnplayedNew()
        {
            Screen.SignInWithMasterData();
            DataManager.PlayerData.StageList.First(s => s.StageInfo.MusicId == 1 && s.StageInfo.Difficulty == 1).StageInfo.PlayCount = 1;
            Device.Scene();
            try {
                MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal);
                var select = Screen.Dialog<MusicSelectScene>();
                select.ColdStart();

                Assert.True(Screen.Part<Transform>(select, "DifficultyHardButton").Find("Btn_Lock").gameObject.activeSelf);
                Assert.False(Screen.Part<Transform>(select, "DifficultyNormalButton").Find("Btn_Lock").gameObject.activeSelf);
                Assert.Equal(new[] { false, true }, new[] { "DifficultyEasyButtonNewIcon", "DifficultyNormalButtonNewIcon" }.Select(n => Screen.Part<UISprite>(select, n).gameObject.activeSelf));
                Assert.False(Screen.Part<Transform>(select, "NewIcon").gameObject.activeSelf);
            } finally {
                Device.LeaveScene();
                Screen.Clear();
            }
        }

        /// <summary>
        /// In a lesson time of the server's (its data folder's lesson_time.tsv) the music select reached from Home opens on the lesson's song
        /// (the highest of its songs, Song Two), as the transition's stage/dailylist answer sets it.
        /// </summary>
        [Fact]
        public void InALessonTimeTheMusicSelectOpensOnTheLessonsSong()
        {
            Screen.SignInWithMasterData();
            int now = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string file = Path.Combine(System.AppContext.BaseDirectory, "data", "lesson_time.tsv");
            File.WriteAllText(file, "Morning lesson\t" + (now - 60) + "\t" + (now + 3600) + "\t1\t2\n");
            Device.Scene();
            try {
                MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal);
                GameManager.Instance_.isLessonTimeMusic = true;   // Home's Play
                Game.Call(done => ApiManager.Instance.StageDailylist(done));
                ValdezoPlayer.GameTypes.Call(GameManager.Instance_, "SetLessonTimeMusic");   // the transition's, on the answer
                var select = Screen.Dialog<MusicSelectScene>();
                select.ColdStart();

                Assert.Equal("Song Two", Screen.Part<UILabel>(select, "MusicTitleLabel").text);
            } finally {
                File.Delete(file);
                MusicSelectScene.SetSelectedMusic(1, 0, PlayType.Normal);
                Device.LeaveScene();
                Screen.Clear();
            }
        }

        /// <summary>
        /// A first clear (stage/close's StageInfo: clear count 1 and the new best) opens the song goals' pop-up, which the result builds
        /// from the player's stages as the music select does, and the music select shows the new best; a second clear does not open it.
        /// </summary>
        [Fact]
        public void AFirstClearOpensTheSongGoalsPopUpAndTheMusicSelectShowsTheNewBest()
        {
            Screen.SignInWithMasterData();
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Normal, PlayScore = 100, PlayCombo = 4, PlayerCardIdList = new string[0] };
            try {
                foreach (int clears in new[] { 1, 2 })
                {
                    Game.Call(done => ApiManager.Instance.StageClose(close, done));
                    var song = MusicSet.CreateMusicSet(1, PlayType.Normal);
                    var popup = Screen.Dialog<NewMusicPlayGoalsPopup>();
                    popup.Init(song, 0, true);
                    Assert.Equal(clears == 1, popup.NeedOpen());
                    Assert.Equal(new[] { clears, 100 }, new[] { song.difficulty[0].clearCount, song.difficulty[0].highScore });
                }
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>
        /// A clear that reaches a clear-count goal (Song One Easy's B, 5 clears) opens the song goals' pop-up, though its score and combo
        /// reach none: the count before this play is one less than the stage's clear count, which holds this play.
        /// </summary>
        [Fact]
        public void AClearReachingTheClearCountGoalOpensTheSongGoalsPopUp()
        {
            Screen.SignInWithMasterData();
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Normal, PlayScore = 10, PlayCombo = 1, PlayerCardIdList = new string[0] };
            try {
                for (int clears = 1; clears <= 5; clears++)
                {
                    Game.Call(done => ApiManager.Instance.StageClose(close, done));
                    var popup = Screen.Dialog<NewMusicPlayGoalsPopup>();
                    popup.Init(MusicSet.CreateMusicSet(1, PlayType.Normal), 0, true);
                    Assert.Equal(clears == 1 || clears == 5, popup.NeedOpen());
                }
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>The music select's song panel hides all ten of its stars until a song is shown.</summary>
        [Fact]
        public void SongPanelHidesItsTenStarsUntilASongIsShown()
        {
            var panel = Screen.Dialog<Valdezo.Scene.Common.MusicInfoBottomParts>();
            var stars = (UISprite[])ValdezoPlayer.GameTypes.GetValue(panel, "starIconArray_");
            Screen.Clear();

            Assert.Equal(10, stars.Length);
            Assert.All(stars, s => Assert.False(s.enabled));
        }

        [Fact]
        public void PowerRunningOutEndsTheLive()
        {
            // eight notes, none tapped: each miss costs 400 of the deck's 1500
            var manager = InGameHelpers.Play("#TITLE demo\n#BGM bgm_test\n#BPM 120\n#ArrivalSecond 1.0\n#00116:01010101\n#00216:01010101\n", GameState.GameOverMotionFirstStart);

            Assert.Equal(GameState.GameOverMotionFirstStart, manager.GameStateCurrent_);
            Assert.Equal(new[] { 0, 4 }, new[] { manager.InGameRecord_.iPower_, manager.InGameRecord_.missCount_ });
        }

        /// <summary>The game over's end opens the continue dialog; giving up (its left button, then the confirmation's right one) ends the live as a game over.</summary>
        [Fact]
        public void GivingUpAtTheContinueDialogSendsTheGameOver()
        {
            var modes = new System.Collections.Generic.List<DialogMode>();
            InGameHelpers.Play("#TITLE demo\n#BGM bgm_test\n#BPM 120\n#ArrivalSecond 1.0\n#00116:01010101\n#00216:01010101\n", GameState.Finish, () => {
                var dialog = Object.FindObjectOfType<InGameDialog>();
                if (dialog == null || !dialog.CanExecDelegate_ || modes.Contains(dialog.DialogMode_)) return;
                modes.Add(dialog.DialogMode_);
                ValdezoPlayer.Taps.Tap(dialog.DialogMode_ == DialogMode.Continue ? "LeftButton" : "RightButton", ValdezoPlayer.Taps.Targets());
            });

            Assert.Equal(new[] { DialogMode.Continue, DialogMode.ContinueConfirm }, modes);
            Assert.Equal((int)StageResult.GameOver, DataManager.ResponseStageClose.StageResult);
        }

        /// <summary>
        /// The pause button, pressed as the player presses it, stops the live and opens the pause dialog, whose resume plays on; at a second
        /// pause the give-up asks first, its back returns to the pause dialog, and the confirmed give-up ends the live as a retire.
        /// </summary>
        [Fact]
        public void ThePauseButtonPausesTheLiveAndItsGiveUpAsksFirst()
        {
            var typed = new System.Collections.Generic.Queue<string>(new[] { "Pause", "RightButton", "Pause", "LeftButton", "LeftButton", "LeftButton", "RightButton" });
            var seen = new System.Collections.Generic.List<string>();
            InGameHelpers.Play(Chart, GameState.Finish, () => {
                var manager = Object.FindObjectOfType<InGameManagerBase>();
                manager.UIManager_.SetActive(true);   // the live's display (its pause button), as the fade into it shows it
                var dialog = Object.FindObjectOfType<InGameDialog>();
                bool paused = dialog != null && dialog.CanExecDelegate_;
                if (typed.Count == 0 || (typed.Peek() == "Pause" ? paused || !manager.GameStateCurrent_.ToString().StartsWith("PlayingSound") : !paused)) return;
                if (paused) seen.Add(dialog.DialogMode_ + " " + manager.GameStateCurrent_);
                if (ValdezoPlayer.Taps.Tap(typed.Peek(), ValdezoPlayer.Taps.Targets())) typed.Dequeue();
            });

            Assert.Empty(typed);
            Assert.Equal(new[] { "Pause PauseSoundMotion", "Pause PauseSoundMotion", "PauseConfirm PauseSoundMotion", "Pause PauseSoundMotion", "PauseConfirm PauseSoundMotion" }, seen);
            Assert.Equal((int)StageResult.GameRetire, DataManager.ResponseStageClose.StageResult);
        }

        /// <summary>With 5 stones the continue dialog's right button opens the store (the shop list's rows; a row's purchase, unpaid, shows the shop's error); closing it returns to the dialog, where giving up ends the live.</summary>
        [Fact]
        public void AContinueShortOfStonesOpensTheStoreWhoseCloseReturnsToTheDialog()
        {
            if (PluginManager.instance == null) new GameObject("PluginManager").AddComponent<PluginManager>();
            if (PluginPurchase.instance == null) PluginPurchase.CreatePlugin();
            int rows = -1;
            InGameHelpers.Play("#TITLE demo\n#BGM bgm_test\n#BPM 120\n#ArrivalSecond 1.0\n#00116:01010101\n#00216:01010101\n", GameState.Finish, () => {
                var dialog = Object.FindObjectOfType<InGameDialog>();
                if (dialog == null || !dialog.CanExecDelegate_) return;
                if (rows >= 0) { ValdezoPlayer.Taps.Tap(dialog.DialogMode_ == DialogMode.Continue ? "LeftButton" : "RightButton", ValdezoPlayer.Taps.Targets()); return; }
                DataManager.PlayerData.StoneInfo.StoneCount = 5;
                Game.Call(done => ApiManager.Instance.PurchaseSetbirthday(new RequestPurchaseSetbirthday { BirthYear = 1990, BirthMonth = 5, BirthDay = 20 }, done));   // given at an earlier purchase
                ValdezoPlayer.Taps.Tap("RightButton", ValdezoPlayer.Taps.Targets());
                Game.RunUntil(() => Object.FindObjectOfType<Valdezo.Dialog.Gacha.PurchaseListPopup>()?.State_ == DialogState.Show);
                rows = ValdezoPlayer.Taps.Targets().Count(g => g.name == "RowPrefab(Clone)");
                ValdezoPlayer.Taps.Tap("RowPrefab(Clone)", ValdezoPlayer.Taps.Targets());
                PurchaseUserCancel error = null;
                Game.RunUntil(() => (error = Object.FindObjectOfType<PurchaseUserCancel>()) != null && error.State_ == DialogState.Show);
                ValdezoPlayer.Taps.Tap("CloseButton", ValdezoPlayer.Taps.Targets());
                Game.RunUntil(() => error == null || error.State_ == DialogState.Hide);
                ValdezoPlayer.Taps.Tap("CloseButton", ValdezoPlayer.Taps.Targets());
                Game.RunUntil(() => dialog.CanExecDelegate_);
                Assert.Equal(DialogMode.Continue, dialog.DialogMode_);
            });

            Assert.Equal(DataManager.ResponseShopList.ProductCount, rows);
            Assert.Equal((int)StageResult.GameOver, DataManager.ResponseStageClose.StageResult);
        }

        /// <summary>
        /// A clear that brings level 3, whose avatar_max is one more, opens the centre girl's release after the level-up (stage/close's
        /// gain of NewAvatarInvitationPossible): each closed by its OK button, then the result goes on.
        /// </summary>
        [Fact]
        public void ALevelUpRaisingTheCentreGirlsLimitShowsHerReleaseAfterTheLevelUpThenGoesOn()
        {
            Screen.NewPlayer();
            // Song One Hard's 30 exp a clear: the twelfth reaches level 3 (only the first releases the music video, whose pop-up would follow)
            for (int i = 0; i < 12; i++)
            {
                var close = new RequestStageClose { MusicId = 1, Difficulty = 3, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Normal, PlayScore = 10000, PlayCombo = 10, PlayerCardIdList = new string[0] };
                Game.Call(done => ApiManager.Instance.StageClose(close, done));
            }
            int ended = 0;
            Device.Scene();
            try {
                new LevelUpAndReleasePopupManager().OpenPopups(null, () => ended++);
                foreach (var popup in new[] { typeof(PlayerLevelUpPopup), typeof(ReleaseCenterGirlPopup) })
                {
                    BaseDialog shown = null;
                    Game.RunUntil(() => (shown = (BaseDialog)Object.FindObjectOfType(popup)) != null && shown.State_ == DialogState.Show);
                    Assert.True(ValdezoPlayer.Taps.Tap(shown.name + (popup == typeof(PlayerLevelUpPopup) ? "/OkButton" : "/OkButtin"), ValdezoPlayer.Taps.Targets()));
                    Game.RunUntil(() => shown == null || shown.State_ == DialogState.Hide);
                }
                Game.RunUntil(() => ended == 1);
            } finally {
                Device.LeaveScene();
            }
        }

        /// <summary>
        /// The affection voice screen (FavorabilityVoice), opened for the girls whose affection a clear brought to its maximum, shows
        /// the first one's line, and its tap goes on to the next.
        /// </summary>
        [Fact]
        public void TheAffectionVoiceScreensTapGoesOnToTheNextGirlsLine()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            var close = new RequestStageClose { MusicId = 1, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayType = (int)PlayType.Normal, PlayScore = 100, PlayerCardIdList = DataManager.PlayerData.CardList.Take(7).Select(c => c.CardInfo.PlayerCardId).ToArray() };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            // the first two girls brought to their maximum by the clear, each with a line of her group for it (one heart: lines group 10)
            var lines = new System.Collections.Generic.List<MasterLinesCard>();
            for (int i = 0; i < 2; i++)
            {
                var card = DataManager.ResponseStageClose.DeckCardList[i];
                var master = FindData.GetMasterCard(card.CardId);
                card.Friendly = master.Friendly_max;
                DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly = master.Friendly_max;
                lines.Add(new MasterLinesCard { Card_group_id = master.Group_id, Lines_group_id = 10, Subtitle = "line " + i });
            }
            DataManager.MasterData.MasterLinesCard.AddRange(lines);
            ValdezoPlayer.SceneBuilder.Build("ResultInGameScene_Hiroi");
            var root = GameObject.Find("ResultInGameScene_Hiroi_UI Root");
            try {
                var voice = root.GetComponentInChildren<ImpressionUpVoiceDisplay>(true);
                var marquee = CommonUIManager.Instance_.Marquee_;
                marquee.setMarqueeText(new[] { string.Empty }, Vector4.zero, Vector3.zero, 0, 0, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1);   // as the screens before ready it
                var text = (UILabel)ValdezoPlayer.GameTypes.GetValue(marquee, "marqueeText_");
                // as the slide into it opens it
                voice.SetActive(true);
                voice.StartCoroutine(voice.OnActivateStart());
                voice.StartCoroutine(voice.OnActivateComplete());
                Game.RunUntil(() => text.text == "line 0");

                Assert.True(ValdezoPlayer.Taps.Tap("ImpressionUpVoiceDisplay/TapScreen", ValdezoPlayer.Taps.Targets()));

                Game.RunUntil(() => text.text == "line 1");
            } finally {
                lines.ForEach(l => DataManager.MasterData.MasterLinesCard.Remove(l));
                Object.DestroyImmediate(root);
            }
        }

        /// <summary>A live whose stage needs more LP than the player holds is refused as it starts (stage/entry, code 102): the game's pop-up shows with its button offered, no LP is taken, and the live is left with no exception.</summary>
        [Fact]
        public void ALiveShortOfLpIsRefusedWithItsPopUpAndLeftWithNoException()
        {
            var md = DataManager.MasterData;
            if (FindData.GetMasterMusic(1) == null)
            {
                md.MasterMusic.Add(new MasterMusic { Music_id = 1, Music_recouce_id = 901, Category = 1, Type = 1 });
                md.MasterMusicProfile.Add(new MasterMusicProfile { Music_id = 1, Name = "test" });
            }
            if (!md.MasterStage.Exists(m => m.Music_id == 1 && m.Difficulty == 3)) md.MasterStage.Add(new MasterStage { Music_id = 1, Difficulty = 3 });
            // the texture cache, which the screens before a live have made (leaving the live clears its bundles)
            Assert.NotNull(Valdezo.Common.TextureCacher.Instance);
            var thrown = new System.Collections.Generic.List<string>();
            Application.LogCallback caught = (text, stack, type) => { if (type == LogType.Exception) thrown.Add(text); };
            Application.logMessageReceived += caught;
            try {
                // song one's Hard (10 LP) at four times the rate: 40 of a new player's 30
                InGameHelpers.Play(Chart, GameState.StartEnd, () => {
                    var prepare = DataManager.InGamePrepareData;
                    if (prepare.MusicId_ == 1) return;
                    prepare.MusicId_ = 1; prepare.Difficulty_ = 3; prepare.PlayRate_ = 4;
                    CommonUIManager.Instance_.PopUp_.Deactivate();
                    Game.RunUntil(() => PlayerHelpers.PopupShown);
                    // the player offers its button (PopUp/Buttons), which the live's own cameras leave on the screen
                    Assert.Contains("Buttons", ValdezoPlayer.Taps.Targets().Select(g => g.name));
                });
            } finally {
                Application.logMessageReceived -= caught;
            }

            Assert.Equal("Error_102_Title", PlayerHelpers.PopupTitle);
            CommonUIManager.Instance_.PopUp_.Deactivate();
            Assert.Empty(thrown);
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(30, DataManager.PlayerData.PlayerInfo.Lp);
        }

        const string Chart = "#TITLE demo\n#BGM bgm_test\n#BPM 120\n#ArrivalSecond 1.0\n#WAV01 tap.wav\n#00116:01010101\n#00211:0100\n#00213:0001\n";

        [Fact]
        public void ChartGivesEachNoteItsLaneAndLaunchTime()
        {
            var notes = LoadedNotes("#TITLE demo\n#BPM 120\n#ArrivalSecond 1.5\n#WAV01 tap.wav\n#00116:01010101\n#00211:0100\n#00213:0001\n");

            // one bar is 2 s at BPM 120; each note is launched its arrival second (1.5 s) before it reaches its button
            Assert.Equal(new[] { "-1.50 Girl1", "-1.00 Girl1", "-0.50 Girl1", "0.00 Girl1", "0.50 Girl2", "1.50 GirlLeader" }, notes);
            Assert.Equal(1.5f, NoteBatchInfomationListFactory.Instance_.GetArrivalSecond());
        }

        /// <summary>A chart saved with Windows line ends (each line ending "\r") loads the same notes: the odd last character is left out.</summary>
        [Fact]
        public void ChartWithWindowsLineEndsGivesTheSameNotes()
        {
            var notes = LoadedNotes("#TITLE demo\r\n#BPM 120\r\n#ArrivalSecond 1.5\r\n#WAV01 tap.wav\r\n#00116:01010101\r\n#00211:0100\r\n#00213:0001\r\n");

            Assert.Equal(new[] { "-1.50 Girl1", "-1.00 Girl1", "-0.50 Girl1", "0.00 Girl1", "0.50 Girl2", "1.50 GirlLeader" }, notes);
        }

        /// <summary>The chart saved as song 1002's Easy score and read as the live reads it: each note's launch time and button.</summary>
        static System.Collections.Generic.List<string> LoadedNotes(string bms)
        {
            Game.Start();
            if (FindData.GetMasterMusic(1002) == null) DataManager.MasterData.MasterMusic.Add(new MasterMusic { Music_id = 1002, Music_recouce_id = 902 });
            string path = MusicScoreUtility.GetMusicScoreFilePath(1002, 1);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, CryptUtility.EncryptSaveData(Encoding.UTF8.GetBytes(bms), "DSC_KEY_16_BYTES", "DSC_IV_16__BYTES"));

            var batches = NoteBatchInfomationListFactory.Instance_.CreateNoteBatchInfomationList(path);
            return batches.SelectMany(b => b.infomationList_.Select(n => b.GetFloatStartTime().ToString("0.00") + " " + n.buttonType_)).ToList();
        }

        [Theory]
        [InlineData(0f, NoteResultType.Perfect)]
        [InlineData(-0.049f, NoteResultType.Perfect)]
        [InlineData(0.05f, NoteResultType.Great)]
        [InlineData(0.133f, NoteResultType.Great)]
        [InlineData(-0.134f, NoteResultType.Good)]
        [InlineData(0.249f, NoteResultType.Good)]
        [InlineData(0.25f, NoteResultType.Bad)]
        [InlineData(0.333f, NoteResultType.Bad)]
        [InlineData(0.334f, NoteResultType.Miss)]
        [InlineData(-0.416f, NoteResultType.Miss)]
        [InlineData(0.417f, NoteResultType.None)]
        public void TapIsJudgedByHowFarItIsFromTheNote(float seconds, NoteResultType expected)
        {
            Assert.Equal(expected, NoteUtility.GetResult(seconds));
        }

        [Theory]
        [InlineData(InGameType.Play, StageResult.GameClear, true, GameManager.Displays.NewRecord)]
        [InlineData(InGameType.Play, StageResult.GameClear, false, GameManager.Displays.GameResult1)]
        [InlineData(InGameType.Play, StageResult.GameOver, true, GameManager.Displays.MusicSelectRotate)]
        [InlineData(InGameType.Play, StageResult.None, false, GameManager.Displays.None)]
        [InlineData(InGameType.Marathon, StageResult.GameRetire, false, GameManager.Displays.EventTop)]
        [InlineData(InGameType.Ghost, StageResult.GameClear, false, GameManager.Displays.EventGhostChallengeResult)]
        public void LiveEndGoesToTheScreenOfItsResult(InGameType type, StageResult result, bool isHighScore, GameManager.Displays expected)
        {
            Assert.Equal(expected, InGameUtility.GetTargetDisplay(type, result, isHighScore));
        }

        [Theory]
        [InlineData(50, 1.00)]
        [InlineData(51, 1.10)]
        [InlineData(800, 1.30)]
        [InlineData(801, 1.35)]
        public void LongComboRaisesTheScoreOfATap(int combo, double rate)
        {
            Assert.Equal((decimal)rate, InGameUtility.GetComboCorrectionRate(combo));
        }

        /// <summary>The prepare screen's guest list, wired as its prefab is, under its scene's camera, takes a typed row tap as a touch: it picks the row under the pointer.</summary>
        [Fact]
        public void ATypedRowTapPicksThatGuest()
        {
            Screen.SignInWithMasterData();
            ValdezoPlayer.SceneBuilder.Build("PrepareInGameScene");
            var root = GameObject.Find("PrepareInGameScene_UIRoot");
            try {
                var list = Screen.Dialog<ScrollViewSelectGuestList>();
                var guests = new TutorialDummyGuestListFactory().CreateDummyGuestList();
                GuestCellParts tapped = null;
                list.InitData(cell => tapped = cell, cell => { });
                list.PanelActivate(guests);
                Assert.True(ValdezoPlayer.Taps.Tap("CellPrefab(Clone)#2", ValdezoPlayer.Taps.Targets()));
                Assert.Same(guests[1], tapped.StageGuestInfo_);
            } finally {
                Object.DestroyImmediate(root);
                Screen.Clear();
            }
        }

        /// <summary>A girl's accessory whose location group holds two pieces puts both on that bone of her head model.</summary>
        [Fact]
        public void BothPiecesOfAnAccessoryGroupGoOnTheHeadsBone()
        {
            var head = new GameObject("Head");
            var bone = new GameObject("AT_hair");
            bone.transform.SetParent(head.transform, false);
            var accessory = new GameObject("Accessory");
            var group = new GameObject("AT_hair");
            group.transform.SetParent(accessory.transform, false);
            new GameObject("Ribbon").transform.SetParent(group.transform, false);
            new GameObject("Clip").transform.SetParent(group.transform, false);
            var setter = new GameObject("Girl").AddComponent<Valdezo.ModelAssetBundleLoader.InGame.CharacterModelScriptSetter>();
            setter.headObject_ = head;
            setter.accessoryList_.Add(accessory);
            try {
                ValdezoPlayer.GameTypes.Call(setter, "SetAccesoaryes");
                Assert.Equal(new[] { "Ribbon", "Clip" }, Enumerable.Range(0, bone.transform.childCount).Select(i => bone.transform.GetChild(i).name));
            } finally {
                Object.DestroyImmediate(setter.gameObject);
                Object.DestroyImmediate(head);
            }
        }

        /// <summary>The unit select's panel given its units before its Start keeps the place its layout gives it (off the screen) as the place it slides back to.</summary>
        [Fact]
        public void TheUnitPanelGivenItsUnitsBeforeItStartsKeepsItsLayoutPlace()
        {
            PlayerHelpers.SignIn();
            try {
                var panel = Screen.Dialog<SlidePanelSelectUnit>();
                panel.CachedPanel_.cachedTransform.localPosition = new Vector3(1200f, 0f, 0f);
                panel.CreateData(DataManager.PlayerData.DeckList.Select(d => d.DeckInfo).ToList(), null, null);
                EngineHost.Step(1f / 30);
                Assert.Equal(1200f, panel.InitPositionX_);
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>
        /// A step dance (intro 10 s, loop 8 s) whose fourth loop began at 34 s, resumed at 30 s: the loop count, one ahead, steps back to
        /// the third loop, 4 s into it.
        /// </summary>
        [Fact]
        public void AStepDanceResumedBeforeItsLastLoopStartGoesBackIntoTheLoopBefore()
        {
            var dance = new GameObject("Dance").AddComponent<Valdezo.Scene.DanceScene.StageObject.DanceStageObject>();
            try {
                dance.isStepCharacterAnimation_ = true;
                dance.stepStartLength_ = 10f;
                dance.stepLoopLength_ = 8f;
                dance.currentLoopCount_ = 3;
                dance.timeProgress_ = 30f;
                dance.ExecuteResumeAnimation(30f);
                dance.ExecuteAnimatorParameterUpdate(0f);
                Assert.Equal(2, dance.currentLoopCount_);
                Assert.Equal(4f, dance.stepTimeProgress_);
            } finally {
                Object.DestroyImmediate(dance.gameObject);
            }
        }

        /// <summary>
        /// A dance's saved states in a wrapped ring (the oldest, at 10 s and 20 s, at the buffer's end; 30 s and 40 s from its start): a
        /// resume at 25 s takes the state begun at 20 s, the last one begun before it.
        /// </summary>
        [Fact]
        public void AResumeInAWrappedRingOfSavedStatesTakesTheStateBegunLastBeforeIt()
        {
            var dance = new GameObject("Dance").AddComponent<Valdezo.Scene.DanceScene.StageObject.DanceStageObject>();
            try {
                var states = new System.Collections.Generic.List<Valdezo.Scene.DanceScene.StageObject.DanceStageObject.StateInfoStruct>();
                foreach (var start in new[] { 30f, 40f, 10f, 20f })
                    states.Add(new Valdezo.Scene.DanceScene.StageObject.DanceStageObject.StateInfoStruct { startTime_ = start });
                dance.stateInfoListList_.Add(states);
                ((System.Collections.Generic.List<int>)ValdezoPlayer.GameTypes.GetValue(dance, "startIndexList_")).Add(2);
                ((System.Collections.Generic.List<int>)ValdezoPlayer.GameTypes.GetValue(dance, "endIndexList_")).Add(1);
                Assert.Equal(20f, dance.GetAnimatorStateInfo(25f, 0).startTime_);
            } finally {
                Object.DestroyImmediate(dance.gameObject);
            }
        }
    }
}
