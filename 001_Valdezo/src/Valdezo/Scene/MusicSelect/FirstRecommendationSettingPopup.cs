/*
 * Recommended-settings dialog shown on first launch. Initialize must run first: it stores the
 * decided and canceled callbacks and hides the animation object. It also loads three textures
 * under id 20, maps an effect-level type to a localized setting name, and records a browse history
 * entry under the same id. StartPopUpAnimation later activates the animation object. The decision
 * button plays the OK sound and closes with the decided callback, while cancel and the hardware
 * back key close with the canceled callback.
 */
using UnityEngine;
using Valdezo.Dialog;

namespace Valdezo.Scene.MusicSelect
{
    /// <summary>
    /// 初回起動時の推奨設定ダイアログ
    /// </summary>
    public class FirstRecommendationSettingPopup : BaseDialog
    {
        [SerializeField]
        private Animator popupAnimation_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher puchiGirlTexture_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher messageTexture_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher explanationTexture_;
        [SerializeField]
        private UILabel settingLabel_;

        private System.Action DecidedAction_ = null;
        private System.Action CanceledAction_ = null;

        public void Initialize(int type, System.Action decidedAction = null, System.Action canceledAction = null)
        {
            DecidedAction_ = decidedAction;
            CanceledAction_ = canceledAction;

            // The animator's object stays inactive until StartPopUpAnimation, so the animation
            // does not play during setup.
            popupAnimation_.gameObject.SetActive(false);

            // One id is shared by all three textures and the history entry below.
            int id = 20;
            puchiGirlTexture_.LoadTexture(id.ToString());
            messageTexture_.LoadTexture(id.ToString());
            explanationTexture_.LoadTexture(id.ToString());

            string setting = string.Empty;

            // Types 1 to 4 map to VeryLight, Light, Standard and HighSpec.
            switch (type)
            {
                case 1:
                    setting = "FirstPopup_MusicSelect_Setting_VeryLight";
                    break;
                case 2:
                    setting = "FirstPopup_MusicSelect_Setting_Light";
                    break;
                case 3:
                    setting = "FirstPopup_MusicSelect_Setting_Standard";
                    break;
                case 4:
                    setting = "FirstPopup_MusicSelect_Setting_HighSpec";
                    break;
                // Any other type, for example 0 or 5, logs an error and falls back to the
                // VeryLight text.
                default:
                    Valdezo.Debug.Log.Error("EffectLevel was not found.");
                    setting = "FirstPopup_MusicSelect_Setting_VeryLight";
                    break;
            }

            // The localized setting name is wrapped in Japanese corner brackets, for example "「" +
            // text + "」".
            settingLabel_.text = "「" + Localization.Get(setting) + "」";

            Utility.BrowseUtility.AddHistory(id, Utility.Browse.FirstPopup);
        }

        public void StartPopUpAnimation()
        {
            popupAnimation_.gameObject.SetActive(true);
        }

        //戻るボタンキー対応
        public override void TouchBackButtonOnHard()
        {
            // The back key takes the same path as the cancel button, including its callback.
            OnCancelButton();
        }
        public void OnDecisionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog(DecidedAction_);
        }
        public void OnCancelButton()
        {
            // Unlike the decision path, no sound plays here.
            CloseDialog(CanceledAction_, null, true);
        }
    }
}
