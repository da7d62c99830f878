/*
 * Tests of login bonuses. One test runs the API path: sign-in, tutorial close and two logins on
 * the same day, checking the bonus list, its prefab paths and the gifts its rewards leave. A
 * theory checks the pure mapping in LoginBonusUtility.GetPrefabPath from a bonus kind and case id
 * to the screen prefab.
 */
using System.Linq;
using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The login bonuses that the login brings and the bonus screen each picks (LoginBonusUtility).</summary>
    public class LoginBonusTests
    {
        [Fact]
        public void TheDaysFirstLoginAfterTheTutorialBringsTheAttendanceAndTheCampaignsBonusesWithTheirRewardsAndALaterLoginNone()
        {
            PlayerHelpers.SignIn();
            // A fresh sign-in still inside the tutorial holds no bonuses.
            Assert.Empty(DataManager.PlayerData.LoginBonusList);

            Game.Call(done => ApiManager.Instance.TutorialClose(done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            // The order matters: the attendance bonus comes first and the campaign bonus second.
            Assert.Equal(new[] { "Prefab/LoginBonus/ChildDisplay/NormalLoginBonus", "Prefab/LoginBonus/ChildDisplay/CampaignLoginBonus" },
                DataManager.PlayerData.LoginBonusList.Select(LoginBonusUtility.GetPrefabPath));
            // The campaign bonus's CaseId must match the campaign of the single login animation.
            // Single also asserts that there is exactly one animation.
            Assert.Equal(DataManager.ResponseHomeLogin.LoginAnimationList.Single().CampaignId, DataManager.PlayerData.LoginBonusList[1].CaseId);
            Game.Call(done => ApiManager.Instance.GiftAlltab(new RequestGiftAlltab { Unit = 10, EveryPage = 1, CardPage = 1, CostumePage = 1, OtherPage = 1 }, done));
            // Each bonus leaves one gift whose message starts with "Login bonus", giving 2 in all.
            Assert.Equal(2, DataManager.ResponseGiftAlltab.EveryTabInfo.GiftList.Count(g => g.Message.StartsWith("Login bonus")));

            // A second login the same day brings no bonus.
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Empty(DataManager.PlayerData.LoginBonusList);
        }

        /// <summary>
        /// Campaign bonuses with case ids 0 and 7 map to the same path, so the case id does not
        /// change the screen. Continue1 maps to null.
        /// </summary>
        [Theory]
        [InlineData(LoginBonusType.Beginner, 0, "Prefab/LoginBonus/ChildDisplay/BeginnerLoginBonus")]
        [InlineData(LoginBonusType.LeaderAnniversary, 0, "Prefab/LoginBonus/ChildDisplay/NumOfDayLoginBonus")]
        [InlineData(LoginBonusType.GenericCampaign, 0, "Prefab/LoginBonus/ChildDisplay/CampaignLoginBonus")]
        [InlineData(LoginBonusType.GenericCampaign, 7, "Prefab/LoginBonus/ChildDisplay/CampaignLoginBonus")]
        [InlineData(LoginBonusType.Continue1, 0, null)]
        public void EachBonusKindOpensItsOwnScreenAndEveryCampaignBonusTheCampaignScreen(LoginBonusType type, int caseId, string screen)
        {
            Assert.Equal(screen, LoginBonusUtility.GetPrefabPath(new LoginBonusInfo { LoginBonusType = (int)type, CaseId = caseId }));
        }
    }
}
