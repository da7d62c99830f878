/*
 * Shows the player level-up result. SetUp fills up to three rows of title, before, arrow and after
 * labels from the stage-close response's rise values. The dialog then opens with its animation
 * objects hidden; once open, it shows them, fires the cracker animators, and slides and fades in
 * the after values. CheckOpen decides from the same response whether there is anything to show. OK
 * and hardware back both close the dialog, and the hardware path runs backButtonAction_ first.
 */
using System;
using Valdezo.Avatar;
using Valdezo.Data;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// レベルアップポップアップ
    /// </summary>
    public class PlayerLevelUpPopup : BaseDialog
    {
        #region Private Serialized Variables

        [SerializeField] private GameObject animationOblects_;
        public UIButton okButton_;
        [SerializeField] private GameObject labels_;

        #region 1行目ラベル群

        [SerializeField] private UILabel topLabelTitle_;
        [SerializeField] private UILabel topLabelBefore_;
        [SerializeField] private UILabel topLabelArrow_;
        [SerializeField] private UILabel topLabelAfter_;

        #endregion // 1行目ラベル群

        #region 2行目ラベル群

        [SerializeField] private UILabel centerLabelTitle_;
        [SerializeField] private UILabel centerLabelBefore_;
        [SerializeField] private UILabel centerLabelArrow_;
        [SerializeField] private UILabel centerLabelAfter_;

        #endregion // 2行目ラベル群

        #region 3行目ラベル群

        [SerializeField] private UILabel bottomLabelTitle_;
        [SerializeField] private UILabel bottomLabelBefore_;
        [SerializeField] private UILabel bottomLabelArrow_;
        [SerializeField] private UILabel bottomLabelAfter_;

        #endregion // 3行目ラベル群

        [SerializeField] private Animator[] crackers_;

        /// <summary>
        /// Script id that PlayAvatarScript passes to the script engine.
        /// </summary>
        readonly int LevelUpAvatarMotionNum = AvatarBehaviourConst.Script_256;

        #endregion // Private Serialized Variables

        #region Private Members

        /// <summary>
        /// Local x range of the after-value labels' slide: they start at 150 and tween to 425 over
        /// 0.2 seconds.
        /// </summary>
        private readonly float aniamtionStartX = 150.0f;
        private readonly float animationEndX_ = 425.0f;
        private readonly float animationDuration = 0.2f;

        #endregion // Private Members

        #region Public Methods

        public static readonly string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/PlayerLevelUpPopup";

        public Action backButtonAction_;

        /// <summary>
        /// レベルアップポップアップ起動メソッド
        /// </summary>
        public void OpenLevelUpDialog(Action complete)
        {
            // Labels are filled before opening and the animated objects hidden, so nothing
            // animates until the open callback runs.
            SetUp();
            animationOblects_.SetActive(false);
            OpenDialog(() =>
                    {

                        if (complete != null)
                        {
                            complete();
                        }

                        animationOblects_.SetActive(true);
                        // クラッカーアニメーション
                        CrackerAnimaiton();
                        // ラベル出力アニメーション
                        LabelAnimation();
                    }, null
                   , false);
        }

        /// <summary>
        /// レベルアップポップアップ起動メソッド
        /// </summary>
        public void OpenLevelUpDialog()
        {
            // Same sequence as the overload above, without a caller callback.
            SetUp();
            animationOblects_.SetActive(false);
            OpenDialog(() =>
                    {
                        animationOblects_.SetActive(true);
                        // クラッカーアニメーション
                        CrackerAnimaiton();
                        // ラベル出力アニメーション
                        LabelAnimation();

                    }, null, false);
        }

        /// <summary>
        /// 確認ボタンを押した時に呼ばれるメソッド
        /// </summary>
        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            this.CloseDialog(null, null, false);
        }

        /// <summary>
        /// ハードウェアバック処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // backButtonAction_ must be set before the back key arrives, since it is called
            // without a null check. The close follows it.
            backButtonAction_();
            this.CloseDialog(null, null, false);
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// レイアウトの設定
        /// </summary>
        private void SetUp()
        {

            // Clearing first matters, because SetLabels places each value in the first row whose
            // title is empty. Leftovers from an earlier SetUp would push new values down or drop
            // them.
            AllLabelClear();
            if (DataManager.ResponseStageClose.PlayerRoseInfo.LpMax > 0)
            {
                // Rose values are increases, so before is the PlayerInfo value minus the rise. A
                // PlayerInfo LpMax of 120 with an LpMax rise of 10 shows 110 → 120.
                SetLabels(UpParam.PlayerLp, DataManager.ResponseStageClose.PlayerInfo.LpMax - DataManager.ResponseStageClose.PlayerRoseInfo.LpMax, DataManager.ResponseStageClose.PlayerInfo.LpMax);
            }
            // Rows follow this order, but skipped categories leave no gap: a friend-limit rise on
            // its own lands in the top row.
            if (DataManager.ResponseStageClose.PlayerRoseInfo.FriendLimit > 0)
            {
                SetLabels(UpParam.FriendLimit, DataManager.ResponseStageClose.PlayerInfo.FriendLimit - DataManager.ResponseStageClose.PlayerRoseInfo.FriendLimit, DataManager.ResponseStageClose.PlayerInfo.FriendLimit);
            }
            if (DataManager.ResponseStageClose.PlayerRoseInfo.AvatarInviteLimit > 0)
            {
                SetLabels(UpParam.AvatarLimit, DataManager.ResponseStageClose.PlayerInfo.AvatarInviteLimit - DataManager.ResponseStageClose.PlayerRoseInfo.AvatarInviteLimit, DataManager.ResponseStageClose.PlayerInfo.AvatarInviteLimit);
            }
        }

        /// <summary>
        /// ラベルに値をセットする
        /// </summary>
        private void SetLabels(UpParam upParam, int before, int after)
        {
            // 1にセット
            if (String.IsNullOrEmpty(topLabelTitle_.text))
            {
                // A row counts as free while its title text is empty. With all three rows taken a
                // value is ignored, though SetUp never makes more than three calls.
                topLabelTitle_.text = ConvertUpParamToTitle(upParam);
                topLabelBefore_.text = before.ToString();
                topLabelArrow_.text = "→";
                topLabelAfter_.text = after.ToString();
            }
            // 2にセット
            else if (String.IsNullOrEmpty(centerLabelTitle_.text))
            {
                centerLabelTitle_.text = ConvertUpParamToTitle(upParam);
                centerLabelBefore_.text = before.ToString();
                centerLabelArrow_.text = "→";
                centerLabelAfter_.text = after.ToString();
            }
            // 3にセット
            else if (String.IsNullOrEmpty(bottomLabelTitle_.text))
            {
                bottomLabelTitle_.text = ConvertUpParamToTitle(upParam);
                bottomLabelBefore_.text = before.ToString();
                bottomLabelArrow_.text = "→";
                bottomLabelAfter_.text = after.ToString();
            }
        }

        /// <summary>
        /// LvUpの内容をテキストに変換する
        /// </summary>
        private string ConvertUpParamToTitle(UpParam upParam)
        {
            switch (upParam)
            {
                case UpParam.PlayerLp:
                    return "体力の上限がUP!";
                case UpParam.FriendLimit:
                    return "フレンドの上限数がUP!";
                case UpParam.AvatarLimit:
                    return "センターガール勧誘可能数がUP!";
                default:
                    // Only three UpParam values exist, so this throw is reached only if the enum
                    // gains a member without a matching case.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// ラベルに値のセットをする前に全部の値を消す
        /// </summary>
        private void AllLabelClear()
        {
            // Clears every UILabel found under labels_; inactive ones are skipped by
            // GetComponentsInChildren's default. This way the free-row test in SetLabels starts
            // from empty titles.
            foreach (var label in labels_.GetComponentsInChildren<UILabel>())
            {
                label.text = string.Empty;
            }
        }

        /// <summary>
        /// 開くか判定
        /// </summary>
        /// <returns>開くならtrue    開かないならfalse</returns>
        public static bool CheckOpen()
        {
            // No response or no rose info means nothing to show. A Level of 0 also returns false,
            // as does a response where none of the three limits rose.
            if (DataManager.ResponseStageClose != null
                && DataManager.ResponseStageClose.PlayerRoseInfo != null)
            {
                if (DataManager.ResponseStageClose.PlayerRoseInfo.Level == 0)
                {
                    return false;
                }
                if (DataManager.ResponseStageClose.PlayerRoseInfo.LpMax <= 0 && DataManager.ResponseStageClose.PlayerRoseInfo.FriendLimit <= 0 && DataManager.ResponseStageClose.PlayerRoseInfo.AvatarInviteLimit <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// ラベルのアニメーション
        /// </summary>
        private void LabelAnimation()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Slide);
            topLabelAfter_.transform.localPosition = new Vector3(aniamtionStartX, topLabelAfter_.transform.localPosition.y, topLabelAfter_.transform.localPosition.z);
            centerLabelAfter_.transform.localPosition = new Vector3(aniamtionStartX, centerLabelAfter_.transform.localPosition.y, centerLabelAfter_.transform.localPosition.z);
            bottomLabelAfter_.transform.localPosition = new Vector3(aniamtionStartX, bottomLabelAfter_.transform.localPosition.y, bottomLabelAfter_.transform.localPosition.z);

            // The fade coroutine and the three slide tweens start together, so the after values
            // slide and fade in at the same time.
            StartCoroutine(FadeAnimation());
            topLabelAfter_.transform.DOLocalMoveX(animationEndX_, animationDuration);
            centerLabelAfter_.transform.DOLocalMoveX(animationEndX_, animationDuration);
            bottomLabelAfter_.transform.DOLocalMoveX(animationEndX_, animationDuration);
        }

        /// <summary>
        /// 徐々に出現させる
        /// </summary>
        private System.Collections.IEnumerator FadeAnimation()
        {
            // Starts fully transparent and raises alpha by 0.04 each frame, so the fade takes
            // about 25 frames whatever the frame length.
            float alpha = 0;
            Color col = new Color();

            // The colour is taken from the center label and applied to all three, so the top and
            // bottom labels take its RGB.
            col = centerLabelAfter_.color;
            col = new Color(col.r, col.g, col.b, alpha);
            topLabelAfter_.color = col;
            centerLabelAfter_.color = col;
            bottomLabelAfter_.color = col;
            while (true)
            {
                alpha += 0.04f;
                col = new Color(col.r, col.g, col.b, alpha);
                topLabelAfter_.color = col;
                centerLabelAfter_.color = col;
                bottomLabelAfter_.color = col;

                if (col.a >= 1)
                {
                    yield break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// クラッカーのアニメーション
        /// </summary>
        private void CrackerAnimaiton()
        {
            for (int i = 0; i < crackers_.Length; i ++)
            {
                // Every animator gets the same bool; with an empty array only the delayed sound
                // effect remains.
                crackers_[i].SetBool("New Trigger", true);
            }
            // Invoke finds the method by name, so renaming PlayCrackerSE breaks the 0.4-second
            // delayed sound.
            Invoke("PlayCrackerSE", 0.4f);
        }

        /// <summary>
        /// クラッカーのSEを鳴らす
        /// </summary>
        private void PlayCrackerSE()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Clacker);
        }

        /// <summary>
        /// アバタースクリプトを鳴らす
        /// </summary>
        private void PlayAvatarScript()
        {
            Valdezo.Debug.Log.Debug("LevelUpAvatarMotionNum");
            Valdezo.Scene.GameManager.Instance_.ScriptEngineCall(LevelUpAvatarMotionNum);
        }

        #endregion // Private Methods

        #region Private Enum

        /// <summary>
        /// どのレベル強化カテゴリかを判別
        /// </summary>
        private enum UpParam
        {
            PlayerLp,
            FriendLimit,
            AvatarLimit,
        }

        #endregion // Private Enum
    }
}
