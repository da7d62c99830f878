using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog.Theater;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 18: the theater; a story's title dialog shows its number, title and stone reward from the master data.</summary>
    public class TheaterTests
    {
        private static TheaterTitleDialog open(MasterStoryReward reward)
        {
            Screen.SignInWithMasterData();
            var dialog = Screen.Dialog<TheaterTitleDialog>();
            dialog.SetUp(DataManager.MasterData.MasterStory.Single(s => s.Story_id == 1), reward, null);
            return dialog;
        }

        [Fact]
        public void AStoryTitleDialogShowsTheStoryFromTheMasterData()
        {
            var dialog = open(new MasterStoryReward { Story_id = 1, Type = 11, Count = 5 });
            Assert.Equal("1", Screen.Part<UILabel>(dialog, "StageNumberLabel").text);
            Assert.Equal("「First day」", Screen.Part<UILabel>(dialog, "TitleLabel").text);
            Assert.True(Screen.Part<UILabel>(dialog, "GetRackStornLabel").gameObject.activeSelf);
        }

        [Theory]
        [InlineData(11, 0)]
        [InlineData(3, 5)]
        [InlineData(0, 0)]
        public void OnlyAStoneRewardOfSomeStonesIsShown(int type, int count)
        {
            var dialog = open(type == 0 ? null : new MasterStoryReward { Story_id = 1, Type = type, Count = count });
            Assert.False(Screen.Part<UILabel>(dialog, "GetRackStornLabel").gameObject.activeSelf);
            Assert.False(Screen.Part<UISprite>(dialog, "DiamondImage").gameObject.activeSelf);
        }
    }
}
