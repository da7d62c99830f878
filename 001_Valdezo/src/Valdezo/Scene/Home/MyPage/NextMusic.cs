/*
 * Picks the next song to announce on the home screen and shows it. The song is either one unlocked
 * by player level (Normal) or one unlocked by total score (Special), chosen from master data,
 * player data and a given time. SetNextMusic is the entry point. GetPlayType chooses the kind and
 * saves it in user preferences. SetBasicMusic or SetSpecialMusic then sets the labels, background
 * height and touch area, and returns a jacket resource id. ChangeJacketTexture shows that jacket,
 * and ShowAnimation passes the chosen animation value to the Animator. The saved type makes
 * successive calls alternate when both kinds have a candidate, a saved reset time forces Normal
 * once a day at 3:00, and Clear cancels a pending delayed animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using DG.Tweening;

namespace Valdezo.Scene.Home.MyPage {
    /// <summary>
    /// 次回更新曲表示コントローラー
    /// </summary>
    public class NextMusic : MonoBehaviour {

        /// <summary>背景画像 左右アセット減らすためのサイズ</summary>
        const int NextMusicBGReductionSize = 460;
        /// <summary>ジャケット画像取得用定数</summary>
        const string NextMusicJacket_ = "NextMusicJacket";

        /// <summary>
        /// These integer values go unchanged to the Animator parameter "isNext" in ShowAnimation,
        /// so they must match the animator's transitions; Default marks a Normal result for which
        /// no jacket id was found.
        /// </summary>
        enum ShowAnimationType {
            None = 0,
            Normal = 1,
            Special = 2,
            Default = 3,
        }

        /// <summary>次回更新曲背景</summary>
        [SerializeField]
        UISprite nextMusicBG_;

        /// <summary>次回更新曲ジャケット</summary>
        [SerializeField]
        Valdezo.Common.UITextureCacher jucketTexture_;

        /// <summary>解放条件レベル</summary>
        [SerializeField]
        UILabel nextReleaseLevelLabel_;

        /// <summary>解放条件ポイント</summary>
        [SerializeField]
        UILabel nextReleasePointLabel_;

        /// <summary>補助メッセージ</summary>
        [SerializeField]
        UILabel noticeMessageLabel_;

        /// <summary>アニメーション</summary>
        [SerializeField]
        Animator nextMusicAnimation_;
        
        /// <summary>次回更新曲背景の高さ格納用変数</summary>
        int nextMusicBGHight_;

        /// <summary>表示するアニメーションタイプ</summary>
        ShowAnimationType animType_;

        /// <summary>次回楽曲画像キャッシュ格納用変数</summary>
        Dictionary<int, Texture2D> textureCache_;

        /// <summary>ジャケットの初期位置格納用変数</summary>
        Vector3? jucketBasePosition_;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start() {
            // The three label groups stay hidden until SetNextMusic decides which of them apply to
            // the chosen song.
            noticeMessageLabel_.transform.parent.gameObject.SetActive(false);
            nextReleaseLevelLabel_.transform.parent.gameObject.SetActive(false);
            nextReleasePointLabel_.transform.parent.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Sets the next music.
        /// </summary>
        /// <returns>表示する楽曲の種類</returns>
        /// <param name="dateTime">表示する日付</param>
        public Valdezo.Utility.PlayType SetNextMusic(DateTime dateTime) {

            // Zero means the design height has not been captured yet. It must be read before
            // either Set method shrinks the background to NextMusicBGReductionSize, because later
            // calls restore the full height from this cached value.
            if (nextMusicBGHight_ == 0) {
                nextMusicBGHight_ = nextMusicBG_.height;
            }

            Valdezo.Utility.PlayType type = this.GetPlayType(dateTime);
            int jucketNum = 0;
            // A jacket id of 0 means no song was found, which selects the Default animation
            // instead of Normal.
            if (type == Valdezo.Utility.PlayType.Normal) {
                jucketNum = this.SetBasicMusic(dateTime);
                if (jucketNum != 0) {
                    animType_ = ShowAnimationType.Normal;
                } else {
                    animType_ = ShowAnimationType.Default;
                }
            } else if (type == Valdezo.Utility.PlayType.Special) {
                jucketNum = this.SetSpecialMusic(dateTime);
                animType_ = ShowAnimationType.Special;
            } else {
                // For any other type, jucketNum stays 0 and animType_ keeps whatever value the
                // previous call left.
                Valdezo.Debug.Log.Error("PlayType is different.");
            }

            // Runs even when jucketNum is 0, in which case the id is formatted as "000".
            this.ChangeJacketTexture(jucketNum);

            if (jucketNum != 0) {
                // With a jacket, the animation starts 0.7 seconds later through Invoke, and Clear
                // can cancel it before then; without one it starts at once.
                Invoke("ShowAnimation", 0.7f);
            } else {
                ShowAnimation();
            }
            return type;
        }

        /// <summary>
        /// Clear this instance.
        /// </summary>
        public void Clear() {
            // Cancels only the delayed call that SetNextMusic schedules; an animation that has
            // already started is not affected.
            CancelInvoke("ShowAnimation");
        }

        /// <summary>
        /// Gets the next play type.
        /// </summary>
        /// <returns>The next play type.</returns>
        /// <param name="dateTime">表示する日付</param>
        Valdezo.Utility.PlayType GetPlayType(DateTime dateTime) {
            Valdezo.Utility.PlayType type;
            // Looks up both kinds of candidate: a level unlock valid at dateTime, and a score
            // unlock found through GetNextReleaseRecord, which reads the DataManager game time
            // instead of dateTime.
            MasterMusicRelease release = this.GetMasterMusicRelease(dateTime);
            MasterMusic masterMusic = this.GetNextMasterMusic(this.GetNextReleaseRecord());

            // どちらも取得できた場合
            if (release != null && masterMusic != null) {
                // When both kinds of candidate exist, the result is the opposite of the type saved
                // by the previous call, so repeated visits alternate.
                type = this.GetDifferentType();
            } else if (release != null) {
                type = Valdezo.Utility.PlayType.Normal;
            } else if (masterMusic != null) {
                type = Valdezo.Utility.PlayType.Special;
            } else {
                // 見つからない場合はリリース予定を出す
                MasterMusic releaseNextMasterMusic = this.GetMasterMusicFromDate(dateTime, Valdezo.Utility.PlayType.Normal);
                // With no unlock candidate of either kind, the choice falls back to songs whose
                // release date is still ahead, and ends with Normal when those are missing too.
                MasterMusic recordNextMasterMusic = this.GetMasterMusicFromDate(dateTime, Valdezo.Utility.PlayType.Special);
                if (releaseNextMasterMusic != null && recordNextMasterMusic != null) {
                    type = this.GetDifferentType();
                } else if (releaseNextMasterMusic != null) {
                    type = Valdezo.Utility.PlayType.Normal;
                } else if (recordNextMasterMusic != null) {
                    type = Valdezo.Utility.PlayType.Special;
                } else {
                    type = Valdezo.Utility.PlayType.Normal;
                }
            }

            // 表示変更時間に合わせて次回予告を切り替える
            if (Valdezo.Data.DataManager.UserPreference.NextPlayTypeResetTime <= dateTime) {
                // The next reset is 3:00 on the same day if dateTime is before 3:00, otherwise
                // 3:00 on the following day. For example, 2:30 gives 3:00 the same day, and 10:00
                // gives 3:00 the next day.
                DateTime resetTime = Valdezo.Utility.TimeUtility.GetDateTimeFromFormat(dateTime.Year, dateTime.Month, dateTime.Day, 3, 0, 0);
                if (3 <= dateTime.Hour) {
                    resetTime = resetTime.AddDays(1);
                }
                Valdezo.Data.DataManager.UserPreference.NextPlayTypeResetTime = resetTime;
                // The first call at or after the stored reset time forces Normal, whatever was
                // chosen above.
                type = Valdezo.Utility.PlayType.Normal;
            }
            // The result is saved on every call because GetDifferentType reads it on the next call
            // to alternate.
            Valdezo.Data.DataManager.UserPreference.NextPlayType = (int)type;
            Valdezo.Utility.UserPreferenceUtility.Save(Valdezo.Data.DataManager.UserPreference);
            return type;   
        }

        /// <summary>
        /// Gets the different type.
        /// </summary>
        /// <returns>The type other than the previously shown one.</returns>
        Valdezo.Utility.PlayType GetDifferentType() {
            Valdezo.Utility.PlayType type = Valdezo.Utility.PlayType.Normal;
            // Reads the type saved by the previous GetPlayType call. Any value other than Normal
            // or Special logs an error and gives Normal.
            Valdezo.Utility.PlayType prevType = (Valdezo.Utility.PlayType)Valdezo.Data.DataManager.UserPreference.NextPlayType;
            if (prevType == Valdezo.Utility.PlayType.Normal) {
                type = Valdezo.Utility.PlayType.Special;
            } else if (prevType == Valdezo.Utility.PlayType.Special) {
                type = Valdezo.Utility.PlayType.Normal;
            } else {
                Valdezo.Debug.Log.Error("BasicMusic and SpecialMusic was different.");
            }
            return type;
        }

        /// <summary>
        /// Sets the basic music.
        /// </summary>
        /// <returns>The basic music.</returns>
        /// <param name="dateTime">表示する日付</param>
        int SetBasicMusic(DateTime dateTime) {
            int jucketNum = 0;
            MasterMusic masterMusic;
            // The BoxCollider on this GameObject is resized together with the background, so the
            // tappable area matches the visible height.
            BoxCollider touchArea = gameObject.GetComponent<BoxCollider>();

            // もうすぐ実装予定
            MasterMusicRelease release = this.GetMasterMusicRelease(dateTime);
            if (release != null) {
                // The level label shows the release's Player_level through the localized format
                // string "NextMusic_level".
                nextReleaseLevelLabel_.text = string.Format(Localization.Get("NextMusic_level"), release.Player_level);
                nextReleaseLevelLabel_.transform.parent.gameObject.SetActive(true);
                nextReleasePointLabel_.transform.parent.gameObject.SetActive(false);
                // Restores the full cached height, since an earlier call may have shrunk the
                // background.
                nextMusicBG_.height = nextMusicBGHight_;
                touchArea.size = new Vector3(touchArea.size.x, nextMusicBGHight_, touchArea.size.z);
                masterMusic = this.GetMasterMusicFromId(release.Music_id);
                if (masterMusic == null) {
                    Valdezo.Debug.Log.Error("MasterMusic was not found.");
                    return 0;
                }

                // The notice appears only while the song's Release_date is still after dateTime.
                // It shows the release month number followed by the localized
                // "NextMusic_ExpectedToAdd" text.
                if (masterMusic.Release_date <= dateTime) {
                    noticeMessageLabel_.transform.parent.gameObject.SetActive(false);
                } else {
                    noticeMessageLabel_.text = masterMusic.Release_date.Month.ToString() + Localization.Get("NextMusic_ExpectedToAdd");
                    noticeMessageLabel_.transform.parent.gameObject.SetActive(true);
                }

                // The returned jacket id is Music_recouce_id, not Music_id.
                jucketNum = masterMusic.Music_recouce_id;
            } else {
                // もうすぐ実装予定がない場合
                nextReleaseLevelLabel_.transform.parent.gameObject.SetActive(false);
                // With no level-unlock song, the background and touch area shrink to 460. Only the
                // notice is shown: the month of the earliest upcoming Normal song, or the
                // coming-soon text when there is none.
                nextMusicBG_.height = NextMusicBGReductionSize;
                touchArea.size = new Vector3(touchArea.size.x, NextMusicBGReductionSize, touchArea.size.z);
                masterMusic = this.GetMasterMusicFromDate(dateTime, Valdezo.Utility.PlayType.Normal);
                if (masterMusic != null) {
                    jucketNum = masterMusic.Music_recouce_id;
                    noticeMessageLabel_.text = masterMusic.Release_date.Month.ToString() + Localization.Get("NextMusic_ExpectedToAdd");
                } else {
                    noticeMessageLabel_.text = Localization.Get("NextMusic_ComingSoon");
                }
                noticeMessageLabel_.transform.parent.gameObject.SetActive(true);
            }
            return jucketNum;
        }

        /// <summary>
        /// Sets the special music.
        /// </summary>
        /// <returns>The special music.</returns>
        /// <param name="dateTime">表示する日付</param>
        int SetSpecialMusic(DateTime dateTime) {
            // The base position is captured on the first call. Each call then positions the jacket
            // from it, offset by the background's x, so repeated calls do not add up the offsets.
            if (jucketBasePosition_ == null) {
                jucketBasePosition_ = this.jucketTexture_.transform.localPosition;
            }
            this.jucketTexture_.transform.localPosition = jucketBasePosition_.Value + (Vector3.right * this.nextMusicBG_.transform.localPosition.x);

            int jucketNum = 0;
            BoxCollider touchArea = gameObject.GetComponent<BoxCollider>();
            int releaseRecord = this.GetNextReleaseRecord();
            MasterMusic masterMusic = this.GetNextMasterMusic(releaseRecord);
            // もうすぐ実装予定
            if (masterMusic != null) {
                // Shows the points still needed, which is the unlock threshold minus the player's
                // total score. For example, a threshold of 800 and a total of 500 show 300.
                nextReleasePointLabel_.text = (releaseRecord - Valdezo.Data.DataManager.PlayerData.TotalMusciScore).ToString();
                nextReleasePointLabel_.transform.parent.gameObject.SetActive(true);
                nextReleaseLevelLabel_.transform.parent.gameObject.SetActive(false);
                nextMusicBG_.height = nextMusicBGHight_;
                touchArea.size = new Vector3(touchArea.size.x, nextMusicBGHight_, touchArea.size.z);

                if (masterMusic.Release_date <= dateTime) {
                    noticeMessageLabel_.transform.parent.gameObject.SetActive(false);
                } else {
                    noticeMessageLabel_.text = masterMusic.Release_date.Month.ToString() + Localization.Get("NextMusic_ExpectedToAdd");
                    noticeMessageLabel_.transform.parent.gameObject.SetActive(true);
                }

                jucketNum = masterMusic.Music_recouce_id;
            } else {
                // もうすぐ実装予定がない場合
                nextReleasePointLabel_.transform.parent.gameObject.SetActive(false);
                // Same fallback as in SetBasicMusic, but it looks for upcoming Special songs.
                nextMusicBG_.height = NextMusicBGReductionSize;
                touchArea.size = new Vector3(touchArea.size.x, NextMusicBGReductionSize, touchArea.size.z);
                masterMusic = this.GetMasterMusicFromDate(dateTime, Valdezo.Utility.PlayType.Special);
                if (masterMusic != null) {
                    jucketNum = masterMusic.Music_recouce_id;
                    noticeMessageLabel_.text = masterMusic.Release_date.Month.ToString() + Localization.Get("NextMusic_ExpectedToAdd");
                } else {
                    noticeMessageLabel_.text = Localization.Get("NextMusic_ComingSoon");
                }
                noticeMessageLabel_.transform.parent.gameObject.SetActive(true);
            }
            return jucketNum;
        }

        /// <summary>
        /// Changes the jacket texture.
        /// </summary>
        /// <param name="musicId">Music identifier.</param>
        void ChangeJacketTexture(int musicId) {
            // "{0:000}" pads the id to at least three digits: 7 becomes "007", and 123 stays
            // "123". int.Parse turns "007" back into 7 for the cache key.
            var idSt = string.Format ("{0:000}", musicId);
            if (textureCache_ == null) {
                textureCache_ = new Dictionary<int, Texture2D>();
            }
            if (textureCache_.ContainsKey(int.Parse(idSt))) {
                jucketTexture_.mainTexture = textureCache_[int.Parse(idSt)];
            } else {
                // When the cache has no entry, the padded string is passed to
                // UITextureCacher.LoadTexture.
                jucketTexture_.LoadTexture(idSt, null, null, null);
            }
        }

        /// <summary>
        /// Gets the master music release.
        /// </summary>
        /// <returns>The master music release.</returns>
        /// <param name="date">Date.</param>
        MasterMusicRelease GetMasterMusicRelease(DateTime date) {

            List<MasterMusicRelease> releaseList = new List<MasterMusicRelease>();
            // Keeps each release whose song is open at date, meaning Open_date <= date <
            // Close_date. The break stops at the first matching song, so a release is added at
            // most once.
            foreach (var release in Valdezo.Data.DataManager.MasterData.MasterMusicRelease) {
                foreach (var music in Valdezo.Data.DataManager.MasterData.MasterMusic) {
                    if (release.Music_id == music.Music_id && music.Open_date <= date &&  date < music.Close_date) {
                        releaseList.Add(release);
                        break;
                    }
                }
            }

            var playerLevel = Valdezo.Data.DataManager.PlayerData.PlayerInfo.Level;

            // Keeps only levels strictly above the player's level and sorts them upward, so the
            // first is the nearest. For example, at player level 10 with releases at 8, 10, 12 and
            // 15, the result is 12.
            var rList =
                from r in releaseList
                where playerLevel < r.Player_level
                orderby r.Player_level
                select r;

            // Returns the first non-null element, or null when no release qualifies.
            foreach (var r in rList) {
                if (r != null) {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the master music from identifier.
        /// </summary>
        /// <returns>The master music from identifier.</returns>
        /// <param name="musicId">Music identifier.</param>
        MasterMusic GetMasterMusicFromId(int musicId) {
            // Returns the first master row with a matching Music_id, or null if there is none.
            var mList =
                from m in Valdezo.Data.DataManager.MasterData.MasterMusic
                where musicId == m.Music_id
                select m;

            foreach (var m in mList) {
                if (m != null) {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the master music from date.
        /// </summary>
        /// <returns>The master music from date.</returns>
        /// <param name="dateTime">表示する日付</param>
        /// <param name="playType">Play type.</param>
        MasterMusic GetMasterMusicFromDate(DateTime dateTime, Valdezo.Utility.PlayType playType) {
            // Selects songs open at dateTime (Open_date <= dateTime <= Close_date, with the end
            // included) whose Release_date is still later, of the given type, earliest release
            // first.
            var mList =
                from m in Valdezo.Data.DataManager.MasterData.MasterMusic
                where dateTime < m.Release_date && dateTime >= m.Open_date && dateTime <= m.Close_date
                where m.Type == (int)playType
                orderby m.Release_date
                select m;
            
            foreach (var m in mList) {
                if (m != null) {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the next play record.
        /// </summary>
        /// <returns>The next play record.</returns>
        int GetNextReleaseRecord() {
            // Uses the DataManager game time, not the dateTime passed to SetNextMusic.
            DateTime gameDateTime = Valdezo.Data.DataManager.Instance.GetGameTime();
            int releaseRecord = int.MaxValue;
            // 現在の開催中の楽曲<次回予告>取得リストより解放記録が最も近い楽曲のIDを取得する
            foreach (var m in Valdezo.Data.DataManager.MasterData.MasterMusic) {
                // 次回予告
                if (m.Type == 20 && m.Open_date <= gameDateTime && gameDateTime < m.Close_date) {
                    // Songs with no entry in MusicTotalScoreDictionary get int.MaxValue, which can
                    // never be below releaseRecord, so they are skipped.
                    int totalScore = int.MaxValue;
                    if (Valdezo.Data.DataManager.PlayerData.MusicTotalScoreDictionary.ContainsKey(m.Music_id)) {
                        totalScore = Valdezo.Data.DataManager.PlayerData.MusicTotalScoreDictionary[m.Music_id];
                    }
                    // Keeps the smallest threshold strictly above the player's total. For example,
                    // with a total of 500 and thresholds of 300, 800 and 1200, the result is 800.
                    if (Valdezo.Data.DataManager.PlayerData.TotalMusciScore < totalScore && totalScore < releaseRecord) {
                        releaseRecord = totalScore;
                    }
                }
            }
            // Returns -1 when no type 20 song qualifies; GetNextMasterMusic then searches the
            // dictionary for the value -1.
            if (releaseRecord == int.MaxValue) {
                releaseRecord = -1;
            }
            return releaseRecord;
        }

        /// <summary>
        /// Gets the next master music.
        /// </summary>
        /// <returns>The next master music.</returns>
        /// <param name="releaseRecord">Release record.</param>
        MasterMusic GetNextMasterMusic(int releaseRecord) {
            // scoreから音楽IDを取得
            int musicId = Valdezo.Data.DataManager.PlayerData.MusicTotalScoreDictionary.FirstOrDefault(x => x.Value == releaseRecord).Key;
            // 取得した音楽IDよりMstMusic.binから音楽情報を取得する
            MasterMusic music = null;
            // The music id is the key of the first dictionary entry whose value equals
            // releaseRecord. When no value matches, FirstOrDefault gives a default pair whose key
            // is 0, so this loop searches for Music_id 0.
            foreach (var m in Valdezo.Data.DataManager.MasterData.MasterMusic) {
                // 解放記録から取得した曲番号とMasterMusic.binの曲番号が一致したら表示
                if (m.Music_id == musicId) {
                    // Takes the first master row with that id. A null result makes GetPlayType and
                    // SetSpecialMusic treat the case as having no score-unlock song.
                    music = m;
                    break;
                }
            }
            return music;
        }

        /// <summary>
        /// Shows the animation.
        /// </summary>
        void ShowAnimation() {
            // Runs either at once or through Invoke, and reads animType_ when it runs, not when it
            // was scheduled.
            this.nextMusicAnimation_.SetInteger("isNext", (int)this.animType_);
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        void OnDestroy() {
            // Releases the textures cached under the NextMusicJacket key when this object is
            // destroyed.
            Valdezo.Common.TextureCacher.ClearByKey(NextMusicJacket_);
        }
    }
}
