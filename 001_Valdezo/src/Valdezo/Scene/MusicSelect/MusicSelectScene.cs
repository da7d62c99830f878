using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Utility;

namespace Valdezo.Scene.MusicSelect
{
    /// <summary>
    /// Scene manager of the song selection screen, on the "MusicSelectRotateScene_UIRoot" object.
    /// The chosen song, difficulty and play type live in statics so other screens can preset them.
    /// </summary>
    public class MusicSelectScene : ValdezoSceneManagerBase
    {
        public enum PLAY_MODE
        {
            NONE,
            NORMAL,
            DAILY,
            SPECIAL,
            SOULEVENT,
        }

        public const string MUSIC_IMAGE_CACHE = "MusicSelectMusicImage";

        /// <summary>
        /// Attribute icons by music category - 1.
        /// </summary>
        public static readonly string[] ELEMENT_SPRITE_NAME =
        {
            ValdezoSpriteNameConst.AttributeIcon_Pink,
            ValdezoSpriteNameConst.AttributeIcon_Orange,
            ValdezoSpriteNameConst.AttributeIcon_Yellow,
            ValdezoSpriteNameConst.AttributeIcon_Green,
            ValdezoSpriteNameConst.AttributeIcon_Blue,
        };

        public static PLAY_MODE musicPlayMode = PLAY_MODE.NORMAL;
        public static bool isLabelScroll_;
        public static bool IsSpecialButtonActiveEvent;
        public static bool IsMusicSelectReady;

        private static int selectedMusicId_;
        private static int selectedDifficulty_;
        private static PlayType selectedPlayType_ = PlayType.Normal;
        private static bool isForceSelect_;
        private static bool isKickStart_ = true;

        [SerializeField]
        private MusicLeftPanel leftPanel_ = null;
        [SerializeField]
        private MusicRightPanel rightPanel_ = null;
        [SerializeField]
        private float commonUIZposition_ = 0f;

        private List<MusicSet> musicList_ = new List<MusicSet>();
        private int musicIndex_;
        private Coroutine lessonTimeCoroutine_;

        #region static
        /// <summary>
        /// Presets the song the screen opens on; the difficulty is zero-based.
        /// </summary>
        public static void SetSelectedMusic(int musicId, int difficulty, PlayType playType, bool isForceSelect = false)
        {
            selectedMusicId_ = musicId;
            selectedDifficulty_ = difficulty;
            selectedPlayType_ = playType;
            isForceSelect_ = isForceSelect;
            musicPlayMode = ToPlayMode(playType);
        }

        /// <summary>
        /// The next cold start keeps the preset difficulty.
        /// </summary>
        public static void DisableKickStart()
        {
            isKickStart_ = false;
        }

        public static void SetMusicSelectedForceSelect(bool isForceSelect)
        {
            isForceSelect_ = isForceSelect;
        }

        public static void SE_POPUP_CLOSE()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
        }

        private static PLAY_MODE ToPlayMode(PlayType playType)
        {
            switch (playType)
            {
                case PlayType.Daily: return PLAY_MODE.DAILY;
                case PlayType.Special: return PLAY_MODE.SPECIAL;
                case PlayType.SoulNormal:
                case PlayType.SoulDaily:
                case PlayType.SoulSpecial:
                case PlayType.SoulTask: return PLAY_MODE.SOULEVENT;
                default: return PLAY_MODE.NORMAL;
            }
        }
        #endregion

        /// <summary>
        /// NONE keeps the mode of the preset song.
        /// </summary>
        public void SetPlayModeButton(PLAY_MODE playMode)
        {
            if (playMode != PLAY_MODE.NONE)
            {
                musicPlayMode = playMode;
            }
        }

        /// <summary>
        /// Builds the song list of the preset song's kind and shows that song (the first one when
        /// it is not in the list).
        /// </summary>
        public void ColdStart()
        {
            // A plain start opens the song at its first difficulty and as no task; a preset from
            // another screen keeps the ones it chose.
            if (isKickStart_ && !isForceSelect_)
            {
                selectedDifficulty_ = 0;
                selectedPlayType_ = PlayType.Normal;
            }
            isKickStart_ = true;
            isForceSelect_ = false;

            // The list holds the songs of the preset song's kind. While the soul event runs (as the
            // game last found at a live's start) every play is the event's: the soul top's task
            // song a task, any other song a soul play of its kind (Normal 1 -> SoulNormal 11).
            if (DataManager.PlayerData.EventInfo.IsNowSoulEvent)
            {
                musicPlayMode = PLAY_MODE.SOULEVENT;
            }
            MasterMusic preset = DataManager.MasterData.MasterMusic.FirstOrDefault(m => m.Music_id == selectedMusicId_);
            int masterType = preset != null ? preset.Type : (int)PlayType.Normal;
            musicList_ = DataManager.MasterData.MasterMusic
                .Where(m => m.Type == masterType)
                .OrderBy(m => m.Music_id)
                .Select(m => MusicSet.CreateMusicSet(m.Music_id, musicPlayMode != PLAY_MODE.SOULEVENT ? (PlayType)m.Type
                    : selectedPlayType_ == PlayType.SoulTask && m.Music_id == selectedMusicId_ ? PlayType.SoulTask : (PlayType)(m.Type + (int)PlayType.Event)))
                .Where(m => m != null && m.isMusicEnable)
                .ToList();
            musicIndex_ = Mathf.Max(0, musicList_.FindIndex(m => m.music_id == selectedMusicId_));
            ShowMusic();

            StopLessonTime();
            lessonTimeCoroutine_ = StartCoroutine(LessonTimeCount());
            IsMusicSelectReady = true;
        }

        public void OnDiactivate()
        {
            StopLessonTime();
            musicList_.Clear();
        }

        public void StopLessonTime()
        {
            if (lessonTimeCoroutine_ != null)
            {
                StopCoroutine(lessonTimeCoroutine_);
                lessonTimeCoroutine_ = null;
            }
        }

        /// <summary>
        /// Keeps the common UI in front of the rotating panels.
        /// </summary>
        public void CommonUIZpositionSet()
        {
            Transform common = CommonUIManager.Instance_.transform;
            Vector3 position = common.localPosition;
            position.z = commonUIZposition_;
            common.localPosition = position;
        }

        public void OnNextMusicButton()
        {
            RotateMusic(1);
        }

        public void OnPrevMusicButton()
        {
            RotateMusic(-1);
        }

        /// <summary>
        /// Raises the difficulty to the next one the player has released, wrapping round.
        /// </summary>
        public void OnDifficultyButton()
        {
            MusicSet music = SelectedMusic;
            if (music == null)
            {
                return;
            }
            for (int i = 1; i <= MusicSet.DIFFICULTY_NUM; i++)
            {
                int difficulty = (selectedDifficulty_ + i) % MusicSet.DIFFICULTY_NUM;
                if (music.difficulty[difficulty].isEnable)
                {
                    selectedDifficulty_ = difficulty;
                    break;
                }
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            ShowMusic();
        }

        /// <summary>
        /// Hands the chosen song to the play preparation and opens the guest selection; a soul
        /// play first chooses its LP (normal or double), the task song the note souls it spends.
        /// Their pop-ups closed, the screen takes a start again.
        /// </summary>
        public void OnStartButton()
        {
            MusicSet music = SelectedMusic;
            if (!IsMusicSelectReady || music == null)
            {
                return;
            }
            IsMusicSelectReady = false;
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            DataManager.InGamePrepareData.MusicId_ = music.music_id;
            DataManager.InGamePrepareData.Difficulty_ = selectedDifficulty_ + 1;
            DataManager.InGamePrepareData.PlayType_ = (PlayType)music.type;
            StageManager.music_resource_id_ = music.music_resource_id;
            SetSelectedMusic(music.music_id, selectedDifficulty_, (PlayType)music.type);

            switch ((PlayType)music.type)
            {
                case PlayType.SoulNormal:
                case PlayType.SoulDaily:
                case PlayType.SoulSpecial:
                    DialogsManager.CreateDialog<EventSoulChooseLpPopUp>("Prefab/Dialog/Dialogs/GF_Event/EventSoulChooseLpPopUp")
                        .OpenDialog(() => IsMusicSelectReady = true, selectedDifficulty_ + 1);
                    break;
                case PlayType.SoulTask:
                    DialogsManager.CreateDialog<SelectSpendNoteSoulPopup>("Prefab/Dialog/Dialogs/GF_Event/SelectSpendNoteSoulPopup")
                        .OpenDialog(() => IsMusicSelectReady = true, music, selectedDifficulty_ + 1);
                    break;
                default:
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest, Color.black, false, null);
                    break;
            }
        }

        /// <summary>
        /// Asks the shown song's top ranking as the ranking screen's top tab asks it (the event's in a soul play) and opens
        /// that screen, which reads the answer as it opens.
        /// </summary>
        public void OnRankingButton()
        {
            MusicSet music = SelectedMusic;
            if (music == null)
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            RequestRankingGettop request = new RequestRankingGettop();
            request.MusicId = music.music_id;
            request.Count = Valdezo.Scene.ResultInGameScene.TotalRankingEachMusicDisplay.GET_RANKING_COUNT;
            request.EventId = musicPlayMode == PLAY_MODE.SOULEVENT ? DataManager.PlayerData.EventInfo.EventId : 0;
            ApiManager.Instance.RankingGettop(request, delegate
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TotalRankingEachMusic, Color.black, false, null);
            });
        }

        private MusicSet SelectedMusic
        {
            get { return musicIndex_ < musicList_.Count ? musicList_[musicIndex_] : null; }
        }

        private void RotateMusic(int step)
        {
            if (musicList_.Count == 0)
            {
                return;
            }
            musicIndex_ = (musicIndex_ + step + musicList_.Count) % musicList_.Count;
            selectedMusicId_ = musicList_[musicIndex_].music_id;
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            ShowMusic();
        }

        private void ShowMusic()
        {
            MusicSet music = SelectedMusic;
            if (music == null)
            {
                return;
            }
            selectedDifficulty_ = Mathf.Clamp(selectedDifficulty_, 0, MusicSet.DIFFICULTY_NUM - 1);
            if (!music.difficulty[selectedDifficulty_].isEnable)
            {
                selectedDifficulty_ = 0;
            }
            MusicSet.Difficulty difficulty = music.difficulty[selectedDifficulty_];
            MasterStage stage = DataManager.MasterData.MasterStage.FirstOrDefault(s => s.Music_id == music.music_id && s.Difficulty == selectedDifficulty_ + 1);

            if (leftPanel_ != null)
            {
                leftPanel_.SetMusicNumber(music);
                // The jacket, the tapes and the icons as the music list's rows work them out.
                TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).Load(Format.MusicJacket, string.Format("{0:000}", music.music_resource_id), (id, jacket) => leftPanel_.SetMusicJacket(jacket, music));
                MasterMusicRelease release = DataManager.MasterData.MasterMusicRelease.LastOrDefault(r => r.Music_id == music.music_id);
                leftPanel_.SetMusicUnlockLevelTape(release != null && release.Player_level > DataManager.PlayerData.PlayerInfo.Level, release != null ? release.Player_level : 0);
                int releaseScore;
                DataManager.PlayerData.MusicTotalScoreDictionary.TryGetValue(music.music_id, out releaseScore);
                leftPanel_.SetMusicUnlockTotalScoreTape(DataManager.PlayerData.TotalMusciScore < releaseScore, releaseScore);
                leftPanel_.SetMusicNew(music.difficulty.All(d => d.playCount == 0));
                leftPanel_.SetMusicDance(DataManager.MasterData.MasterMusic.Any(m => m.Music_id == music.music_id && m.Dance_motion == 1));
                leftPanel_.SetMusicScoreGroup(difficulty.targetRankScore, difficulty.targetRankCombo, difficulty.targetRankClear, difficulty.targetRankMirror, difficulty.targetFullFullCount);
                leftPanel_.SetMusicEventSleeve(musicPlayMode);
                leftPanel_.SetRankingAndDetailButtonActive(music);
            }
            if (rightPanel_ != null)
            {
                rightPanel_.SetMusicTitle(music, 2); // 2: the centre panel, which measures the title
                rightPanel_.SetMusicAttributeIcon(music);
                rightPanel_.SetMusicVocal(music);
                // Each difficulty's button: 0 hidden (no stage), 1 locked (not held), 2 off, 3 on (the chosen one).
                int[] buttons = Enumerable.Range(0, MusicSet.DIFFICULTY_NUM).Select(d => !DataManager.MasterData.MasterStage.Any(s => s.Music_id == music.music_id && s.Difficulty == d + 1) ? 0
                    : !music.difficulty[d].isEnable ? 1 : d == selectedDifficulty_ ? 3 : 2).ToArray();
                rightPanel_.SetMucsicDifficultyButtonAndDotLine(musicPlayMode, buttons);
                rightPanel_.SetDifficultyButtonNewIcon(musicPlayMode, music.difficulty.Select(d => d.isEnable && d.playCount == 0).ToArray());
                rightPanel_.SetMusicLimitedIcon(music, musicPlayMode, musicPlayMode != PLAY_MODE.NORMAL && buttons[3] != 0, music.isSeasonLimit_);
                if (stage != null)
                {
                    rightPanel_.SetMucsicDifficultyStar(stage.Difficulty_level);
                    rightPanel_.SetMusicNeedLp(stage.Need_lp, musicPlayMode);
                    rightPanel_.SetMusicExperience(stage.Reward_exp);
                }
                rightPanel_.SetMusicPlayButton(music);
            }
        }

        /// <summary>
        /// Counts down the lesson time of the daily list once a second while it runs.
        /// </summary>
        private IEnumerator LessonTimeCount()
        {
            List<LessonTimeInfo> lessonTimes = DataManager.ResponseStageDailylist.LessonTimeList;
            if (lessonTimes == null || lessonTimes.Count == 0 || rightPanel_ == null)
            {
                yield break;
            }
            System.DateTime endTime = TimeUtility.GetUnixTimeToDateTime(lessonTimes[0].EndTime);
            while (true)
            {
                System.TimeSpan rest = endTime - DataManager.Instance.GetGameTime();
                bool isNow = rest.Ticks > 0;
                rightPanel_.SetLessonTimeLimitObj(isNow, isNow, isNow ? string.Format("{0:D2}:{1:D2}", (int)rest.TotalMinutes, rest.Seconds) : string.Empty);
                if (!isNow)
                {
                    yield break;
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
