/*
 * Left panel of the song select screen, showing the selected song's state. It covers the jacket,
 * the list number, the ranking and detail buttons, and the unlock tapes for level or total score.
 * It also shows rank icons for score, combo, clear and mirror, plus the full-full, new, dance and
 * event markers. Each setter works independently, so the caller pushes every piece of a song's
 * state. Songs that are not enabled are dimmed to 40% gray on the jacket and button labels, and
 * the current alpha is always kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Network;

namespace Valdezo.Scene.MusicSelect
{
    public class MusicLeftPanel : MonoBehaviour
    {
        [SerializeField]
        private UITexture musicJacket;

        [SerializeField]
        private UISprite lockTapeLevel;

        [SerializeField]
        private UISprite lockTapeTotalScore;

        [SerializeField]
        private UILabel labelUnlockbyLevel1;

        [SerializeField]
        private UILabel numLevel;

        [SerializeField]
        private UILabel labelUnlockByLevel2;

        [SerializeField]
        private UILabel labelUnlockByScore1;

        [SerializeField]
        private UILabel numPt;

        [SerializeField]
        private UILabel labelUnlockByScore2;

        [SerializeField]
        private UISprite scoreIcon;

        [SerializeField]
        private UISprite comboIcon;

        [SerializeField]
        private UISprite clearIcon;

        [SerializeField]
        private UISprite mirrorIcon;

        [SerializeField]
        private UISprite scoreLabelSpr;

        [SerializeField]
        private UISprite comboLabelSpr;

        [SerializeField]
        private UISprite clearLabelSpr;

        [SerializeField]
        private UISprite mirrorLabelSpr;

        [SerializeField]
        private GameObject fullFullObj;

        [SerializeField]
        private GameObject newIcon;

        [SerializeField]
        private GameObject danceIcon;

        [SerializeField]
        private GameObject eventSleeve;

        [SerializeField]
        private UILabel musicNumber;

        [SerializeField]
        private UIButton rankingButton;

        [SerializeField]
        private UILabel rankingButtonLabel;

        [SerializeField]
        private UIButton detailButton;

        [SerializeField]
        private UILabel detailButtonLabel;

        /// <summary>
        /// Indexed by rank value 0 to 5, where 0 is the OFF icon and 5 is SS. SetMusicScoreGroup
        /// shares this array across all four categories.
        /// </summary>
        private readonly string[] RankSpriteName = {"MusicSelect_OFFl", "MusicSelect_Cl", "MusicSelect_Bl", "MusicSelect_Al", "MusicSelect_Sl","MusicSelect_SSl" };

        /// <summary>
        /// The score labels have six entries, so score accepts 0 to 5. Indexes 0 and 3 both give
        /// the A variant.
        /// </summary>
        private readonly string[] ScoreLabelSpriteName = {"MusicSelect_ScoreAl", "MusicSelect_ScoreCl", "MusicSelect_ScoreBl", "MusicSelect_ScoreAl", "MusicSelect_ScoreSl", "MusicSelect_ScoreSSl" };
        /// <summary>
        /// The combo, clear and mirror label arrays have five entries each, so those values must
        /// stay within 0 to 4.
        /// </summary>
        private readonly string[] ComboLabelSpriteName = {"MusicSelect_ComboAl", "MusicSelect_ComboCl", "MusicSelect_ComboBl", "MusicSelect_ComboAl", "MusicSelect_ComboSl" };
        private readonly string[] ClearLabelSpriteName = {"MusicSelect_ClearAl", "MusicSelect_ClearCl", "MusicSelect_ClearBl", "MusicSelect_ClearAl", "MusicSelect_ClearSl" };
        private readonly string[] MirrorLabelSpriteName = {"MusicSelect_MirrorAl", "MusicSelect_MirrorCl", "MusicSelect_MirrorBl", "MusicSelect_MirrorAl", "MusicSelect_MirrorSl" };

        /// <summary>
        /// Sprites lifted above the rest of the panel by SetMusicPanelDepthHighPriority.
        /// </summary>
        [SerializeField]
        private List<UISprite> highPriorityPpriteGroup;

        /// <summary>
        /// ジャケット画像の変更
        /// </summary>
        /// <param name="jacketImage"></param>
        public void SetMusicJacket(Texture2D jacketImage,MusicSet music)
        {
            musicJacket.mainTexture = jacketImage;
            if (musicJacket != null)
            {
                // An enabled song keeps a white tint, which shows the jacket unchanged. A disabled
                // song gets 0.4 on each channel, which darkens it.
                if (music.isMusicEnable)
                {
                    musicJacket.color = new Color(1, 1, 1, musicJacket.color.a);
                }
                else
                {
                    musicJacket.color = new Color(0.4f, 0.4f, 0.4f , musicJacket.color.a);
                }
            }
        }

        /// <summary>
        /// 楽曲NO算出
        /// </summary>
        public void SetMusicNumber(MusicSet music)
        {
            // For example, list_number 12 and total_list_number 80 produce "No.12/80".
            musicNumber.text = "No." + music.list_number.ToString() + "/" + music.total_list_number.ToString();
        }

        /// <summary>
        /// ランキング・SP譜面ボタンを押せるかどうか
        /// </summary>
        /// <param name="music"></param>
        public void SetRankingAndDetailButtonActive(MusicSet music)
        {
            // Both buttons follow the song's enabled flag, and their labels get the same 0.4
            // dimming as the jacket.
            rankingButton.isEnabled = music.isMusicEnable;
            detailButton.isEnabled = music.isMusicEnable;

            float color = (!music.isMusicEnable ? 0.4f : 1f);

            rankingButtonLabel.color = new Color(color, color, color, rankingButtonLabel.color.a);
            detailButtonLabel.color = new Color(color, color, color, detailButtonLabel.color.a);

        }
        /// <summary>
        /// 閉鎖テープ級の楽曲閉鎖状態を設定する
        /// </summary>
        ///<param name="isEnable"></param>
        /// <param name="level"></param>
        public void SetMusicUnlockLevelTape(bool isEnable, int level)
        {
            // All four parts of the level tape toggle together. The number is written even while
            // hidden, so it is ready when shown.
            lockTapeLevel.enabled = isEnable;
            labelUnlockbyLevel1.enabled = isEnable;
            numLevel.enabled = isEnable;
            labelUnlockByLevel2.enabled = isEnable;
            //値を設定
            numLevel.text = level.ToString();
        }


        
        /// <summary>
        /// 閉鎖テープ級の楽曲閉鎖状態を設定する
        /// </summary>
        ///<param name="isEnable"></param>
        /// <param name="score"></param>
        public void SetMusicUnlockTotalScoreTape(bool isEnable, int score)
        {
            // Same pattern as the level tape, using the total score as the number.
            lockTapeTotalScore.enabled = isEnable;
            labelUnlockByScore1.enabled = isEnable;
            numPt.enabled = isEnable;
            labelUnlockByScore2.enabled = isEnable;
            //値を設定
            numPt.text = score.ToString();
        }

        /// <summary>
        /// スコア・コンボ・クリア
        /// </summary>
        /// <param name="score"></param>
        /// <param name="combo"></param>
        /// <param name="clear"></param>
        /// <param name="fullFullCount"></param>
        public void SetMusicScoreGroup(int score,int combo,int clear,int mirror,int fullFullCount)
        {
            // Each value indexes both the shared rank icon array and its own label array. For
            // example, score 5 gives "MusicSelect_SSl" and "MusicSelect_ScoreSSl".
            scoreIcon.spriteName = RankSpriteName[score];
            scoreLabelSpr.spriteName = ScoreLabelSpriteName[score];
            comboIcon.spriteName = RankSpriteName[combo];
            comboLabelSpr.spriteName = ComboLabelSpriteName[combo];
            clearIcon.spriteName = RankSpriteName[clear];
            clearLabelSpr.spriteName = ClearLabelSpriteName[clear];
            mirrorIcon.spriteName = RankSpriteName[mirror];
            mirrorLabelSpr.spriteName = MirrorLabelSpriteName[mirror];

            // Any nonzero count, negative included, shows the full-full marker.
            if(fullFullCount == 0)
            {
                fullFullObj.SetActive(false);
            }
            else
            {
                fullFullObj.SetActive(true);
            }
        }

        /// <summary>
        /// はじめて見た曲
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetMusicNew(bool isEnable)
        {
            newIcon.SetActive(isEnable);
        }

        /// <summary>
        /// 踊れる曲
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetMusicDance(bool isEnable)
        {
            danceIcon.SetActive(isEnable);
        }

        /// <summary>
        /// イベント譜面
        /// </summary>
        /// <param name="playMode"></param>
        public void SetMusicEventSleeve(MusicSelectScene.PLAY_MODE playMode)
        {
            // Only SOULEVENT mode shows the event sleeve; every other mode hides it.
            if (playMode == MusicSelectScene.PLAY_MODE.SOULEVENT)
            {
                eventSleeve.SetActive(true);
            }
            else
            {
                eventSleeve.SetActive(false);
            }
        }

        /// <summary>
        /// 優先表示するスプライトの深度を設定する
        /// </summary>
        /// <param name="depth"></param>
        public void SetMusicPanelDepthHighPriority(int depth)
        {
            foreach (var sprite in highPriorityPpriteGroup)
            {
                // Every listed sprite gets the same depth, 10 above the argument. For example, 20
                // gives 30.
                sprite.depth = depth + 10;
            }
        }
    }
}
