using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Beginner;
using Valdezo.Dialog.Costume;
using Valdezo.EventScript;
using Valdezo.Scene;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.InGame;
using Valdezo.Scene.ResultInGameScene;
using Valdezo.Scene.tutorial;
using Valdezo.Utility;
using ValdezoPlayer;
using Xunit;
using Step = TutorialData.tutorialStatusType;

namespace Valdezo.Tests
{
    /// <summary>The tutorial's steps as the screens record them on the server and in the saved settings.</summary>
    public class TutorialTests : ScreenTest
    {
        [Fact]
        public void ReachedStepIsSentAndSaved()
        {
            Game.SignIn();
            DataManager.UserPreference.TutorialState = Step.TutorialInit;   // a fresh install's (the settings object outlives a test)

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.CenterGirlChoise, done));

            Assert.Equal(Step.CenterGirlChoise, DataManager.UserPreference.TutorialState);
            Assert.Equal(Step.CenterGirlChoise, UserPreferenceUtility.Load().TutorialState);
        }

        [Fact]
        public void EarlierOrSameStepSendsNothingAndLastStepClosesTheTutorial()
        {
            Game.SignIn();
            DataManager.UserPreference.TutorialState = Step.TutorialInit;
            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.GirlsGachaStart, done));

            // an earlier step, or the same again, goes on at once without a request
            foreach (var step in new[] { Step.CenterGirlChoise, Step.GirlsGachaStart })
            {
                bool called = false;
                tutorialScript.Logger4TutorialEvent(step, () => called = true);
                Assert.True(called);
            }
            Assert.Equal(Step.GirlsGachaStart, DataManager.UserPreference.TutorialState);

            Game.Call(done => tutorialScript.Logger4TutorialEvent(Step.TutorialFinished, done));
            Assert.True(UserPreferenceUtility.Load().TutorialClearFlag);
        }
    
        /// <summary>The tutorial's free draw is one: the tutorial played again (quit after the draw) gets the same girl and no second.</summary>
        [Fact]
        public void TheTutorialsDrawAgainAnswersTheSameGirlAndAddsNone()
        {
            Game.SignIn();
            Game.Call(done => ApiManager.Instance.TutorialGachalots(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            var held = (DataManager.ResponseTutorialGachalots.AddCardList[0].PlayerCardId, DataManager.PlayerData.CardList.Count);

            Game.Call(done => ApiManager.Instance.TutorialGachalots(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(held, (DataManager.ResponseTutorialGachalots.AddCardList[0].PlayerCardId, DataManager.PlayerData.CardList.Count));
        }

        /// <summary>
        /// The tutorial's first script as the server serves it and the download before the tutorial keeps it, played in the
        /// theater as the title starts it: its lines are tapped through, and it records the step of the centre girl's choice.
        /// </summary>
        [Fact]
        public void FirstScriptIsDownloadedAndPlayedInTheTheater()
        {
            Screen.NewPlayer();
            DataManager.UserPreference.TutorialState = Step.TutorialAfterDownload;
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, "2"));
            Device.Scene();
            var game = GameManager.Instance_;
            var resting = game.CurrentDisplay_;
            var transition = ScreenHelpers.RunningTransition(game);
            var root = new GameObject("TheaterScene_UI Root");
            var tutorial = (GameObject)Object.Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"));
            tutorial.name = "tutorialObject";
            tutorial.transform.SetParent(root.transform, false);
            // a theater display an earlier test's scene left would be the one the script's set-up finds by its name
            for (var left = GameObject.Find("TheaterMainDisplay"); left != null; left = GameObject.Find("TheaterMainDisplay")) {
                Object.DestroyImmediate(left);
            }
            var go = new GameObject("TheaterMainDisplay");
            go.transform.SetParent(root.transform, false);
            var theater = (TheaterMainDisplay)Wiring.AddWired(go, typeof(TheaterMainDisplay), new List<Component>());
            var plate = theater.GetMessagePlate().GetComponent<MessagePlate>();
            try {
                ScriptFile.StartEvent(ScriptFile.EventType.Tutorial, 1, -1, -1, null, GameManager.Displays.None);
                Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
                theater.StartCoroutine(theater.OnActivateStart());
                theater.StartCoroutine(theater.OnActivateComplete());

                int taps = 0;
                Game.RunUntil(() => {
                    if (plate.gameObject.activeInHierarchy) { plate.OnClickNext(); taps++; }
                    return taps > 0 && EventManager2.Instance.IsEnd() && DataManager.UserPreference.TutorialState == Step.CenterGirlChoise;
                }, 20);
                Assert.Equal(Step.CenterGirlChoise, UserPreferenceUtility.Load().TutorialState);
            }
            finally {
                // gone at once, with the display's wait for the script's end, and the fade that wait began (the test's scene is gone)
                Object.DestroyImmediate(root);
                ScreenHelpers.DropTransitionBegunSince(game, transition, resting);
                Device.LeaveScene();
            }
        }

        /// <summary>
        /// The practice's affection screen, its step recorded as it opens: a tap ends the
        /// tutorial's lessons, saved, and starts the tutorial's last script.
        /// </summary>
        [Fact]
        public void AffectionScreenOfThePracticeEndsTheLessons()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            var close = new RequestStageClose { MusicId = 10001, Difficulty = 1, StageResult = (int)StageResult.GameClear, PlayerCardIdList = DataManager.PlayerData.CardList.Select(c => c.CardInfo.PlayerCardId).ToArray() };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            DataManager.UserPreference.TutorialState = Step.TutorialCompleteScreen1;
            DataManager.UserPreference.TutorialClearFlag = false;

            var screen = Screen.Dialog<ImpressionUp>();
            screen.StartCoroutine(screen.OnActivateComplete());
            // a tap skips the count-up while it runs; the fade to the theater throws, as the test's game manager rests at its boot
            Record.Exception(() => { screen.OnButton(); screen.OnButton(); });
            Assert.True(UserPreferenceUtility.Load().TutorialClearFlag);
            Assert.Equal((ScriptFile.EventType.Tutorial, (int)Step.CampaignActEvent, GameManager.Displays.CampaignAct), (ScriptFile.GetEventType(), ScriptFile.AvatarIndex, ScriptFile.NextDisplay));
        }

        /// <summary>
        /// The beginner pop-ups a level-17 player's live result opens after the friend request, one after the other (the centre
        /// girl's from its prefab without the OK button), each closed by the button the player offers, then the result's end (the
        /// music select).
        /// </summary>
        [Fact]
        public void ALevelSeventeenResultShowsTheBeginnerPopUpsEachClosedByItsButtonThenGoesOn()
        {
            Screen.SignInWithMasterData();
            DataManager.PlayerData.PlayerInfo.Level = 17;
            int ended = 0;
            Device.Scene();
            try {
                BeginnerImagePopupManager.OpenAllPopup(() => ended++);
                foreach (var popup in new[] { typeof(BeginnerCostumeGotPopup), typeof(BeginnerSecondCenterGirlPopup), typeof(CostumeExceedLimitFirstPopup),
                    typeof(BeginnerReadStoryPopup), typeof(BeginnerMusicTargetPopup), typeof(BeginnerGirlProgressPopup), typeof(BeginnerCenterGirlFriendlyPopup) })
                {
                    BaseDialog shown = null;
                    Game.RunUntil(() => (shown = (BaseDialog)Object.FindObjectOfType(popup)) != null && shown.State_ == DialogState.Show);
                    Assert.True(Taps.Tap(shown.name + (popup == typeof(CostumeExceedLimitFirstPopup) ? "/CancelButton" : "/CloseButton"), Taps.Targets()));
                }
                Game.RunUntil(() => ended == 1);
            } finally {
                Device.LeaveScene();
            }
        }
    }
}
