/*
 * Builds and maintains one record per music resource ID. Each record holds whether the music video
 * may be replayed and whether it is opened, kept in a Hard slot and an Expert slot, and these turn
 * into a ReleaseState. CreateMusicVideoReleaseInfoList builds the list from master music and stage
 * clears, and UpdateMusicVideoReleaseInfoListFromSoulTask adds event music to it.
 * UpdateMusicVideoReleaseInfoList and RegistMvReleaseListFromAddStageList change entries from
 * later results. GetReleaseStateFromMusicInfo reads the player's stored list through DataManager.
 * In most paths, Easy and Normal use the Hard slot.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Utility.MusicVideo
{
    public static class MusicVideoUtility
    {
        /// <summary>
        /// GetReleaseState gives None when replay is not permitted, Unreleased when replay is
        /// permitted but the open flag is unset, and Release when both are set.
        /// </summary>
        public enum ReleaseState
        {
            None,
            Unreleased,
            Release
        }

        /// <summary>
        /// Masters that share a resource ID merge into one entry. Each slot is written only while
        /// it is still 0, and only with 0 or 1, so the result is an OR over those masters. Example:
        /// music A (resource 50) has a Hard stage cleared twice and a reward set type allowing
        /// Hard. Daily music B (resource 50, reward set type 3) has no stage. A sets
        /// ReplayPermitHard and OpenFlagHard to 1. B then sets ReplayPermitExpert to 1 while
        /// OpenFlagExpert stays 0, so Hard is Release and Expert is Unreleased.
        /// </summary>
        public static List<MusicVideoReleaseInfo> CreateMusicVideoReleaseInfoList(List<MasterMusic> masterMusicList, List<StageInfo> stageList)
        {
            List<MusicVideoReleaseInfo> musicVideoReleaseInfoList = new List<MusicVideoReleaseInfo>();
            DateTime nowTime = DataManager.Instance.GetGameTime();
            // Only masters passing IsAddMvData are considered; ordering by Type fixes the order in
            // which entries are created.
            var sortedMasterMusicList = masterMusicList.Where(dataOne => IsAddMvData(dataOne, nowTime)).OrderBy(dataOne => dataOne.Type);

            foreach (MasterMusic masterOne in sortedMasterMusicList)
            {
                // These are reset for every master, so nothing carries over between masters except
                // through the shared entry.
                bool isOpenHard = false;
                bool isOpenExpert = false;
                int clearCountHard = 0;
                int clearCountExpert = 0;

                List<StageInfo> findStageList = stageList.FindAll(stage => stage.MusicId == masterOne.Music_id);
                if (findStageList != null && findStageList.Count > 0)
                {
                    foreach (StageInfo stageOne in findStageList)
                    {
                        // Stages on difficulties excluded by the master's reward set type add
                        // nothing. A cleared Easy or Normal stage only permits Hard replay and
                        // gives no clear count.
                        if (IsMatchedDifficultyRewardSetType(masterOne, (Difficulty)stageOne.Difficulty) == false)
                        {
                            continue;
                        }

                        switch ((Difficulty)stageOne.Difficulty)
                        {
                            case Difficulty.Easy:
                            case Difficulty.Normal:
                                isOpenHard = true;
                                break;

                            case Difficulty.Hard:
                                isOpenHard = true;
                                clearCountHard = stageOne.ClearCount;
                                break;

                            case Difficulty.Expert:
                                isOpenExpert = true;
                                clearCountExpert = stageOne.ClearCount;
                                break;
                        }
                    }
                }
                else
                {
                    // A master with no stage data gets an entry only if it is daily music. A
                    // master whose stages were all filtered out above still creates an entry,
                    // possibly with all flags 0.
                    if (IsDailyMusic(masterOne) == false)
                    {
                        continue;
                    }
                }

                MusicVideoReleaseInfo mvOne = musicVideoReleaseInfoList.Find(mv => mv.MusicRecouceId == masterOne.Music_recouce_id);
                if (mvOne == null)
                {
                    mvOne = new MusicVideoReleaseInfo();
                    mvOne.MusicRecouceId = masterOne.Music_recouce_id;
                    musicVideoReleaseInfoList.Add(mvOne);
                }

                // Daily music permits replay on each slot its reward set type allows, even without
                // a stage record, but with a clear count of 0, so it adds nothing to the open
                // flags.
                if (IsDailyMusic(masterOne))
                {
                    if (isOpenHard == false && IsMatchedDifficultyRewardSetType(masterOne, Difficulty.Hard) == true)
                    {
                        isOpenHard = true;
                        clearCountHard = 0;
                    }
                    if (isOpenExpert == false && IsMatchedDifficultyRewardSetType(masterOne, Difficulty.Expert) == true)
                    {
                        isOpenExpert = true;
                        clearCountExpert = 0;
                    }
                }

                if (mvOne.ReplayPermitHard == 0)
                {
                    mvOne.ReplayPermitHard = Convert.ToInt32(isOpenHard);
                }
                if (mvOne.ReplayPermitExpert == 0)
                {
                    mvOne.ReplayPermitExpert = Convert.ToInt32(isOpenExpert);
                }

                if (mvOne.OpenFlagHard == 0)
                {
                    // Clamp turns any positive clear count into 1, and zero or a negative count
                    // into 0; for example, 3 clears give 1.
                    mvOne.OpenFlagHard = Mathf.Clamp(clearCountHard, 0, 1);
                }
                if (mvOne.OpenFlagExpert == 0)
                {
                    mvOne.OpenFlagExpert = Mathf.Clamp(clearCountExpert, 0, 1);
                }
            }

            return musicVideoReleaseInfoList;
        }

        /// <summary>
        /// Items are skipped when no master matches the music ID, when the master fails
        /// IsAddMvData, or when its reward set type excludes the item's difficulty.
        /// </summary>
        public static void UpdateMusicVideoReleaseInfoListFromSoulTask(ref List<MusicVideoReleaseInfo> mvReleaseDataList, List<ValdezoEventMusicList> soulMusicList, List<ValdezoEventPlayerStageInfo> soulPlayStageList, List<MasterMusic> masterMusicList)
        {
            if (soulMusicList == null || soulMusicList.Count <= 0)
            {
                return;
            }

            DateTime nowTime = DataManager.Instance.GetGameTime();

            foreach (ValdezoEventMusicList soulMusicOne in soulMusicList)
            {
                if (soulMusicOne == null)
                {
                    continue;
                }

                MasterMusic findMaster = masterMusicList.Find(master => master.Music_id == soulMusicOne.MusicId);

                if (IsAddMvData(findMaster, nowTime) == false)
                {
                    continue;
                }
                if (IsMatchedDifficultyRewardSetType(findMaster, (Difficulty)soulMusicOne.Difficulty) == false)
                {
                    continue;
                }

                // Stage Open Checker
                int isOpen = 0;
                // Without an event stage record for the same music and difficulty, isOpen stays 0
                // and this item adds nothing to the open flag.
                if (soulPlayStageList != null)
                {
                    ValdezoEventPlayerStageInfo stageOne = soulPlayStageList.Find(stage => stage.MusicId == soulMusicOne.MusicId && stage.Difficulty == soulMusicOne.Difficulty);
                    if (stageOne != null)
                    {
                        isOpen = stageOne.ClearCount;
                    }
                }


                MusicVideoReleaseInfo findMvReleaseData =  mvReleaseDataList.Find(mv => mv.MusicRecouceId == findMaster.Music_recouce_id);
                if (findMvReleaseData == null)
                {
                    findMvReleaseData = new MusicVideoReleaseInfo();
                    findMvReleaseData.MusicRecouceId = findMaster.Music_recouce_id;
                    mvReleaseDataList.Add(findMvReleaseData);
                }

                // Slots are filled only while still 0, so a 1 already in the list is never
                // lowered. The replay value is the master's Replay_permit, which IsAddMvData has
                // required to be 1. Easy and Normal set only the Hard replay permission.
                switch ((Difficulty)soulMusicOne.Difficulty)
                {
                    case Difficulty.Easy:
                    case Difficulty.Normal:
                        if (findMvReleaseData.ReplayPermitHard == 0)
                        {
                            findMvReleaseData.ReplayPermitHard = findMaster.Replay_permit;
                        }
                        break;

                    case Difficulty.Hard:
                        if (findMvReleaseData.ReplayPermitHard == 0)
                        {
                            findMvReleaseData.ReplayPermitHard = findMaster.Replay_permit;
                        }
                        if (findMvReleaseData.OpenFlagHard == 0)
                        {
                            findMvReleaseData.OpenFlagHard = Mathf.Clamp(isOpen, 0, 1);
                        }
                        break;

                    case Difficulty.Expert:
                        if (findMvReleaseData.ReplayPermitExpert == 0)
                        {
                            findMvReleaseData.ReplayPermitExpert = findMaster.Replay_permit;
                        }
                        if (findMvReleaseData.OpenFlagExpert == 0)
                        {
                            findMvReleaseData.OpenFlagExpert = Mathf.Clamp(isOpen, 0, 1);
                        }
                        break;
                }
            }
        }

        //インゴーの設定で、MV対象と出来る楽曲情報が格納されているマスターデータであるかどうかを判定する
        private static bool IsAddMvData(MasterMusic master, DateTime nowTime)
        {
            // The date window is half-open, so a master whose Close_date equals the game time is
            // already excluded. Type 3, or a Replay_permit other than 1, also excludes it.
            return (master != null) &&
                (master.Type != 3) && (master.Replay_permit == 1) &&
                (master.Release_date <= nowTime && nowTime < master.Close_date);
        }

        private static bool IsDailyMusic(MasterMusic master)
        {
            // Masters of Type 2 or 12 take the daily path in CreateMusicVideoReleaseInfoList.
            return (master.Type == 2 || master.Type == 12);
        }

        //マスターデータのDifficulty_reward_setと、参照する引数を比較し判定を下す
        private static bool IsMatchedDifficultyRewardSetType(MasterMusic master, Difficulty difficulty)
        {
            // Any other value, including 0, rejects every difficulty, so such a master opens no
            // slot in either list builder.
            int typeNumber = master.Difficulty_reward_set_type;
            switch (typeNumber)
            {
                // Expert以外
                case 1: return (difficulty != Difficulty.Expert) ? true : false;

                // Expertのみ
                case 2: return (difficulty == Difficulty.Expert) ? true : false;

                // 全ての条件
                case 3: return true;

                // error or none
                default: return false;
            }
        }

        /// <summary>
        /// MVに登場上する女の子が２人以上いるか
        /// </summary>
        public static bool IsCenterGirlMultiple()
        {
            //Check.
            List<PlayerAvatarInfo> girlList = DataManager.PlayerData.AvatarList;
            // A missing or empty avatar list is logged and treated like a single avatar, which
            // sends TransitionDisplay to costume selection.
            if (girlList == null || girlList.Count <= 0)
            {
                MusicVideoUtility.FatalError("Util IsCenterGirlMultiple() DataManager.PlayerData.AvatarList is null or Empty!");
                return false;
            }

            if (girlList.Count <= 1)
            {
                return false;
            }
            return true;
        }

        private static void UpdateMusicVideoReleaseInfo(ref MusicVideoReleaseInfo musicVideoReleaseInfo, MusicVideoInfo musicVideoInfo, Difficulty difficulty)
        {
            // Unlike the fill-if-zero paths, this overwrites the slot with the given values, so a
            // 0 in musicVideoInfo can lower a flag. The resource ID is set before the switch, so
            // it is assigned even when the difficulty is rejected.
            musicVideoReleaseInfo.MusicRecouceId = musicVideoInfo.MusicRecouceId;
            switch (difficulty)
            {
                case Difficulty.Hard:
                    musicVideoReleaseInfo.ReplayPermitHard = musicVideoInfo.ReplayPermit;
                    musicVideoReleaseInfo.OpenFlagHard = musicVideoInfo.OpenFlag;
                    break;
                case Difficulty.Expert:
                    musicVideoReleaseInfo.ReplayPermitExpert = musicVideoInfo.ReplayPermit;
                    musicVideoReleaseInfo.OpenFlagExpert = musicVideoInfo.OpenFlag;
                    break;
                default:
                    Log.Error("MasterDataUtility GetMusicVideoReleaseInfo() difficultyType is out range!.  difficulty:" + difficulty);
                    break;
            }
        }

        /// <summary>   最初のクリア報酬を受け取る場合は、プレイヤー情報を更新する  </summary>
        public static void UpdateMusicVideoReleaseInfoList(List<MusicVideoReleaseInfo> musicVideoReleaseInfoList, MusicVideoInfo musicVideoInfo, Difficulty difficulty)
        {
            if (musicVideoReleaseInfoList == null)
            {
                Log.Error("MusicVideoUtility UpdateMusicVideoReleaseInfoList() musicVideoReleaseInfoList is null");
                return;
            }

            if (musicVideoInfo == null)
            {
                Log.Error("MusicVideoUtility UpdateMusicVideoReleaseInfoList() musicVideoInfo is null");
                return;
            }

            if (musicVideoInfo.FirstClearFlag == 0)
            {
                // 初回クリア報酬を受け取っていないとき、releaseInfoListを更新しない
                return;
            }

            // Only Hard and Expert are updated. Any value outside the four difficulties falls to
            // the default branch; when no entry exists yet, it still adds one holding only the
            // resource ID and zero flags.
            switch (difficulty)
            {
                // easy, norは更新しない
                case Difficulty.Easy:
                case Difficulty.Normal:
                    Log.Error("MusicVideoUtility UpdateMusicVideoReleaseInfoList() Difficulty can not be updated. (diff: " + difficulty + ")");
                    return;
                default:
                    MusicVideoReleaseInfo addMusicVideo = musicVideoReleaseInfoList.Find(c => c.MusicRecouceId == musicVideoInfo.MusicRecouceId);
                    if (addMusicVideo != null)
                    {
                        UpdateMusicVideoReleaseInfo(ref addMusicVideo, musicVideoInfo, difficulty);
                    }
                    else
                    {
                        addMusicVideo = new MusicVideoReleaseInfo();
                        UpdateMusicVideoReleaseInfo(ref addMusicVideo, musicVideoInfo, difficulty);
                        musicVideoReleaseInfoList.Add(addMusicVideo);
                    }
                    break;
            }
        }

        public static void RegistMvReleaseListFromAddStageList(List<MusicVideoReleaseInfo> musicVideoReleaseInfoList, List<StageInfo> addStageList)
        {
            if (musicVideoReleaseInfoList == null)
            {
                Log.Error("MusicVideoUtility RegistMvReleaseListFromStageList() musicVideoReleaseInfoList is null.");
                return;
            }

            if (addStageList == null)
            {
                Log.Error("MusicVideoUtility RegistMvReleaseListFromStageList() addStageList is null.");
                return;
            }

            // Only the replay permission is copied, overwriting the slot, and open flags are never
            // touched. Stages with ReplayPermit 0 are skipped before any entry is created, so they
            // cannot lower an existing permission.
            foreach (StageInfo addStage in addStageList)
            {
                if (addStage == null || addStage.ReplayPermit == 0)
                {
                    continue;
                }

                MusicVideoReleaseInfo musicVideo = musicVideoReleaseInfoList.Find(c => c.MusicRecouceId == addStage.MusicRecouceId);
                if (musicVideo == null)
                {
                    musicVideo = new MusicVideoReleaseInfo();
                    musicVideo.MusicRecouceId = addStage.MusicRecouceId;
                    musicVideoReleaseInfoList.Add(musicVideo);
                }

                switch ((Difficulty)addStage.Difficulty)
                {
                    case Difficulty.Easy:
                    case Difficulty.Normal:
                    case Difficulty.Hard:
                        musicVideo.ReplayPermitHard = addStage.ReplayPermit;
                        break;
                    case Difficulty.Expert:
                        musicVideo.ReplayPermitExpert = addStage.ReplayPermit;
                        break;
                }
            }
        }

        public static ReleaseState GetReleaseState(int replayPermitOne, int openFlagOne)
        {
            // Only an exact 1 counts. Examples: (1, 1) gives Release, (1, 0) gives Unreleased, (0,
            // 1) gives None, and (2, 1) also gives None.
            bool canReplay = replayPermitOne == 1;
            bool canRelease = openFlagOne == 1;

            if (canReplay == false)
            {
                return ReleaseState.None;
            }

            if (canRelease == false)
            {
                return ReleaseState.Unreleased;
            }

            return ReleaseState.Release;
        }

        public static ReleaseState GetReleaseStateFromMusicInfo(int musicResourceId, Difficulty difficulty)
        {
            List<MusicVideoReleaseInfo> releaseDataList = DataManager.PlayerData.MusicVideoInfo.ReleaseInfoList;
            MusicVideoReleaseInfo findRelease = releaseDataList.Find(c => c.MusicRecouceId == musicResourceId);

            // No entry for the resource gives None. An unknown difficulty is logged and leaves
            // both values at 0, which also gives None.
            if (findRelease == null)
            {
                return ReleaseState.None;
            }

            int replayPermit = 0;
            int openFlag = 0;

            switch (difficulty)
            {
                case Difficulty.Easy:
                case Difficulty.Normal:
                case Difficulty.Hard:
                    replayPermit = findRelease.ReplayPermitHard;
                    openFlag = findRelease.OpenFlagHard;
                    break;

                case Difficulty.Expert:
                    replayPermit = findRelease.ReplayPermitExpert;
                    openFlag = findRelease.OpenFlagExpert;
                    break;

                default:
                    Log.Error("MusicVideoUtility GetReleaseStateFromMusicInfo() Unknown difficulty. (diff: " + difficulty + ")");
                    break;
            }

            return GetReleaseState(replayPermit, openFlag);
        }

        public static void FatalError(string logText, bool isRegistLocalLog = false)
        {
            // The method contains no throw. A caller that must stop has to return by itself, as
            // TransitionDisplay does after its permit check.
            logText = "[[PrepareMVLog Error]]: " + logText;
            if (isRegistLocalLog == true)
            {
                Dbg.Error(logText);
            }
            else
            {
                Log.Error(logText);
            }
        }
    }
}
