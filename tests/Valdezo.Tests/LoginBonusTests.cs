using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 11: the login bonus that the login brings and the bonus screen it picks (LoginBonusUtility).</summary>
    public class LoginBonusTests
    {
        [Fact]
        public void TheDaysFirstLoginBringsTheAttendanceBonusAndALaterLoginNone()
        {
            PlayerHelpers.SignIn();
            LoginBonusInfo bonus = Assert.Single(DataManager.PlayerData.LoginBonusList);
            Assert.Equal("Prefab/LoginBonus/ChildDisplay/NormalLoginBonus", LoginBonusUtility.GetPrefabPath(bonus));

            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Empty(DataManager.PlayerData.LoginBonusList);
        }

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
