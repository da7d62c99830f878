/*
 * Shows a popup announcing a newly unlocked difficulty for the song just played. The static IsOpen
 * and the private SetMusicId both search the stage-close response's added stages for one whose
 * music ID equals the played song's, and SetMusicId also stores that stage's ID and difficulty.
 * OpenReleaseDifficultyPopup then runs SetUp, which looks up the song's profile and master record
 * by that ID and fills the attribute icon, difficulty icon, labels, jacket and dance icon before
 * the dialog opens. When no stage matches, the dialog is not opened, but the caller's callback and
 * the OK action still run so the result flow goes on.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// 難易度解放ポップアップ
    /// </summary>
    public class ReleaseDifficultyPopup : BaseDialog
    {
        /// <summary>
        /// Prefab path used to instantiate this popup.
        /// </summary>
        public static string POPPATH_ = "Prefab/Dialog/Dialogs/ResultInGame/ReleaseDifficultyPopup";
        /// <summary>
        /// 属性アイコン
        /// </summary>
        [SerializeField]
        private UISprite attributeIcon_;
        /// <summary>
        /// 曲名
        /// </summary>
        [SerializeField]
        private UILabel musicNameLabel_;

        /// <summary>
        /// 歌声
        /// </summary>
        [SerializeField]
        private UILabel vocalLabel_;

        /// <summary>
        /// 曲ID
        /// </summary>
        [SerializeField]
        private int musicId_ = -1;

        /// <summary>
        /// 難易度
        /// </summary>
        [SerializeField]
        private int difficlty_ = 1;

        /// <summary>
        /// ジャケットの画像
        /// </summary>
        [SerializeField]
        private UITextureCacher jacket_;

        /// <summary>
        /// 曲プロフィール
        /// </summary>
        [SerializeField]
        private MasterMusicProfile profile_ = new MasterMusicProfile();

        /// <summary>
        /// 情報の取得用データ
        /// </summary>
        [SerializeField]
        private MasterMusic masterMusic_ = new MasterMusic();

        /// <summary>
        /// かんたんエフェクト
        /// </summary>
        [SerializeField]
        private GameObject easyIcon_;

        /// <summary>
        /// なみエフェクト
        /// </summary>
        [SerializeField]
        private GameObject normalIcon_;

        /// <summary>
        /// むずエフェクト
        /// </summary>
        [SerializeField]
        private GameObject hardIcon_;

        /// <summary>
        /// げきムズエフェクト
        /// </summary>
        [SerializeField]
        private GameObject expartIcon_;

        /// <summary>
        ///  ダンスありアイコン
        /// </summary>
        [SerializeField]
        private GameObject existDanceIcon_;

        /// <summary>
        /// Runs on OK, on back, and when the open is skipped, so the caller's follow-up happens on
        /// every exit path.
        /// </summary>
        public Action okButtonAction_ = null;

        /// <summary>
        /// 難易度解放ポップアップを開く
        /// </summary>
        public void OpenReleaseDifficultyPopup(Action complete = null)
        {
            // 色々なところで呼んでるから何度か呼ばれるのはここでは弾かないことにする。
            //OpenReleaseDifficultyPopup呼ぶ前は処理を判定するべき。

            //Lvを上げていないリトライでは走らないようにする
            if (SetMusicId() == false)
            {
                // No added stage matches the played song, so OpenDialog is never reached; both
                // callbacks are run here instead.
                Log.Error("獲得したステージはありません。開かずに終了します。コールバックとOKボタンで走らせたい処理は走らせます");
                if (complete != null)
                {
                    complete();
                }
                if (okButtonAction_ != null)
                {
                    okButtonAction_();
                }
                return;
            }

            // Must come after SetMusicId, because SetUp reads musicId_ and difficlty_ from it. It
            // also runs before OpenDialog, so the content is in place when the dialog appears.
            SetUp();

            OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
            });
        }

        /// <summary>
        /// OKボタンを押した時
        /// </summary>
        public void OnOKButton()
        {
            // The OK action runs before the close sound and CloseDialog.
            if (okButtonAction_ != null)
            {
                okButtonAction_();
            }

            //効果音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }

        /// <summary>
        /// 戻るボタンを押したときの処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // The hardware back button behaves exactly like OK, including running the OK action.
            if (okButtonAction_ != null)
            {
                okButtonAction_();
            }

            //効果音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }

        /// <summary>
        /// Labelをセット
        /// </summary>
        public void SetUp()
        {
            // The profile and master record are looked up first because every later step reads
            // profile_ or masterMusic_.
            SetMusicProfile();  //プロフィールを探し出し取得

            SetMasterMusic();

            //楽曲情報を更新する
            SetMusicAttribute();

            // Uses the difficulty stored by SetMusicId.
            SetDifficultyIcon();

            SetLabels();

            SetMusicJacket();

            SetExistDanceIcon();
        }

        /// <summary>
        /// musicIDを取得
        /// </summary>
        private bool SetMusicId()
        {
            // Takes the first added stage for the played song. For example, with added stages for
            // songs 12 and 15 and song 15 played, song 15's entry and its difficulty are stored.
            foreach (StageInfo stageInfo in DataManager.ResponseStageClose.AddStageList)
            {
                //MusicIDが一致した時
                if (stageInfo.MusicId == DataManager.ResponseStageClose.MusicId)
                {
                    musicId_ = stageInfo.MusicId;
                    difficlty_ = stageInfo.Difficulty;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// プロフィールを探し出して取得
        /// </summary>
        private void SetMusicProfile()
        {
            // There is no break, so when several profiles share the ID the last one is kept. When
            // none matches, profile_ keeps its previous value.
            foreach (var temp in DataManager.MasterData.MasterMusicProfile)
            {
                //IDが一致したら
                if (musicId_ == temp.Music_id)
                {
                    profile_ = temp;
                }
            }
        }

        //SetMusicAttributeで使う属性情報を取得する
        private void SetMasterMusic()
        {
            // Follows the same last-match rule as the profile lookup.
            foreach (var temp in DataManager.MasterData.MasterMusic)
            {
                //IDが一致したら
                if (musicId_ == temp.Music_id)
                {
                    masterMusic_ = temp;
                }
            }
        }

        /// <summary>
        /// 属性を変更
        /// </summary>
        public void SetMusicAttribute()
        {
            // A category that converts to none of the five cases leaves the sprite name unchanged.
            var attribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterMusic_.Category);

            switch (attribute)
            {
                case ValdezoAttribute.Pink:
                    attributeIcon_.spriteName = "AttributeIcon_Pink";
                    break;
                case ValdezoAttribute.Blue:
                    attributeIcon_.spriteName = "AttributeIcon_Blue";
                    break;
                case ValdezoAttribute.Green:
                    attributeIcon_.spriteName = "AttributeIcon_Green";
                    break;
                case ValdezoAttribute.Yellow:
                    attributeIcon_.spriteName = "AttributeIcon_Yellow";
                    break;
                case ValdezoAttribute.Orange:
                    attributeIcon_.spriteName = "AttributeIcon_Orange";
                    break;
            }
        }

        private void SetDifficultyIcon()
        {
            // Values 1 to 4 each show exactly one of the four difficulty effects; any other value
            // leaves all four as they were.
            switch (difficlty_)
            {
                case 1:
                    easyIcon_.SetActive(true);
                    normalIcon_.SetActive(false);
                    hardIcon_.SetActive(false);
                    expartIcon_.SetActive(false);
                    break;
                case 2:
                    easyIcon_.SetActive(false);
                    normalIcon_.SetActive(true);
                    hardIcon_.SetActive(false);
                    expartIcon_.SetActive(false);
                    break;
                case 3:
                    easyIcon_.SetActive(false);
                    normalIcon_.SetActive(false);
                    hardIcon_.SetActive(true);
                    expartIcon_.SetActive(false);
                    break;
                case 4:
                    easyIcon_.SetActive(false);
                    normalIcon_.SetActive(false);
                    hardIcon_.SetActive(false);
                    expartIcon_.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// ダンスありアイコンのセッティング
        /// </summary>
        private void SetExistDanceIcon()
        {
            // A Dance_motion of 1 marks a song with dance. The icon is only switched on here,
            // never off.
            if (masterMusic_ != null
                && masterMusic_.Dance_motion == 1)
            {
                existDanceIcon_.SetActive(true);
            }
        }
        private void SetLabels()
        {
            // Both labels are filled from the profile, and the vocal label gets a "歌：" prefix.
            vocalLabel_.text = "歌：" + profile_.Vocal;
            musicNameLabel_.text = profile_.Name;
        }

        private void SetMusicJacket()
        {
            // The resource ID is zero-padded to three digits for the jacket key, so 7 becomes
            // "007" and 123 stays "123".
            jacket_.LoadTexture(string.Format($"{masterMusic_.Music_recouce_id:000}"));
        }

        /// <summary>
        /// 開くのに足る条件があるのか
        /// 　開くのに条件が必要な理由
        /// 　　ハンドリングが汚くなるから　修正　= 一連の流れを綺麗にするため
        /// </summary>
        /// <returns></returns>
        public static bool IsOpen()
        {
            // Applies the same matching rule as SetMusicId but stores nothing, so callers can
            // check whether the popup has anything to show.
            if (DataManager.ResponseStageClose == null) return false;

            foreach (StageInfo stageInfo in DataManager.ResponseStageClose.AddStageList)
            {
                //MusicIDが一致した時
                if (stageInfo.MusicId == DataManager.ResponseStageClose.MusicId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
