/*
 * Collects what a song list entry shows for one master music row. The constructor copies the row's
 * fields and takes the name and singer from the first matching music profile. It then chooses the
 * player's stage list by music type: type 2 uses a copy of the daily stage list plus entries built
 * from the login response, type 20 uses the special stage list, and any other type uses the
 * regular list. From that list it keeps the latest play date and every stage of this song, then
 * sets CanListen_ from the master sample flag. The clear and playing properties are not set by the
 * constructor.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene
{
    public class MusicInformationStatus
    {

        public bool isNextMusic_ = false;
        public bool isPlayed_ = false;

        public List<PlayerStageInfo> StageInfos;
        public MusicInformationStatus(MasterMusic music)
        {
            MusicId_ = music.Music_id;
            MusicResourceId_ = music.Music_recouce_id;
            DanceMotion_ = music.Dance_motion;
            ReplayPermit_ = music.Replay_permit;
            Type_ = music.Type;
            Category_ = music.Category;
            OpenDate_ = music.Open_date;
            ReleaseDate_ = music.Release_date;
            CloseDate_ = music.Close_date;

            //保持しているMasterMusicProfileデータから歌名と歌い手名を取得
            foreach (var row in DataManager.MasterData.MasterMusicProfile)
            {
                // Only the first profile row with this music id is used; with none, MusicName_ and
                // SingerName_ stay null.
                if (row.Music_id == MusicId_)
                {
                    MusicName_ = row.Name;
                    SingerName_ = "歌:" + row.Vocal;
                    break;
                }
            }

            //最終プレイ日を取得
            LastPlayDate_ = MusicListPartsBuilder.DefaultLastPlayTime;
            DateTime lastPlayDate = DateTime.MinValue;

            StageInfos = new List<PlayerStageInfo>();
            List<PlayerStageInfo> list = new List<PlayerStageInfo>();

            if (Type_ == 2)
            {
                // A new list is made so that the daily entries added below do not change
                // DataManager's own list.
                list = new List<PlayerStageInfo>(DataManager.PlayerData.DailyStageList);//保持しているリストのコピー

                // Each login stage entry for this song is wrapped in a PlayerStageInfo, with a
                // DailyMusicInfo carrying its music id and difficulty.
                foreach (var info in DataManager.ResponseHomeLogin.StageList)
                {
                    if (info.MusicId == music.Music_id)
                    {
                        PlayerStageInfo player_stage_info = new PlayerStageInfo();
                        player_stage_info.StageInfo = info;
                        player_stage_info.MasterMusic = music;
                        DailyMusicInfo daily_music_info = new DailyMusicInfo(null);
                        daily_music_info.MusicId = info.MusicId;
                        daily_music_info.Difficulty = info.Difficulty;
                        player_stage_info.DailyMusicInfo = daily_music_info;

                        list.Add(player_stage_info);
                    }
                }
            }
            else if (Type_ == 20)
            {
                // Here the list is DataManager's own list, not a copy; the loops below only read
                // it.
                list = DataManager.PlayerData.SpecialStageList;
            }
            else
            {
                list = DataManager.PlayerData.StageList;
            }

            foreach (var row in list)
            {
                if (row.MasterMusic.Music_id == MusicId_ && !string.IsNullOrEmpty(row.StageInfo.PlayDate))
                {
                    // Dashes become slashes so the date can be compared with DefaultLastPlayTime
                    // and parsed by TimeUtility. Entries that contain the default value count as
                    // never played and are skipped.
                    string play_date = row.StageInfo.PlayDate.Replace("-", "/");
                    if (play_date.Contains(MusicListPartsBuilder.DefaultLastPlayTime)) continue;//初見かどうか

                    DateTime new_last_play_date = TimeUtility.GetDateTimeFromString(play_date); // 正しいフォーマットに変換

                    // Only a strictly later date replaces the current one, and LastPlayDate_ is
                    // stored as year/month/day text.
                    if (lastPlayDate < new_last_play_date)
                    {
                        lastPlayDate = new_last_play_date;
                        LastPlayDate_ = new_last_play_date.ToString("yyyy/MM/dd"); ;
                    }
                }
            }

            // Unlike the date loop, this keeps every stage of the song, including ones without a
            // play date.
            foreach (var data in list)
            {
                if (data.MasterMusic.Music_id == MusicId_)
                {
                    this.StageInfos.Add(data);
                }
            }


            //再生切り（視聴ボタンの有無）
            foreach (var data in DataManager.MasterData.MasterMusic)
            {

                // The first master music row with this id decides CanListen_: Sample_enable 1
                // allows listening and any other value does not. With no matching row, CanListen_
                // stays false.
                if (data.Music_id == music.Music_id)
                {
                    Log.Debug("info.Sample_enable" + data.Sample_enable);
                    //再生有（ボタン表示されてる状態）
                    if (data.Sample_enable == 1)
                    {
                        this.CanListen_ = true;
                        Log.DebugHR("聞ける" + data.Music_id);
                    }
                    else
                    {
                        this.CanListen_ = false;
                        Log.DebugHR("聞けない" + data.Music_id);
                    }
                    break;
                }

            }

        }

        /// <summary>
        /// 楽曲ID取得
        /// </summary>
        public int MusicId_ { get; set; }

        public int MusicResourceId_ { get; set; }

        /// <summary>
        /// 楽曲種別取得
        /// </summary>
        public int Type_ { get; set; }

        public int Category_ { get; set; }

        public int DanceMotion_ { get; set; }

        public int ReplayPermit_ { get; set; }

        /// <summary>
        /// デイリー楽曲の解禁日を保持
        /// </summary>
        public DateTime OpenDate_ { get; set; }

        /// <summary>
        ///デイリー楽曲のリリース日を保持
        /// </summary>
        public DateTime ReleaseDate_ { get; set; }

        /// <summary>
        ///デイリー楽曲の終了日を保持
        /// </summary>
        public DateTime CloseDate_ { get; set; }

        /// <summary>
        /// 最終プレイ日
        /// </summary>
        public string LastPlayDate_ { get; set; }

        /// <summary>
        /// 楽曲の曲名
        /// </summary>
        public string MusicName_ { get; set; }

        /// <summary>
        /// 楽曲の歌い手名
        /// </summary>
        public string SingerName_ { get; set; }

        /// <summary>
        /// 視聴可否
        /// </summary>
        public bool CanListen_ { get; set; }

        public bool EasyClear_ { get; set; }

        public bool NormalClear { get; set; }

        public bool DifficultClear_ { get; set; }

        public bool MostDifficultClaer_ { get; set; }

        public bool isPlaying_ { get; set; }

        public string playingMusicCueName { get; set; }
    }
}
