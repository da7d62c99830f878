/*
 * Fills the right-hand music detail panel of the song select screen from a MusicSet and from
 * values the caller passes in: title, attribute icon, singer, difficulty stars, energy cost,
 * experience, difficulty buttons, bonus, lesson time, get-chance and limited icons, and the play
 * button. Each setter writes only to NGUI widgets assigned in the inspector, so the caller decides
 * the values and the order. The title scroll is the only part with state: SetMusicTitle decides
 * whether the title is wider than its panel, and repeated ScrollMusicTitle calls then move the
 * label. SetMusicLimitedIcon also toggles the expert button, and
 * SetMucsicDifficultyButtonAndDotLine reads that button back when it picks a dot line.
 */
namespace Valdezo.Scene.MusicSelect
{
    using System.Collections.Generic;
    using UnityEngine;
    using Valdezo.Data;
    using Valdezo.Debug;

    using Valdezo.Scene.CommonUI;

    public class MusicRightPanel : MonoBehaviour
    {
        [SerializeField]
        private UILabel musicTitleLabel;//曲名
        [SerializeField]
        private UISprite musicAttributeIcon;//属性画像
        [SerializeField]
        private UILabel musicVocalLabel;//歌者名
        [SerializeField]
        private List<UISprite> mucsicDifficultyStarList;//難易度星アイコン
        [SerializeField]
        private UILabel musicNeedLpLabel;//LP消費
        [SerializeField]
        private UILabel musicNeedLpCount;
        [SerializeField]
        private UILabel musicExperienceLabel;//経験値
        [SerializeField]
        private UILabel musicExperienceCount;
        [SerializeField]
        private UISprite musicBounsIcon;//増加アイコン
        [SerializeField]
        private UISprite lessonTimeLimitObj;//レッスンタイム限定楽曲アイコン
        [SerializeField]
        private UISprite lessonTimeLimitObjTriangle;//レッスンタイム限定楽曲吹き出し
        [SerializeField]
        private UILabel lessonTimeLitmitCountLabel;//レッスンの残り時間
        [SerializeField]
        private UIPanel musicTitlePanel;//曲名パネル

        [SerializeField]
        private UILabel playGaulLabel; //ゴールラベル

        [SerializeField]
        private UISprite dailyLimitedIcon;//期間限定プレイアイコン
        [SerializeField]
        private GameObject musicSelectLimitedCPIcon;//limitedCPアイコン

        [SerializeField]
        private GameObject difficultyEasyButton;//各難易度ボタン
        [SerializeField]
        private GameObject difficultyNormalButton;
        [SerializeField]
        private GameObject difficultyHardButton;
        [SerializeField]
        private GameObject difficultyExpartButton;
        [SerializeField]
        private GameObject dotLineRightNm;//点線(ボタン4つ)
        [SerializeField]
        private GameObject dotLineRightSp;//点線(ボタン5つ)
        [SerializeField]
        private UISprite difficultyEasyButtonNewIcon;//新着アイコン
        [SerializeField]
        private UISprite difficultyNormalButtonNewIcon;
        [SerializeField]
        private UISprite difficultyHardButtonNewIcon;
        [SerializeField]
        private UISprite difficultyExpartButtonNewIcon;
        /// <summary>
        /// SetMusicGetChance and SetLessonTimeGetChance read indexes 0 to 2, so this array needs at
        /// least three entries; null entries are skipped.
        /// </summary>
        [SerializeField]
        private UITexture[] getChanceIcon;//期間限定獲得機会アイコン
        [SerializeField]
        private UIButton playGaulButton;
        /// <summary>
        /// SetMusicPanelDepthHighPriority does not touch this first group; it sets depths only for
        /// groups 2 to 5.
        /// </summary>
        [SerializeField]
        private List<UISprite> highPriorityPpriteGroup;//最優先にしたいスプライトリスト
        [SerializeField]
        private List<UISprite> highPriorityPpriteGroup2;
        [SerializeField]
        private List<UISprite> highPriorityPpriteGroup3;
        [SerializeField]
        private List<UITexture> highPriorityPpriteGroup4;
        [SerializeField]
        private List<UISprite> highPriorityPpriteGroup5;

        /// <summary>
        /// Counts ScrollMusicTitle calls made while scrolling is on. Scrolling begins only after
        /// the count passes 65, and nothing here resets it.
        /// </summary>
        private int labelScrollWaitCount = 0;
        /// <summary>
        /// SetMusicTitle sets this only when called with id 2, and ScrollMusicTitle reads it on
        /// every call.
        /// </summary>
        private bool isLabelScroll = false;
        /// <summary>
        /// The distance the label moves along its own x axis on each scrolling call; the value is
        /// negative, so the title moves left.
        /// </summary>
        private readonly float musicTitleScrollSpeed_ = -0.01f;

        /// <summary>
        /// 曲名の表示の設定
        /// </summary>
        public void SetMusicTitle(MusicSet music, int id)
        {
            // Only id 2 measures the title against the panel width and updates both the local and
            // the scene-wide scroll flags; other ids just replace the text and leave both flags as
            // they were.
            if(id == 2) {
                musicTitleLabel.text = music.name;
                // Example: a 400-wide label in a 300-wide panel turns scrolling on, and a 250-wide
                // label turns it off.
                if (musicTitleLabel.width > musicTitlePanel.width) {
                    isLabelScroll = true;
                    MusicSelectScene.isLabelScroll_ = true;
                } else {
                    isLabelScroll = false;
                    MusicSelectScene.isLabelScroll_ = false;
                }
            }
            else 
            {
                musicTitleLabel.text = music.name;
            }
        }

        /// <summary>
        /// 曲名の表示の更新
        /// </summary>
        public void ScrollMusicTitle()
        {
            if (isLabelScroll) {
                Transform trs = musicTitleLabel.transform;
                // Because of the pre-increment, the first 65 calls while scrolling only count, and
                // the label starts moving on the 66th.
                if (++labelScrollWaitCount > 65) {
                    // Once the label has moved left by more than its own width, it jumps to +width
                    // so the title comes back in from the right. With width 400, an x below -400
                    // resets x to 400.
                    if (trs.localPosition.x < -musicTitleLabel.width) {
                        trs.localPosition = new Vector3(musicTitleLabel.width, trs.localPosition.y, trs.localPosition.z);
                    } else {
                        trs.Translate(musicTitleScrollSpeed_, 0, 0);
                    }
                }
            } else {
                // When scrolling is off, the label is held at the panel origin, which also clears
                // any offset left by an earlier long title.
                musicTitleLabel.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// 属性画像の設定
        /// </summary>
        public void SetMusicAttributeIcon(MusicSet music)
        {
            // Categories start at 1. Category 0 logs an error and keeps the previous sprite, and
            // category 3 picks ELEMENT_SPRITE_NAME[2].
            if (music.category == 0)
            {
                Log.Error("楽曲のカラーが設定されていません");
                return;
            }
            musicAttributeIcon.spriteName = MusicSelectScene.ELEMENT_SPRITE_NAME[music.category - 1];
        }

        /// <summary>
        /// 歌者名の設定
        /// </summary>
        public void SetMusicVocal(MusicSet music)
        {
            musicVocalLabel.text = "歌：" + music.vocal;
        }

        /// <summary>
        /// 星の表示の設定
        /// </summary>
        public void SetMucsicDifficultyStar(int StarCount)
        {
            // Always walks all 11 slots, whatever StarCount is. StarCount 4 shows stars 0 to 3 and
            // hides 4 to 10, and 0 or less hides all of them.
            for (int i = 0, length = 11; i < length; ++i)
            {
                if (i < StarCount)
                {
                    mucsicDifficultyStarList[i].gameObject.SetActive(true);
                }
                else
                {
                    mucsicDifficultyStarList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// LP消費の設定
        /// </summary>
        public void SetMusicNeedLp(int needLp,MusicSelectScene.PLAY_MODE playMode)
        {
            // Only soul event mode labels the cost as soul; every other mode uses the energy text,
            // and the number is written the same way in both cases.
            if(playMode == MusicSelectScene.PLAY_MODE.SOULEVENT) {
                musicNeedLpLabel.text = string.Format(Localization.Get("MusicSelect_NeedSoul"));
            } else {
                musicNeedLpLabel.text = string.Format(Localization.Get("MusicSelect_NeedEnergy"));
            }

            musicNeedLpCount.text = needLp.ToString();
        }

        /// <summary>
        /// 経験値の設定
        /// </summary>
        public void SetMusicExperience(int experience)
        {
            musicExperienceCount.text = experience.ToString();
        }


        /// <summary>
        /// 各難易度ボタンの表示切替
        /// </summary>
        public void SetMucsicDifficultyButtonAndDotLine(MusicSelectScene.PLAY_MODE playMode, int[] level)
        {
            // Collected into an array so one loop can handle the four buttons in easy, normal,
            // hard, expert order, matching the indexes of level.
            GameObject[] difficultyButtonList = new GameObject[4];  //難易度ボタンリスト
            difficultyButtonList[0] = difficultyEasyButton;
            difficultyButtonList[1] = difficultyNormalButton;
            difficultyButtonList[2] = difficultyHardButton;
            difficultyButtonList[3] = difficultyExpartButton;

            for (int i = 0; i < difficultyButtonList.Length; i++) {
                //通常プレイなら、3ボタン表示
                if (i == 3 && difficultyButtonList[3] != null && playMode == MusicSelectScene.PLAY_MODE.NORMAL) {
                    difficultyButtonList[3].SetActive(false);
                    break;
                }

                //レベルが0だったら非表示
                if (level[i] == 0 && difficultyButtonList[i] != null) {
                    difficultyButtonList[i].SetActive(false);
                } else if (difficultyButtonList[i] != null) {//レベルが0じゃなかったらボタンの状態を調べる
                    difficultyButtonList[i].SetActive(true);

                    // Each difficulty button needs children named Btn_On, Btn_Off and Btn_Lock; if
                    // one is missing, Find returns null and the .gameObject access throws.
                    GameObject baseButton = difficultyButtonList[i].transform.Find("Btn_On").gameObject;
                    GameObject changedButton = difficultyButtonList[i].transform.Find("Btn_Off").gameObject;
                    GameObject lockButton = difficultyButtonList[i].transform.Find("Btn_Lock").gameObject;

                    //レベル-1が0ならロックボタン
                    if (level[i] - 1 == 0) {
                        baseButton.SetActive(false);
                        changedButton.SetActive(false);
                        lockButton.SetActive(true);
                    } else if (level[i] - 1 == 1) {//1ならOffボタン
                        baseButton.SetActive(false);
                        changedButton.SetActive(true);
                        lockButton.SetActive(false);
                    } else if (level[i] - 1 == 2) {//2ならOnボタン
                        baseButton.SetActive(true);
                        changedButton.SetActive(false);
                        lockButton.SetActive(false);
                    }
                }
            }

            // The five-button dot line is used whenever the expert button ends up active,
            // including when an earlier call such as SetMusicLimitedIcon left it active.
            if(difficultyButtonList[3] != null && difficultyButtonList[3].activeSelf) {
                dotLineRightNm.SetActive(false);
                dotLineRightSp.SetActive(true);
            } else {
                dotLineRightNm.SetActive(true);
                dotLineRightSp.SetActive(false);
            }
        }

        /// <summary>
        /// 各難易度ボタンの新規アイコンの表示切替
        /// </summary>
        public void SetDifficultyButtonNewIcon(MusicSelectScene.PLAY_MODE playMode, bool[] isEnable)
        {
            //難易度easy
            difficultyEasyButtonNewIcon.gameObject.SetActive(isEnable[0]);
            //難易度normal
            difficultyNormalButtonNewIcon.gameObject.SetActive(isEnable[1]);
            //難易度hard
            difficultyHardButtonNewIcon.gameObject.SetActive(isEnable[2]);

            // isEnable needs at least three entries. The expert new icon is set only when a fourth
            // entry exists and the mode is DAILY, SPECIAL or SOULEVENT; otherwise it keeps its
            // previous state.
            if (isEnable.Length > 3)
            {
                //このプレイモードなら
                if (playMode == MusicSelectScene.PLAY_MODE.DAILY ||
                    playMode == MusicSelectScene.PLAY_MODE.SPECIAL ||
                    playMode == MusicSelectScene.PLAY_MODE.SOULEVENT) {
                    // プレイモードexpert
                    difficultyExpartButtonNewIcon.gameObject.SetActive(isEnable[3]);
                }
            }
        }

        /// <summary>
        /// ボーナスアイコンの表示切替
        /// </summary>
        public void SetMusicBonusIcon(bool isEnable)
        {
            // Toggles only the sprite component, so the icon's GameObject stays active.
            musicBounsIcon.enabled = isEnable;
        }

        /// <summary>
        /// レッスンタイムの楽曲アイコンを表示、非表示
        /// </summary>
        public void SetLessonTimeLimitObj(bool isNowLessonTime,bool isEnable,string LessonTimeCount)
        {
            if (isNowLessonTime)
            {
                // isEnable shows or hides the icon, bubble and label, but the label text below is
                // rebuilt whenever lesson time is on, even when they are hidden.
                lessonTimeLimitObj.enabled = isEnable;
                lessonTimeLimitObjTriangle.enabled = isEnable;
                lessonTimeLitmitCountLabel.enabled = isEnable;
                // The title always comes from the first entry of LessonTimeList, so that list must
                // not be empty while isNowLessonTime is true.
                lessonTimeLitmitCountLabel.text = string.Format(Localization.Get("LessonTime_TitleAndTime"),
                    Valdezo.Data.DataManager.ResponseStageDailylist.LessonTimeList[0].Name, LessonTimeCount);
            }
            else
            {
                lessonTimeLimitObj.enabled = false;
                lessonTimeLimitObjTriangle.enabled = false;
                lessonTimeLitmitCountLabel.enabled = false;
            }
        }

        /// <summary>
        /// GetChanceアイコンの表示、非表示
        /// </summary>
        public void SetMusicGetChance(List<MasterStageGetChance> list, int week,UITexture iconTex) 
        {
            // A null list returns before any icon is touched, so the icons from the previous song
            // stay as they were.
            if (list == null) {
                return;
            }

            List<MasterStageGetChance> getChanceInitList = new List<MasterStageGetChance>();//曜日でフィルターをかけて持ってきたMasterStageGetChance

            // 曜日に応じたアイコン生成
            foreach (var getChance in list) {
                // Keeps the entries for the given week value, plus those whose Day_of_week is 9,
                // which match any week.
                if (getChance.Day_of_week == week || getChance.Day_of_week == 9) {
                    getChanceInitList.Add(getChance);
                }
            }

            // Only the number of matches matters, and each icon shown gets the same iconTex
            // texture. With five matches all three icons show; with one match only the first shows
            // and the other two are disabled.
            int maxCount = 3;
            for (int i = 0; i < maxCount; ++i) {
                UITexture item = getChanceIcon[i];
                if (item != null) {
                    if (getChanceInitList.Count > i) {
                        item.mainTexture = iconTex.mainTexture;
                        item.enabled = true;
                    } else {
                        item.enabled = false;
                    }
                }
            }            
        }

        /// <summary>
        /// レッスンタイムのGetChanceアイコンの表示、非表示
        /// </summary>
        public void SetLessonTimeGetChance(List<GetChanceInfo>getChanceList,UITexture iconTex)
        {
            // Unlike SetMusicGetChance, a null list is logged as an error. The list is not
            // filtered, and only its count is used.
            if (getChanceList == null)
            {
                Log.Error("レッスンタイムのGetChanseリストが存在しません。");
                return;
            }

            int maxCount = 3;
            for (int i = 0; i < maxCount; ++i)
            {
                UITexture item = getChanceIcon[i];
                if (item != null)
                {
                    if (getChanceList.Count > i)
                    {
                        item.mainTexture = iconTex.mainTexture;
                        item.enabled = true;
                    }
                    else
                    {
                        item.enabled = false;
                    }
                }
            }
        }


        /// <summary>
        /// 期間限定アイコンの表示,非表示
        /// </summary>
        public void SetMusicLimitedIcon(MusicSet music, MusicSelectScene.PLAY_MODE playMode, bool isEnable, bool isEnable2)
        {
            // Both branches set the expert button from isEnable. A season-limited song in DAILY
            // mode shows the limited CP icon and always hides the daily icon; every other case
            // hides the CP icon and lets isEnable2 decide the daily icon.
            if (music.isSeasonLimit_ && playMode == MusicSelectScene.PLAY_MODE.DAILY)//limitedCP
            {
                difficultyExpartButton.SetActive(isEnable);
                dailyLimitedIcon.gameObject.SetActive(false);
                musicSelectLimitedCPIcon.SetActive(true);
            }
            else 
            {
                difficultyExpartButton.SetActive(isEnable);
                dailyLimitedIcon.gameObject.SetActive(isEnable2);
                musicSelectLimitedCPIcon.SetActive(false);
            }
        }

        /// <summary>
        /// Playボタン押せるか押せないか
        /// </summary>
        public void SetMusicPlayButton(MusicSet music)
        {
            // For a disabled song, the label's RGB is also dimmed to 0.4 while its alpha is kept;
            // an enabled song gets full white.
            playGaulButton.isEnabled = music.isMusicEnable;
            float value = music.isMusicEnable ? 1f : 0.4f;
            playGaulLabel.color = new Color(value, value, value, playGaulLabel.color.a);
        }

        /// <summary>
        /// 楽曲のパネル系統のデプス値設定
        /// </summary>
        public void SetMusicPanelDepthHighPriority(int depth)
        {
            // Depths are set relative to depth: group 3 at +6, group 2 at +5, group 5 at +4 and
            // group 4 at +3. With depth 10 that gives 16, 15, 14 and 13, and in NGUI a higher
            // depth draws on top within the same panel.
            foreach (var highPriorityPpriteGroupData in highPriorityPpriteGroup2)
            {
                highPriorityPpriteGroupData.depth = depth + 5;
            }
            foreach (var highPriorityPpriteGroupData in highPriorityPpriteGroup3)
            {
                highPriorityPpriteGroupData.depth = depth + 6;
            }
            foreach (var highPriorityPpriteGroupData in highPriorityPpriteGroup5)
            {
                highPriorityPpriteGroupData.depth = depth + 4;
            }
            foreach (var highPriorityPpriteGroupData in highPriorityPpriteGroup4)
            {
                highPriorityPpriteGroupData.depth = depth + 3;
            }
        }
    }
}
