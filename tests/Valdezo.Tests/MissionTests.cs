using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Character;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Scene.Mission;
using Valdezo.Scene.Mission.Top;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Missions: a clear kept by the server and shown in the next login, its reward received into the player's list, and the mission screen's tab, open-time and order rules (MissionUtility).</summary>
    public class MissionTests
    {
        [Fact]
        public void AClearedMissionComesBackClearedAtTheNextLoginAndItsRewardIsReceivedAtOnce()
        {
            PlayerHelpers.SignIn();
            int id = MissionUtility.GetPlayerMissionList()[0].MissionInfo.MissionId;
            Game.Call(done => ApiManager.Instance.MissionClear(new RequestMissionClear { MissionId = id }, done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));

            Assert.Equal((int)MissionStatusType.Clear, MissionUtility.GetPlayerMissionList().Single(m => m.MissionInfo.MissionId == id).MissionInfo.Status);

            // the mission screen reads the player's list again after the reward, with no new login
            Game.Call(done => ApiManager.Instance.MissionRewardList(new RequestMissionRewardList { MissionIdList = new[] { id } }, done));
            Assert.Equal((int)MissionStatusType.RewardReceived, FindData.GetPlayerMissionInfo(id).MissionInfo.Status);
        }

        /// <summary>The first automatic formation's mission (31, as FormUnitTopDisplay sends its mission/clear) is a new player's: cleared, its reward is received, and it stays received when its mission/clear comes again.</summary>
        [Fact]
        public void TheAutomaticFormationsMissionIsClearedAndItsRewardReceived()
        {
            PlayerHelpers.SignIn();
            Game.Call(done => ApiManager.Instance.MissionClear(new RequestMissionClear { MissionId = 31 }, done));
            Game.Call(done => ApiManager.Instance.MissionRewardList(new RequestMissionRewardList { MissionIdList = new[] { 31 } }, done));
            Assert.Equal((int)MissionStatusType.RewardReceived, FindData.GetPlayerMissionInfo(31).MissionInfo.Status);

            // sent again at a start when the unit screen was not left after the automatic formation
            Game.Call(done => ApiManager.Instance.MissionClear(new RequestMissionClear { MissionId = 31 }, done));
            Game.Call(done => ApiManager.Instance.HomeLogin(done));
            Assert.Equal((int)MissionStatusType.RewardReceived, FindData.GetPlayerMissionInfo(31).MissionInfo.Status);
        }

        /// <summary>A mission's detail opens in the one pop-up the mission scene holds; that of a mission with no progress row (31) shows no counter, where the one opened before (the first song) showed its own.</summary>
        [Fact]
        public void AMissionsDetailOpensInThePopUpTheMissionSceneHolds()
        {
            Screen.SignInWithMasterData();
            ScreenHelpers.SettledGameManager();
            ValdezoPlayer.SceneBuilder.Build("MissionScene");
            var root = GameObject.Find("MissionScene_UI Root");
            var popup = (MissionDetailPopup)ValdezoPlayer.GameTypes.GetValue(root.GetComponentInChildren<MissionTopDisplay>(), "missionDetailPopup_");
            Assert.Same(popup, ValdezoPlayer.GameTypes.GetValue(root.GetComponent<MissionSceneManager>(), "missionDetailPopup_"));   // one pop-up, readied by the scene's manager
            var counter = (UILabel)ValdezoPlayer.GameTypes.GetValue(popup, "progressCounter_");
            Game.Call(done => ApiManager.Instance.MissionProgressList(done));

            popup.OpenDialog(FindData.GetPlayerMissionInfo(1), (ids, done, failed) => { });
            Game.RunUntil(() => popup.State_ == DialogState.Show, 5);
            Assert.True(counter.gameObject.activeInHierarchy);
            popup.CloseDialog();
            Game.RunUntil(() => popup.State_ == DialogState.Hide, 5);
            popup.OpenDialog(FindData.GetPlayerMissionInfo(31), (ids, done, failed) => { });
            Game.RunUntil(() => popup.State_ == DialogState.Show, 5);
            Assert.False(counter.gameObject.activeInHierarchy);
            UnityEngine.Object.Destroy(root);
        }

        /// <summary>The mission screen's girl first shows with her eyes open, once its renderer is up: the face layer drawn, not the blink.</summary>
        [Fact]
        public void TheMissionGirlFirstShowsWithHerEyesOpen()
        {
            try {
                var render = Screen.Dialog<MissionCharacterRender>();
                var face = (UITexture)ValdezoPlayer.GameTypes.GetValue(render, "faceImg");
                ((UITexture)ValdezoPlayer.GameTypes.GetValue(render, "mainImg")).mainTexture = face.mainTexture = new Texture2D(1, 1);
                face.alpha = 0.5f;
                Screen.Dialog<MissionGirlImage>();
                Game.RunUntil(() => face.alpha != 0.5f, 2);
                Assert.Equal(1f, face.alpha);
            } finally {
                Screen.Clear();
            }
        }

        [Theory]
        [InlineData(MissionStatusType.Display, MissionType.Daily, MissionTabMode.Normal)]
        [InlineData(MissionStatusType.Clear, MissionType.Normal, MissionTabMode.Normal)]
        [InlineData(MissionStatusType.Clear, MissionType.TotalRecord, MissionTabMode.TotalRecode)]
        [InlineData(MissionStatusType.RewardReceived, MissionType.TotalRecord, MissionTabMode.AllGotItem)]
        [InlineData(MissionStatusType.Hide, MissionType.Normal, null)]
        public void AMissionIsShownInTheTabOfItsStatusAndType(MissionStatusType status, MissionType type, MissionTabMode? tab)
        {
            Assert.Equal(tab, MissionUtility.GetTabModeFromMissionType(Mission(1, status, type)));
        }

        [Theory]
        [InlineData(MissionType.Normal, 0, 0, MissionStatusType.Display, true)]
        [InlineData(MissionType.Daily, -60, 60, MissionStatusType.Display, true)]
        [InlineData(MissionType.Daily, 60, 120, MissionStatusType.Display, false)]
        [InlineData(MissionType.Daily, -120, -60, MissionStatusType.Clear, false)]
        [InlineData(MissionType.Daily, -120, -60, MissionStatusType.Display, true)]
        [InlineData(MissionType.Weekly, 0, 60, MissionStatusType.Display, false)]
        public void ARepeatingMissionIsOpenFromItsOpenTimeUntilItsEndUnlessItIsStillShown(MissionType type, int openIn, int endIn, MissionStatusType status, bool open)
        {
            Game.Start();
            PlayerMissionInfo mission = Mission(1, status, type);
            DataManager.GameTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            mission.MissionInfo.OpenTime = openIn == 0 ? 0 : DataManager.GameTime + openIn;
            mission.MissionInfo.LimitedEndTime = DataManager.GameTime + endIn;

            Assert.Equal(open, MissionUtility.IsMissionOpenTime(mission));
        }

        [Fact]
        public void TheNormalTabListsClearedMissionsFirstThenLimitedDailyWeeklyAndPlainOnes()
        {
            Game.Start();
            var list = new List<PlayerMissionInfo> {
                Mission(1, MissionStatusType.Display, MissionType.Normal), Mission(2, MissionStatusType.Display, MissionType.Weekly),
                Mission(3, MissionStatusType.Clear, MissionType.Normal), Mission(4, MissionStatusType.Display, MissionType.LimitedTimeOnly),
            };
            foreach (var mission in list) {
                DataManager.UserPreference.MissionReuseBrowseHistory[mission.MissionInfo.MissionId] = mission.MissionInfo.OpenTime;
            }
            1.AddHistory(Browse.Mission);
            3.AddHistory(Browse.Mission);

            Assert.Equal(new[] { 3, 4, 2, 1 }, list.GetSortMissionList(MissionTabMode.Normal).Select(m => m.MissionInfo.MissionId));
        }

        private static PlayerMissionInfo Mission(int id, MissionStatusType status, MissionType type)
        {
            return new PlayerMissionInfo {
                MissionInfo = new MissionInfo { MissionId = id, Status = (int)status },
                MasterMission = new MasterMission { Mission_id = id, Mission_type = (int)type, Sort_value = 1, Open_date = DateTime.Now.AddDays(-1) },
            };
        }
    }
}
