/*
 * The tests build profile and pop-up screens with the Screen helpers, set their inputs by name and
 * press buttons through their onClick handlers. Each server-backed check then waits with
 * Game.RunUntil for a label to take the expected value, because the profile fills its labels only
 * after its call returns. The limit theories assert button state straight after setting values,
 * with no waiting.
 */
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog.Profile;
using Valdezo.Scene.InGame;
using Valdezo.Scene.Profile;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The profile; a name changed in its pop-up is kept by the server and shown on the profile, the lead card's support skill, the songs cleared at each difficulty, the player's id at a later start, and the name and comment limits.</summary>
    public class ProfileTests : ScreenTest
    {
        [Fact]
        public void ANewNickNameIsKeptByTheServerAndShownOnTheProfile()
        {
            Screen.NewPlayer();
            var popup = Screen.Dialog<NameChangePopUp>();
            bool changed = false;
            popup.OpenDialog(() => changed = true);
            Screen.Part<UIInput>(popup, "ChangeLastNameTextBox").value = "Sato";
            Screen.Part<UIInput>(popup, "ChangeFirstNameTextBox").value = "Mio";
            Screen.Part<UIInput>(popup, "ChangeNickNameTextBox").value = "Mimi";
            // Runs the button's onClick handlers as a tap would; changed becomes true only through
            // the callback passed to OpenDialog.
            EventDelegate.Execute(Screen.Part<UIButton>(popup, "ChangeButton").onClick);
            Game.RunUntil(() => changed);

            var profile = Screen.Dialog<CommonProfileDisplay>();
            // The three callbacks are left empty because only the labels the display fills are
            // checked.
            profile.ActiveSelfProfileDisplay(() => { }, () => { }, () => { });
            var name = Screen.Part<UILabel>(profile, "UserNameLabel");
            Game.RunUntil(() => name.text == "Mimi", 5);
        }

        [Fact]
        public void TheProfileShowsTheSupportSkillOfTheLeadCardFromTheServedMaster()
        {
            Screen.SignInWithMasterData();
            var lead = Valdezo.Utility.FindData.GetPlayerCardInfo(DataManager.PlayerData.PlayerInfo.LeadPlayerCardId);
            // The expected skill name is read from the same master data the profile draws on, so
            // it need not be written into the test.
            var served = Valdezo.Utility.FindData.GetMasterCardSkill(lead.CardInfo.CardId);

            var profile = Screen.Dialog<CommonProfileDisplay>();
            profile.ActiveSelfProfileDisplay(() => { }, () => { }, () => { });
            var skill = Screen.Part<UILabel>(profile, "SupportSkillsNameLabel");
            Game.RunUntil(() => skill.text == served.Leader_name, 5);
        }

        [Fact]
        public void AtALaterStartTheProfileShowsThePlayersSavedId()
        {
            Screen.NewPlayer();
            // The invite code is what the profile's UserIDLabel is expected to show.
            string id = DataManager.PlayerData.InviteCode;
            // A later start: the saved settings, nothing held yet.
            DataManager.PlayerData = new PlayerData();
            // PlayerData is replaced and the preferences are loaded again from storage, so only
            // what was saved carries over to boot and login.
            DataManager.UserPreference = Valdezo.Utility.UserPreferenceUtility.Load();
            Game.Call(done => ApiManager.Instance.ConnectionOnBoot(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));

            var profile = Screen.Dialog<CommonProfileDisplay>();
            profile.ActiveSelfProfileDisplay(() => { }, () => { }, () => { });
            var label = Screen.Part<UILabel>(profile, "UserIDLabel");
            // The id.Length > 0 check keeps an empty code from passing against an empty label.
            Game.RunUntil(() => label.text == id && id.Length > 0, 5);
        }

        /// <summary>The own profile (profile/get) and another player's view of it (profile/other) show the songs cleared at each difficulty, 0 where none.</summary>
        [Fact]
        public void TheProfileShowsTheSongsClearedAtEachDifficultyToThePlayerAndToAnother()
        {
            Screen.NewPlayer();
            string code = DataManager.PlayerData.InviteCode;
            // Each pair is (music, difficulty): songs 1 and 2 at difficulty 1 and song 1 at
            // difficulty 2, giving the expected counts 2 and 1 and 0 for the two harder levels.
            foreach (var stage in new[] { new[] { 1, 1 }, new[] { 2, 1 }, new[] { 1, 2 } })
            {
                var close = new RequestStageClose { MusicId = stage[0], Difficulty = stage[1], StageResult = (int)StageResult.GameClear, PlayType = (int)Valdezo.Utility.PlayType.Normal, PlayScore = 10000, PlayCombo = 10, PlayerCardIdList = new string[0] };
                Game.Call(done => ApiManager.Instance.StageClose(close, done));
            }
            var own = Screen.Dialog<CommonProfileDisplay>();
            own.ActiveSelfProfileDisplay(() => { }, () => { }, () => { });
            Game.RunUntil(() => Screen.Part<UILabel>(own, "EasyMusicClearNumLabel").text == "2", 5);

            // A second new player views the first one's profile by its invite code, which
            // ProfilePrepareData carries to the other-profile display.
            Screen.NewPlayer();
            DataManager.ProfilePrepareData = new ProfilePrepareData(code);
            var other = Screen.Dialog<CommonProfileDisplay>();
            other.ActiveOtherProfileDisplay(code, () => { }, () => { }, () => { });
            Game.RunUntil(() => Screen.Part<UILabel>(other, "EasyMusicClearNumLabel").text == "2", 5);
            foreach (var profile in new[] { own, other })
            {
                // Both displays, the own one and the other player's view, must show the same four
                // counts.
                Assert.Equal(new[] { "2", "1", "0", "0" }, new[] { "Easy", "Normal", "Hard", "Expert" }.Select(d => Screen.Part<UILabel>(profile, d + "MusicClearNumLabel").text));
            }
        }

        [Theory]
        [InlineData("Sato", "Mio", "Mimi", true)]
        [InlineData("Satoum", "Mioabc", "Mimimimimi", true)]
        [InlineData("Satoumi", "Mio", "Mimi", false)]
        [InlineData("Sato", "Mioabcd", "Mimi", false)]
        [InlineData("Sato", "Mio", "Mimimimimim", false)]
        [InlineData(" ", "Mio", "Mimi", false)]
        [InlineData("Sato", "Mio", "", false)]
        public void TheNameChangeButtonTakesOnlyNamesWithinTheirLimits(string last, string first, string nick, bool enabled)
        {
            Screen.NewPlayer();
            var popup = Screen.Dialog<NameChangePopUp>();
            popup.OpenDialog(() => { });
            Game.RunUntil(() => popup.State_ == Valdezo.Dialog.DialogState.Show);
            var button = Screen.Part<UIButton>(popup, "ChangeButton");
            // With every field empty at opening, the button starts disabled, so a later true comes
            // only from the values set below.
            Assert.False(button.isEnabled);

            Screen.Part<UIInput>(popup, "ChangeLastNameTextBox").value = last;
            Screen.Part<UIInput>(popup, "ChangeFirstNameTextBox").value = first;
            Screen.Part<UIInput>(popup, "ChangeNickNameTextBox").value = nick;
            Assert.Equal(enabled, button.isEnabled);
        }
    
        [Theory]
        [InlineData(40, "a", true)]
        [InlineData(41, "a", false)]
        [InlineData(3, " ", false)]
        public void TheCommentIsTakenWhenSubmittedWithinFortyCharacters(int length, string letter, bool enabled)
        {
            Screen.NewPlayer();
            var popup = Screen.Dialog<ChangeSelfintroductionPopUp>();
            popup.OpenDialog(() => { });
            var input = Screen.Part<UIInput>(popup, "TextBox");
            input.value = string.Concat(System.Linq.Enumerable.Repeat(letter, length));
            // The button state is checked after Submit, so the rule applies to submitted text.
            input.Submit();
            Assert.Equal(enabled, Screen.Part<UIButton>(popup, "ChangeButton").isEnabled);
        }
    }
}
