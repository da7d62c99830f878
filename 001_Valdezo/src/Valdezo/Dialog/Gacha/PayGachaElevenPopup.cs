/*
 * Fills in and drives the confirmation popup for an eleven-draw paid gacha. SetUp reads the status
 * of the gacha currently browsed on the paid gacha top display. It writes the converted 11-draw
 * description into both the confirm and shortage frames, and the 11-draw cost into three labels.
 * The confirm button closes the popup, and the close delegate then plays the OK sound and requests
 * 11 cards for that gacha's id. The buy button likewise closes first and then invokes
 * CallbackPurchase from the close delegate.
 */
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.PayGachaTop;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// PayGacha用11連の確認ダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class PayGachaElevenPopup : GachaPopupBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_Pay11ConfirmationPopup";

        /// <summary>
        /// ストーンを購入するボタン
        /// </summary>
        [SerializeField]
        private UIButton buyStoneButton_;

        /// <summary>
        /// 使用ストーン数表記 ボタン
        /// </summary>
        [SerializeField]
        private GameObject use_luckstone_button_label;

        /// <summary>
        /// 使用ストーン数表記 確認枠
        /// </summary>
        [SerializeField]
        private GameObject pratic_stone_num_label;

        /// <summary>
        /// 使用ストーン数表記 足りない枠
        /// </summary>
        [SerializeField]
        private GameObject shortage_stone_num_label;

        /// <summary>
        /// 詳細テキスト (確認枠)
        /// </summary>
        [SerializeField]
        private UILabel practicableDescription;

        /// <summary>
        /// 詳細テキスト (足りない枠)
        /// </summary>
        [SerializeField]
        private UILabel shortageDescription;

        public override void SetUp()
        {
            var gachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);

            // The same converted text goes to both frames, so the confirm frame and the shortage
            // frame read the same, whichever one is shown.
            var message = MessageConverter.ConvertSpecialTag(gachaStatus.Description11);
            practicableDescription.text = message;
            shortageDescription.text = message;

            // The cost is formatted once as a string and written to the button label and both
            // frames, so all three show the same stone count.
            var numberOfConsumedStones = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex).Cost11.ToString();
            use_luckstone_button_label.GetComponent<UILabel>().text = numberOfConsumedStones;
            pratic_stone_num_label.GetComponent<UILabel>().text = numberOfConsumedStones;
            shortage_stone_num_label.GetComponent<UILabel>().text = numberOfConsumedStones;
        }

        /// <summary>
        /// PayGacha11回の確認ポップアップ「はい」ボタンが押された時の処理
        /// </summary>
        public void PlayPayGachaElevenTimes()
        {
            Debug.Log.Debug("--- PlayPayGacha_11Times ---");
            // The draw is passed to CloseDialog as its completion delegate rather than called
            // directly, so the request is started from inside the close handling.
            CloseDialog(null, delegate
            {
                ExecPayGachaElevenTimes();
            });
        }

        /// <summary>
        /// PayGachaを11回引いた時の処理
        /// </summary>
        private void ExecPayGachaElevenTimes()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            Debug.Log.Debug("--- Exec Pay Gacha Eleven Animation ---");
            // Requests 11 cards with the flag set to false and hands OnCallbackToParent as the
            // result callback; the browsed index is read again here, when the button is pressed.
            GachaParameter.Instance.GetPayGachaCard(GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex).GachaId, 11, false, OnCallbackToParent);
        }

        /// <summary>
        /// 足りない枠の所持石購入ボタンが押された時の処理
        /// </summary>
        public void BuyLuckStone()
        {
            Debug.Log.Debug("----------- press Buy LuckStone ---");
            // CallbackPurchase runs only inside the close delegate, never while this popup is
            // still being handled.
            CloseDialog(null, delegate
            {
                CallbackPurchase.Invoke();
            });
        }
    }
}
