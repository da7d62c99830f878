/*
 * Fills one music-list row, a MusicListParts, from the MusicInformationStatus_ it carries, through
 * extension methods that SetData runs in a fixed order. Most steps toggle one widget from one
 * field. The release step branches on Type_ (1, 2 or 20) into SetBasicMusic, SetDailyMusic or
 * SetSpecialMusic, which weigh release date, player level, the daily list or total score to set
 * each difficulty button through GetIconType and SetDegreeButton. Each returns the highest
 * playable difficulty via ConvertMvDifficultyFromIconType, and SetData hands that to
 * SetupMusicVideoButton. Every step reads MusicInformationStatus_ without a null check, so it must
 * be assigned before SetData runs.
 */
using System;
using Valdezo.Data;
using Valdezo.SoundPlay;
using Valdezo.Utility;
using Valdezo.Utility.MusicVideo;

namespace Valdezo.Scene.ResultInGameScene
{
    public static class MusicListPartsBuilder
    {
        /// <summary>
        /// Caption written to lastPlayTextLabel_ whenever a real last-play date is shown; otherwise
        /// that label is set to empty.
        /// </summary>
        private static string lastPlayText_ = "Last Play";
        /// <summary>
        /// Placeholder date matched by substring: a LastPlayDate_ containing it anywhere counts as
        /// never played and blanks both last-play labels.
        /// </summary>
        public static readonly string DefaultLastPlayTime = "0000/00/00";

        /// <summary>
        /// SetReleaseSprite_DifficulityButton must run before SetupMusicVideoButton, which is given
        /// its result. SetNextMusic_LastPlayDate runs first, so the basic released-and-unlocked
        /// branch can hide the next-music icon it showed.
        /// </summary>
        public static void SetData(this MusicListParts parts)
        {
            parts.SetNextMusic_LastPlayDate();
            parts.SetExistDanceIcon();
            parts.SetMusicAttribute();
            parts.SetMusicName_SingerName();
            Difficulty mvDifficulty = parts.SetReleaseSprite_DifficulityButton();
            parts.SetBestScore();
            parts.SetSamplePlayButton();
            parts.SetupMusicVideoButton(mvDifficulty);
        }

        /// <summary>
        /// Only the next-music icon is set here, shown when isNextMusic_ is true; the last-play
        /// labels are filled later by the per-type release methods.
        /// </summary>
        public static void SetNextMusic_LastPlayDate(this MusicListParts parts)
        {
            if (parts.MusicInformationStatus_.isNextMusic_ == true)
            {
                parts.nextMusicIcon_.gameObject.SetActive(true);
            }
            else
            {
                parts.nextMusicIcon_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only a DanceMotion_ of exactly 1 shows the dance icon; 0 or any other value hides it.
        /// </summary>
        public static void SetExistDanceIcon(this MusicListParts parts)
        {
            // ダンスの有無
            if (parts.MusicInformationStatus_.DanceMotion_ == 1)
            {
                parts.isExistDanceIcon_.gameObject.SetActive(true);
            }
            else
            {
                parts.isExistDanceIcon_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Category_ is converted and mapped to one of five sprite names; a converted value outside
        /// these five matches no case and leaves attributeIcon_ with the sprite it already had.
        /// </summary>
        public static void SetMusicAttribute(this MusicListParts parts)
        {
            //属性
            ValdezoAttribute valdezoAttribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(parts.MusicInformationStatus_.Category_);
            switch (valdezoAttribute)
            {
                case ValdezoAttribute.Pink:
                    {
                        parts.attributeIcon_.spriteName = "AttributeIcon_Pink";
                        break;
                    }
                case ValdezoAttribute.Blue:
                    {
                        parts.attributeIcon_.spriteName = "AttributeIcon_Blue";
                        break;
                    }
                case ValdezoAttribute.Green:
                    {
                        parts.attributeIcon_.spriteName = "AttributeIcon_Green";
                        break;
                    }
                case ValdezoAttribute.Yellow:
                    {
                        parts.attributeIcon_.spriteName = "AttributeIcon_Yellow";
                        break;
                    }
                case ValdezoAttribute.Orange:
                    {
                        parts.attributeIcon_.spriteName = "AttributeIcon_Orange";
                        break;
                    }
            }
        }

        public static void SetMusicName_SingerName(this MusicListParts parts)
        {
            parts.musicNameLabel_.text = parts.MusicInformationStatus_.MusicName_;
            parts.singerNameLabel_.text = parts.MusicInformationStatus_.SingerName_;
        }

        /// <summary>
        /// Type_ 1 is basic, 2 daily, 20 special. Any other type logs an error and returns INVALID
        /// without touching buttons, labels or the release sprite, so they keep their earlier
        /// state.
        /// </summary>
        public static Difficulty SetReleaseSprite_DifficulityButton(this MusicListParts parts)
        {
            if (parts.MusicInformationStatus_.Type_ == 1)
            {
                return parts.SetBasicMusic();
            }
            else if (parts.MusicInformationStatus_.Type_ == 2)
            {
                return parts.SetDailyMusic();
            }
            else if (parts.MusicInformationStatus_.Type_ == 20)
            {
                return parts.SetSpecialMusic();
            }
            Valdezo.Debug.Log.Error("It's different from music type of master. TypeID:" + parts.MusicInformationStatus_.Type_);
            return Difficulty.INVALID;
        }

        /// <summary>
        /// Scans every MasterMusicRelease row whose Music_id matches; each match reapplies the
        /// whole layout, so with several matching rows the last one decides, and with none nothing
        /// is set and INVALID is returned. Of the four cases from release date versus game time and
        /// required level versus player level, only released-and-unlocked enables buttons and
        /// yields a video difficulty.
        /// </summary>
        private static Difficulty SetBasicMusic(this MusicListParts parts)
        {
            Difficulty mvDifficulty = Difficulty.INVALID;
            foreach (MasterMusicRelease musicRelease in DataManager.MasterData.MasterMusicRelease)
            {
                if (musicRelease.Music_id == parts.MusicInformationStatus_.MusicId_)
                {
                    // Example: a ReleaseDate_ after the game time and a Player_level of 10 against
                    // a level-7 player take this branch, locking Easy to Hard and showing both the
                    // level and the release month.
                    if (parts.MusicInformationStatus_.ReleaseDate_ > Singleton<DataManager>.Instance.GetGameTime() &&
                        musicRelease.Player_level > DataManager.PlayerData.PlayerInfo.Level)
                    {
                        //リリースしてないし解放してない。
                        Debug.Log.DebugHR("リリースまだで解放もまだ");
                        parts.releaseScheduleLabel_.text = "Lv:" + musicRelease.Player_level + "で解放!" + "\n"
                                                            + parts.MusicInformationStatus_.ReleaseDate_.Month.ToString() + "月追加予定!";
                        parts.releaseScheduleSprite_.gameObject.SetActive(true);
                        parts.SetDegreeButton(Difficulty.Easy, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Normal, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Hard, IconState.Lock);
                        // Expert is hidden in every basic branch, including the unlocked one
                        // below, so basic songs never offer it.
                        parts.SetDegreeButton(Difficulty.Expert, IconState.Hidden);
                        parts.lastPlayTextLabel_.text = string.Empty;
                        parts.lastPlayDateLabel_.text = string.Empty;
                    }
                    else if (parts.MusicInformationStatus_.ReleaseDate_ <= Singleton<DataManager>.Instance.GetGameTime() &&
                        musicRelease.Player_level > DataManager.PlayerData.PlayerInfo.Level)
                    {
                        //リリースしてるけど解放してない。
                        Debug.Log.DebugHR("リリースしているけど解放前");
                        parts.releaseScheduleLabel_.text = "Lv:" + musicRelease.Player_level + "で解放!";
                        parts.releaseScheduleSprite_.gameObject.SetActive(true);
                        parts.SetDegreeButton(Difficulty.Easy, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Normal, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Hard, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Expert, IconState.Hidden);
                        parts.lastPlayTextLabel_.text = string.Empty;
                        parts.lastPlayDateLabel_.text = string.Empty;
                    }
                    else if (parts.MusicInformationStatus_.ReleaseDate_ > Singleton<DataManager>.Instance.GetGameTime() &&
                        musicRelease.Player_level <= DataManager.PlayerData.PlayerInfo.Level)
                    {
                        //リリースしてないけど解放してる。
                        Debug.Log.DebugHR("リリースしてないけど解放してる");
                        // Level reached but not yet released: the label gives only the release
                        // month, and the buttons still lock.
                        parts.releaseScheduleLabel_.text = parts.MusicInformationStatus_.ReleaseDate_.Month.ToString() + "月追加予定!";
                        parts.releaseScheduleSprite_.gameObject.SetActive(true);
                        parts.SetDegreeButton(Difficulty.Easy, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Normal, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Hard, IconState.Lock);
                        parts.SetDegreeButton(Difficulty.Expert, IconState.Hidden);
                        parts.lastPlayTextLabel_.text = string.Empty;
                        parts.lastPlayDateLabel_.text = string.Empty;
                    }
                    else
                    {
                        //解放もリリースもしている
                        Debug.Log.DebugHR("リリースも解放もしている");
                        parts.releaseScheduleLabel_.text = string.Empty;
                        parts.releaseScheduleSprite_.gameObject.SetActive(false);
                        // Overrides the next-music icon set earlier in SetData, so a released and
                        // unlocked basic song never shows it.
                        parts.nextMusicIcon_.gameObject.SetActive(false);
                        // With isPlay true and a non-daily type, each difficulty becomes Basic if
                        // its stage has a PlayCount above 0, New if present but unplayed, and Lock
                        // if the song has no stage of that difficulty.
                        IconState easyIcon = parts.GetIconType(Difficulty.Easy, true);
                        IconState normalIcon = parts.GetIconType(Difficulty.Normal, true);
                        IconState hardIcon = parts.GetIconType(Difficulty.Hard, true);
                        IconState expertIcon = IconState.Hidden;
                        parts.SetDegreeButton(Difficulty.Easy, easyIcon);
                        parts.SetDegreeButton(Difficulty.Normal, normalIcon);
                        parts.SetDegreeButton(Difficulty.Hard, hardIcon);
                        parts.SetDegreeButton(Difficulty.Expert, expertIcon);
                        // Shows the stored date only when it does not contain the placeholder;
                        // otherwise both labels are blanked.
                        if (!parts.MusicInformationStatus_.LastPlayDate_.Contains(DefaultLastPlayTime))
                        {
                            parts.lastPlayTextLabel_.text = lastPlayText_;
                            parts.lastPlayDateLabel_.text = parts.MusicInformationStatus_.LastPlayDate_;
                        }
                        else
                        {
                            parts.lastPlayTextLabel_.text = string.Empty;
                            parts.lastPlayDateLabel_.text = string.Empty;
                        }
                        // Expert goes in as Hidden, so the result on this path is at most Hard.
                        mvDifficulty = ConvertMvDifficultyFromIconType(easyIcon, normalIcon, hardIcon, expertIcon);
                    }
                }
            }
            return mvDifficulty;
        }

        /// <summary>
        /// Daily songs are judged only by membership in the first DailyMusicSetList entry: listed
        /// difficulties can be played, unlisted ones lock or hide. An absent or empty set list logs
        /// an error and returns INVALID before any widget changes.
        /// </summary>
        private static Difficulty SetDailyMusic(this MusicListParts parts)
        {
            Difficulty mvDifficulty = Difficulty.INVALID;
            if (DataManager.ResponseStageDailylist.DailyMusicSetList == null ||
                DataManager.ResponseStageDailylist.DailyMusicSetList.Count == 0)
            {
                Debug.Log.Error("DailyMusicSetList was not found.");
                return mvDifficulty;
            }

            // Serverからdatalistを取ってきていた場合に対応
            var dailyMusiclist = DataManager.ResponseStageDailylist.DailyMusicSetList[0];

            // May hold several entries for the song, one per listed difficulty.
            var info = dailyMusiclist.DailyMusicList.FindAll(x => x.MusicId == parts.MusicInformationStatus_.MusicId_);

            //リリースと解放はDailyMusicSetListに入っているかでしか確認していない。
            if (info.Count > 0)
            {
                parts.releaseScheduleSprite_.gameObject.SetActive(false);
            }
            else
            {
                // With no entry for the song, the schedule sprite shows a fixed message, and every
                // difficulty below goes through GetIconType with isPlay false.
                parts.releaseScheduleLabel_.text = "本日はPLAYできません。";
                parts.releaseScheduleSprite_.gameObject.SetActive(true);
            }

            // For Type_ 2, GetIconType gives Hidden when StageInfos lack the difficulty, Lock when
            // it is present but not in the daily list, and Basic or New by play count otherwise.
            // Example: list holds Normal only, StageInfos hold Easy and Normal with Normal played
            // once, so Easy is Lock, Normal Basic, Hard and Expert Hidden, and the result is
            // Normal.
            var easyIcon = parts.GetIconType(Difficulty.Easy, info.Find(x => x.Difficulty.ConvertDifficultyFromInt() == Difficulty.Easy) == null ? false : true);
            var normalIcon = parts.GetIconType(Difficulty.Normal, info.Find(x => x.Difficulty.ConvertDifficultyFromInt() == Difficulty.Normal) == null ? false : true);
            var hardIcon = parts.GetIconType(Difficulty.Hard, info.Find(x => x.Difficulty.ConvertDifficultyFromInt() == Difficulty.Hard) == null ? false : true);
            var expertIcon = parts.GetIconType(Difficulty.Expert, info.Find(x => x.Difficulty.ConvertDifficultyFromInt() == Difficulty.Expert) == null ? false : true);
            parts.SetDegreeButton(Difficulty.Easy, easyIcon);
            parts.SetDegreeButton(Difficulty.Normal, normalIcon);
            parts.SetDegreeButton(Difficulty.Hard, hardIcon);
            parts.SetDegreeButton(Difficulty.Expert, expertIcon);
            mvDifficulty = ConvertMvDifficultyFromIconType(easyIcon, normalIcon, hardIcon, expertIcon);
            // Here a null or empty date also blanks both labels.
            if (!string.IsNullOrEmpty(parts.MusicInformationStatus_.LastPlayDate_) && !parts.MusicInformationStatus_.LastPlayDate_.Contains(DefaultLastPlayTime))
            {
                parts.lastPlayTextLabel_.text = lastPlayText_;
                parts.lastPlayDateLabel_.text = parts.MusicInformationStatus_.LastPlayDate_;
            }
            else
            {
                parts.lastPlayTextLabel_.text = string.Empty;
                parts.lastPlayDateLabel_.text = string.Empty;
            }

            return mvDifficulty;
        }

        /// <summary>
        /// Special songs need both the release date and the player's TotalMusciScore reaching this
        /// song's value in MusicTotalScoreDictionary. A missing entry logs an error and leaves the
        /// threshold at 0, which any total score meets. Only the released-and-reached case enables
        /// buttons and yields a video difficulty.
        /// </summary>
        private static Difficulty SetSpecialMusic(this MusicListParts parts)
        {
            Difficulty mvDifficulty = Difficulty.INVALID;
            int releaseScore = 0;
            if (DataManager.PlayerData.MusicTotalScoreDictionary.ContainsKey(parts.MusicInformationStatus_.MusicId_) == true)
            {
                releaseScore = DataManager.PlayerData.MusicTotalScoreDictionary[parts.MusicInformationStatus_.MusicId_];
            }
            else
            {
                Debug.Log.Error("ReleaseScore was not found.");
            }
            // Blanked up front; only the released-and-reached branch may refill them.
            parts.lastPlayTextLabel_.text = string.Empty;
            parts.lastPlayDateLabel_.text = string.Empty;
            if (parts.MusicInformationStatus_.ReleaseDate_ <= Singleton<DataManager>.Instance.GetGameTime())
            {
                //リリース済み
                if (DataManager.PlayerData.TotalMusciScore < releaseScore)
                {
                    //通算もあってない
                    parts.releaseScheduleLabel_.text = "通算レコード" + "\n" + releaseScore + "で解放!";
                    parts.releaseScheduleSprite_.gameObject.SetActive(true);
                    parts.SetDegreeButton(Difficulty.Easy, IconState.Lock);
                    parts.SetDegreeButton(Difficulty.Normal, IconState.Lock);
                    parts.SetDegreeButton(Difficulty.Hard, IconState.Lock);
                    parts.SetDegreeButton(Difficulty.Expert, IconState.Lock);
                }
                else
                {
                    //　黒本は通算解放済みの場合、解放。
                    parts.releaseScheduleSprite_.gameObject.SetActive(false);

                    // isPlay is left at its default true and Type_ is 20, so the non-daily rule
                    // applies: played gives Basic, present but unplayed New, absent Lock. Unlike
                    // basic songs, Expert can be playable here.
                    IconState easy = parts.GetIconType(Difficulty.Easy);
                    IconState normal = parts.GetIconType(Difficulty.Normal);
                    IconState hard = parts.GetIconType(Difficulty.Hard);
                    IconState expert = parts.GetIconType(Difficulty.Expert);
                    parts.SetDegreeButton(Difficulty.Easy, easy);
                    parts.SetDegreeButton(Difficulty.Normal, normal);
                    parts.SetDegreeButton(Difficulty.Hard, hard);
                    parts.SetDegreeButton(Difficulty.Expert, expert);
                    if (!string.IsNullOrEmpty(parts.MusicInformationStatus_.LastPlayDate_) && !parts.MusicInformationStatus_.LastPlayDate_.Contains(DefaultLastPlayTime))
                    {
                        parts.lastPlayTextLabel_.text = lastPlayText_;
                        parts.lastPlayDateLabel_.text = parts.MusicInformationStatus_.LastPlayDate_;
                    }
                    mvDifficulty = ConvertMvDifficultyFromIconType(easy, normal, hard, expert);
                }
            }
            else
            {
                //全て解放されていないので
                parts.SetDegreeButton(Difficulty.Easy, IconState.Lock);
                parts.SetDegreeButton(Difficulty.Normal, IconState.Lock);
                parts.SetDegreeButton(Difficulty.Hard, IconState.Lock);
                parts.SetDegreeButton(Difficulty.Expert, IconState.Lock);
                parts.releaseScheduleSprite_.gameObject.SetActive(true);
                // Before release all four buttons lock; the label names the score threshold only
                // while the total is still below it, otherwise just the release month.
                if (DataManager.PlayerData.TotalMusciScore < releaseScore)
                {
                    parts.releaseScheduleLabel_.text = releaseScore + "で解放!" + "\n" + parts.MusicInformationStatus_.ReleaseDate_.Month.ToString() + "月追加予定!";
                }
                else
                {
                    parts.releaseScheduleLabel_.text = parts.MusicInformationStatus_.ReleaseDate_.Month.ToString() + "月追加予定!";
                }
            }
            return mvDifficulty;
        }

        /// <summary>
        /// Reads the row's StageInfos. For Type_ 2 the match is on DailyMusicInfo.Difficulty, a
        /// missing difficulty is Hidden, and isPlay false forces Lock even for played stages; for
        /// other types the match is on StageInfo.Difficulty, a missing one is Lock and isPlay is
        /// ignored. A matched, allowed stage is Basic when PlayCount is above 0, else New. The enum
        /// is cast to int, so stored difficulty numbers must equal the Difficulty values.
        /// </summary>
        private static IconState GetIconType(this MusicListParts parts, Difficulty difficultyType, bool isPlay = true)
        {
            IconState iconType;
            if (parts.MusicInformationStatus_.Type_ == 2)
            {
                if (parts.MusicInformationStatus_.StageInfos.Exists(diff => diff.DailyMusicInfo.Difficulty == (int)difficultyType) == true)
                {
                    MusicInformationStatus musicInfo = parts.MusicInformationStatus_;
                    if (isPlay)
                    {
                        // Find takes the first matching stage, so with duplicates for one
                        // difficulty only the first one's PlayCount counts.
                        if (0 < musicInfo.StageInfos.Find(diff => diff.DailyMusicInfo.Difficulty == (int)difficultyType).StageInfo.PlayCount)
                        {
                            iconType = IconState.Basic;
                        }
                        else
                        {
                            iconType = IconState.New;
                        }
                    }
                    else
                    {
                        iconType = IconState.Lock;
                    }
                }
                else
                {
                    iconType = IconState.Hidden;
                }
            }
            else
            {
                if (parts.MusicInformationStatus_.StageInfos.Exists(diff => diff.StageInfo.Difficulty == (int)difficultyType) == true)
                {
                    MusicInformationStatus musicInfo = parts.MusicInformationStatus_;
                    if (0 < musicInfo.StageInfos.Find(diff => diff.StageInfo.Difficulty == (int)difficultyType).StageInfo.PlayCount)
                    {
                        iconType = IconState.Basic;
                    }
                    else
                    {
                        iconType = IconState.New;
                    }
                }
                else
                {
                    iconType = IconState.Lock;
                }
            }
            return iconType;
        }

        /// <summary>
        /// Picks the button, new badge and lock badge for the difficulty, then applies the state:
        /// Basic and New enable and show the button, New also showing its badge; Lock shows it
        /// disabled with the lock badge; Hidden disables and hides it. A null row, or a difficulty
        /// or state outside these cases, logs an error and changes nothing.
        /// </summary>
        private static void SetDegreeButton(this MusicListParts parts, Difficulty Difficulty, IconState iconState)
        {
            if (parts == null)
            {
                Valdezo.Debug.Log.Error("MusicListParts was not found.");
                return;
            }
            UIButton Button;
            UISprite NewIcon;
            UISprite LockIcon;
            switch (Difficulty)
            {
                case Difficulty.Easy:
                    {
                        Button = parts.easyButton_;
                        NewIcon = parts.easyNewIcon_;
                        LockIcon = parts.easyLockIcon_;
                        break;
                    }
                case Difficulty.Normal:
                    {
                        Button = parts.normalButton_;
                        NewIcon = parts.normalNewIcon_;
                        LockIcon = parts.normalLockIcon_;
                        break;
                    }
                case Difficulty.Hard:
                    {
                        Button = parts.hardButton_;
                        NewIcon = parts.hardNewIcon_;
                        LockIcon = parts.hardLockIcon_;
                        break;
                    }
                case Difficulty.Expert:
                    {
                        Button = parts.expertButton_;
                        NewIcon = parts.expertNewIcon_;
                        LockIcon = parts.expertLockIcon_;
                        break;
                    }
                default:
                    {
                        Debug.Log.Error("Difficulty was not found.");
                        return;
                    }
            }

            switch (iconState)
            {
                case IconState.Basic:
                    {
                        Button.isEnabled = true;
                        Button.gameObject.SetActive(true);
                        NewIcon.gameObject.SetActive(false);
                        LockIcon.gameObject.SetActive(false);
                        break;
                    }
                case IconState.New:
                    {
                        Button.isEnabled = true;
                        Button.gameObject.SetActive(true);
                        NewIcon.gameObject.SetActive(true);
                        LockIcon.gameObject.SetActive(false);
                        break;
                    }
                case IconState.Lock:
                    {
                        Button.isEnabled = false;
                        Button.gameObject.SetActive(true);
                        NewIcon.gameObject.SetActive(false);
                        LockIcon.gameObject.SetActive(true);
                        break;
                    }
                case IconState.Hidden:
                    {
                        // Hidden leaves NewIcon and LockIcon untouched, so their active flags stay
                        // as an earlier state left them.
                        Button.isEnabled = false;
                        Button.gameObject.SetActive(false);
                        break;
                    }
                default:
                    {
                        Debug.Log.Error("IconState was not found.");
                        return;
                    }
            }
        }

        /// <summary>
        /// Shows the highest HighScore across all stages. The running maximum starts at 0, so zero
        /// or negative scores and an empty StageInfos show noScore_ instead. Example: scores 0,
        /// 812000 and 640000 give 812000.
        /// </summary>
        public static void SetBestScore(this MusicListParts parts)
        {
            //最高スコア
            int maximumScore = 0;
            foreach (var diffInfo in parts.MusicInformationStatus_.StageInfos)
            {
                if (maximumScore < diffInfo.StageInfo.HighScore)
                {
                    maximumScore = diffInfo.StageInfo.HighScore;
                }
            }

            if (maximumScore != 0)
            {
                //1回でもプレイしている場合
                parts.bestScoreLabel_.gameObject.SetActive(true);
                parts.bestScoreLabel_.text = maximumScore.ToString();
                parts.noScore_.SetActive(false);
            }
            else
            {
                //１回もプレイしていない場合
                parts.bestScoreLabel_.gameObject.SetActive(false);
                parts.noScore_.SetActive(true);
            }
        }

        public static void SetSamplePlayButton(this MusicListParts parts)
        {
            // サンプルプレイボタンの切り替え
            if (parts.MusicInformationStatus_.CanListen_ == true)
            {
                // サンプル音源の表示
                parts.samplePlayButton_.gameObject.SetActive(true);
            }
            else
            {
                parts.samplePlayButton_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Only a ReplayPermit_ of 1 gives the video button a real state. Hard's release state is
        /// taken first; if it is not Release, Expert's replaces it unless Expert's is None.
        /// Example: Hard not Release and Expert Release gives Release; Hard not Release and Expert
        /// None keeps Hard's state. Any other ReplayPermit_ sets None.
        /// </summary>
        public static void SetupMusicVideoButton(this MusicListParts parts, Difficulty difficulty)
        {
            MusicInformationStatus musicInfo = parts.MusicInformationStatus_;
            if (musicInfo.ReplayPermit_ == 1)
            {
                // HARD&EXPERTのレリース状態で高い方をAuto/Lockに適用
                MusicVideoUtility.ReleaseState highReleaseState = MusicVideoUtility.GetReleaseStateFromMusicInfo(parts.MusicInformationStatus_.MusicResourceId_, Difficulty.Hard);
                if (highReleaseState != MusicVideoUtility.ReleaseState.Release)
                {
                    MusicVideoUtility.ReleaseState expertReleaseState = MusicVideoUtility.GetReleaseStateFromMusicInfo(parts.MusicInformationStatus_.MusicResourceId_, Difficulty.Expert);
                    if (expertReleaseState != MusicVideoUtility.ReleaseState.None)
                    {
                        highReleaseState = expertReleaseState;
                    }
                }
                parts.musicVideoButton_.SetReleaseState(highReleaseState);
            }
            else
            {
                parts.musicVideoButton_.SetReleaseState(MusicVideoUtility.ReleaseState.None);
            }
        }

        /// <summary>
        /// Checks Easy up to Expert and overwrites on each Basic or New state, so the highest
        /// playable difficulty wins even across gaps. Example: Easy Basic, Normal New, Hard Lock,
        /// Expert Hidden gives Normal; all locked or hidden gives INVALID.
        /// </summary>
        private static Difficulty ConvertMvDifficultyFromIconType(IconState easyIcon, IconState normalIcon, IconState hardIcon, IconState expertIcon)
        {
            // 遊べる難易度で一番上のレベルにセットする.
            Difficulty mvDifficulty = Difficulty.INVALID;
            if (easyIcon == IconState.Basic || easyIcon == IconState.New)
            {
                mvDifficulty = Difficulty.Easy;
            }
            if (normalIcon == IconState.Basic || normalIcon == IconState.New)
            {
                mvDifficulty = Difficulty.Normal;
            }
            if (hardIcon == IconState.Basic || hardIcon == IconState.New)
            {
                mvDifficulty = Difficulty.Hard;
            }
            if (expertIcon == IconState.Basic || expertIcon == IconState.New)
            {
                mvDifficulty = Difficulty.Expert;
            }

            return mvDifficulty;
        }

        /// <summary>
        /// GetIconType never returns None, and SetDegreeButton has no case for it, logging an error
        /// instead.
        /// </summary>
        public enum IconState
        {
            None = 0,
            Basic = 1,
            New = 2,
            Lock = 3,
            Hidden = 4,
        }
    }
}
