using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Dialog.Theater;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Utility;
using Valdezo.Utility.MusicVideo;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The theater and music videos; a story's title dialog shows its number, title and stone reward from the master data; a music video's release.</summary>
    public class TheaterTests : ScreenTest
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
            var dialog = open(new MasterStoryReward { Story_id = 1, Type = (int)GiftItemType.LuckStone, Count = 5 });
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
    
        /// <summary>A story's ending plate (its tournament's layout) shows its close: each layout group is an object of its own.</summary>
        [Fact]
        public void AStorysEndingPlateShowsItsClose()
        {
            var plate = Screen.Dialog<EpisodePlate>();
            plate.SetUp(EpisodePlate.Mode.END, new EpisodePlateData { TournamentId = 1, IsNexStoryExist = false }, mode => { });
            Assert.True(Screen.Part<UIButton>(plate, "CloseButton").gameObject.activeInHierarchy);
        }

        /// <summary>A hard clear releases the song's video at once (the close's music video) and with the player's stages at the next login; one played only on easy stays locked.</summary>
        [Fact]
        public void AHardClearReleasesTheSongsVideo()
        {
            Screen.SignInWithMasterData();
            var close = new RequestStageClose { MusicId = 1, Difficulty = (int)Difficulty.Hard, StageResult = (int)StageResult.GameClear, PlayerCardIdList = DataManager.PlayerData.CardList.Select(c => c.CardInfo.PlayerCardId).ToArray() };
            Game.Call(done => ApiManager.Instance.StageClose(close, done));
            Assert.Equal(MusicVideoUtility.ReleaseState.Release, MusicVideoUtility.GetReleaseStateFromMusicInfo(1, Difficulty.Hard));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal(MusicVideoUtility.ReleaseState.Release, MusicVideoUtility.GetReleaseStateFromMusicInfo(1, Difficulty.Hard));
            Assert.Equal(MusicVideoUtility.ReleaseState.Unreleased, MusicVideoUtility.GetReleaseStateFromMusicInfo(2, Difficulty.Hard));
        }

        /// <summary>A music video's stage and dance load from its song's 3D information and bundles, with no exception, so its preview and dance play.</summary>
        [Fact]
        public void AMusicVideosStageAndDanceLoad()
        {
            var thrown = new List<string>();
            Application.LogCallback caught = (text, stack, type) => { if (type == LogType.Exception) thrown.Add(text); };
            Screen.SignInWithMasterData();
            Game.Call(done => AvatarModelInfomations.Instance.LoadAvatarIdModelInfomationList(done));
            DataManager.InGamePrepareData.Set(1, (int)Difficulty.Hard, PlayType.Normal, new DeckInfo(null), null, DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId,
                null, null, false, GameType.NormalPlay, 0, InGameType.Play, 1, 0, 0, 0);
            // the song's resource, as the music video's controller sets it (a static that another live leaves behind)
            StageManager.music_resource_id_ = 1;
            var stage = Screen.Dialog<StageManager>();
            stage.Initialize(new GameObject("Fill").AddComponent<Animator>());
            bool loaded = false;
            IEnumerator load()
            {
                yield return stage.LoadInGameResources(2, LoadResourceTypeConst.GetMVModeResourceTypeList());
                loaded = true;
            }
            Application.logMessageReceived += caught;
            try {
                stage.StartCoroutine(load());
                Game.RunUntil(() => loaded);
            } finally {
                Application.logMessageReceived -= caught;
            }
            Assert.Empty(thrown);
            Assert.True(stage.isLoadSuccess_);
            stage.PlayStagePreviewMotion();
            stage.PlayDanceAnimation();
        }

        /// <summary>The music video of a play's first-clear answer: released only by a first clear on hard or expert, shown once replay and open are both set.</summary>
        [Theory]
        [InlineData(1, Difficulty.Hard, 1, 1, MusicVideoUtility.ReleaseState.Release)]
        [InlineData(1, Difficulty.Expert, 1, 0, MusicVideoUtility.ReleaseState.Unreleased)]
        [InlineData(0, Difficulty.Hard, 1, 1, MusicVideoUtility.ReleaseState.None)]
        [InlineData(1, Difficulty.Normal, 1, 1, MusicVideoUtility.ReleaseState.None)]
        public void AMusicVideoIsReleasedByAFirstClearOnHardOrExpert(int firstClear, Difficulty difficulty, int replay, int open, MusicVideoUtility.ReleaseState state)
        {
            var held = DataManager.PlayerData.MusicVideoInfo.ReleaseInfoList;
            held.RemoveAll(m => m.MusicRecouceId == 901);
            var answer = new MusicVideoInfo { MusicRecouceId = 901, FirstClearFlag = firstClear, ReplayPermit = replay, OpenFlag = open };
            MusicVideoUtility.UpdateMusicVideoReleaseInfoList(held, answer, difficulty);
            Assert.Equal(state, MusicVideoUtility.GetReleaseStateFromMusicInfo(901, difficulty));
        }
    }
}
