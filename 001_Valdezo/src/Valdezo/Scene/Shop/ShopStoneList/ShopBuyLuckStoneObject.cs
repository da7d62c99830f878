/*
 * One row of the luck-stone product list, and the purchase flow it starts. SetData fills the row
 * from its button status. Tapping runs PurcahseJudgment, which asks for age confirmation while no
 * birthday is registered, sends the entered birthday through the API, and then looks up the row's
 * product. A price check against the server may show a threshold alert before the purchase
 * sequencer runs. EndPurchase then announces the stones gained.
 */
using Valdezo.Dialog;
using Valdezo.Dialog.Shop;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Shop;
using System.Collections;
using UnityEngine;
using static Valdezo.Scene.CommonUI.Notifier;
using Valdezo.Purchase;
using Valdezo.Data;


namespace Valdezo.Scene.Shop.ShopStoneList
{

  
    public class ShopBuyLuckStoneObject : ScrollRowBase
    {

        [SerializeField]  public UILabel LuckStoneNumLabel;
        [SerializeField]  public UILabel PriceLabel;
        /// <summary>
        /// Backing field of ProductID; ShopStartPurchase matches it against ProductList.
        /// </summary>
        [SerializeField]  private string product_id;
        [SerializeField]  public GameObject BounusBatch;
        [SerializeField]  public UILabel BounusTextLabel;

        /// <summary>
        /// This starts as an empty ProductInfo, so it keeps a value even when no product matches.
        /// </summary>
        public ProductInfo ProductPurchaseInfo = new ProductInfo() ;

        PurchaseSequencer purchase;

        [SerializeField] public UIPanel dialog_base;
        /// <summary>
        /// When this is false, EndPurchase also shows a thank-you marquee.
        /// </summary>
        [SerializeField] public bool isDialog = true;



        public BuyLuckStoneButtonStatus status_ { get; set; }
        public string ProductID
        {
            get { return product_id; }
            set { product_id = value; }
        }

        public override Vector2 Size_
        {
            // Fixed row size of 827 by 180 for the scroll view.
            get { return new Vector2(827, 180); }
        }

        protected override void Start()
        {
            // Replaces any serialized panel with the one on the scene object named DialogBase. The
            // age dialogs are created under it, and it is handed to the purchase sequencer.
            dialog_base = GameObject.Find("DialogBase").GetComponent<UIPanel>();
            purchase = PurchaseParameter.Instance_.GetPurchaseSequencer ();
            StartCoroutine(LoadAsyncTextureCoroutine());
        }

        /// <summary>
        /// 非同期でテクスチャを取得する.
        /// </summary>
        public IEnumerator LoadAsyncTextureCoroutine()
        {

            yield break;
        }

        private void OpenPurchaseDialogAgeConfirm()
        {
            purchase.base_panel = dialog_base;


            // A value of 0 routes through the age dialogs; any other value goes straight to
            // ShopStartPurchase.
            if (ShopParameter.Instance_.ShopInformation.IsBirthdayRegist == 0)
            {

                MainSoundManager.Instance_.PlaySE("se_012_popupopen");

                var path = PurchaseDialogAgeConfirm.PREFAB_PATH;
                // PurchaseRegulation 1 in the last shop list response selects the alternate prefab
                // path.
                if (DataManager.ResponseShopList.PurchaseRegulation == 1)
                {
                    path = PurchaseDialogAgeConfirm.PREFAB_PATH_AFTER_CESA;
                }
                var dialog = DialogsManager.CreateDialog<PurchaseDialogAgeConfirm>(path, dialog_base.gameObject);
                // Continuing from the age confirmation opens the birthday input dialog.
                dialog.NextCallback = DisplayOnAgeInputConfirm;
                dialog.OpenDialog();
            }
            else
            {
                ShopStartPurchase();
            }
        }

        public void PurcahseJudgment()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            Debug.Log.Debug("-------- PurcahseJudgment ----------");
            OpenPurchaseDialogAgeConfirm();
        }

        /// <summary>
        /// 31歳以上だったらダイアログを閉じて再度購入する
        /// </summary>
        public void ReOpenPurcahseJudgment()
        {
            Debug.Log.Debug("-------- ReOpenPurcahseJudgment ----------");
            OpenPurchaseDialogAgeConfirm();
        }

        /// <summary>
        /// 31歳以上のユーザー向けの年齢変更ダイアログを表示
        /// </summary>
        public void DisplayOnAgeInputConfirm()
        {

            MainSoundManager.Instance_.PlaySE("se_012_popupopen");

            var dialog = DialogsManager.CreateDialog<PurchaseDialogAgeInputConfirm>(PurchaseDialogAgeInputConfirm.PREFAB_PATH, dialog_base.gameObject);
            // Going back reruns the age check, while confirming sends the birthday.
            dialog.BeforeCallback = ReOpenPurcahseJudgment;
            dialog.PurchaseCallback = ExecRegistBirthDay;
            dialog.OpenDialog();

        }

        public void ExecRegistBirthDay()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");

            // All three parts at zero counts as no entry. The flow restarts at PurcahseJudgment,
            // which reopens the age confirmation because the flag is still 0.
            if (ShopParameter.Instance_.BirthdayYear == 0 &&
                ShopParameter.Instance_.BirthdayMonth == 0 &&
                ShopParameter.Instance_.BirthdayDay == 0)
            {
                PurcahseJudgment();
                return; 
            }

            var request = new RequestPurchaseSetbirthday();

            request.BirthYear = ShopParameter.Instance_.BirthdayYear;
            request.BirthMonth = ShopParameter.Instance_.BirthdayMonth;
            request.BirthDay = ShopParameter.Instance_.BirthdayDay;

            Debug.Log.Debug("BirthYear : " + request.BirthYear);
            Debug.Log.Debug("BirthMonth : " + request.BirthMonth);
            Debug.Log.Debug("BirthDay : " + request.BirthDay);


            ApiManager.Instance.PurchaseSetbirthday(request, () =>
            {
                Debug.Log.Debug("ExecRegistBirthDay - ProfileSetbirthday Success !!!!!!!");


                // The flag is set locally, so later purchases skip the age dialogs until
                // ShopInformation is replaced.
                ShopParameter.Instance_.ShopInformation.IsBirthdayRegist = 1;

                ShopStartPurchase();

            });

        }


        public void ShopStartPurchase()
        {
            // A linear search by product ID in which the first match wins and the loop stops. If
            // nothing matches, the value set by SetData stays.
            foreach (var info in ShopParameter.Instance_.ShopInformation.ProductList)
            {
                if (info.ProductId == ProductID)
                {
                    ProductPurchaseInfo = info;
                    break;
                }
            }

            // Only a null assigned earlier, such as from SetData, stops here; a failed lookup does
            // not.
            if (ProductPurchaseInfo == null)
            {
                return;
            }

            CheckAlert();
        }

        private void CheckAlert()
        {
            var request = new RequestPurchaseCheckAlert();
            // The yen price is sent to the server, and its response decides whether a spending
            // alert is shown.
            request.PurchasePrice = ProductPurchaseInfo.PriceJpy;

            ApiManager.Instance.PurchaseCheckAlert(request, () =>
            {
                // AlertDisp 1 shows the threshold popup, and the purchase starts only from its
                // confirm action. Any other value starts the purchase at once.
                if (DataManager.ResponsePurchaseCheckAlert.AlertDisp == 1)
                {
                    var checkAlert = DialogsManager.CreateDialog<PurchaseOverThresholdAlertPopup>(PurchaseOverThresholdAlertPopup.PREFAB_PATH);
                    checkAlert.OpenDialog(DataManager.ResponsePurchaseCheckAlert.PurchaseThreshold, () =>
                    {
                        // EndPurchase is passed as the sequencer's completion callback.
                        purchase.StartPurchase(ProductPurchaseInfo, EndPurchase);
                    });
                }
                else
                {
                    purchase.StartPurchase(ProductPurchaseInfo, EndPurchase);
                }
            });
        }

        public void EndPurchase()
        {
            Debug.Log.Debug(" The End Of Purchase -> shopping register ");

            // The count shown is paid plus bonus; for example, 100 paid and 20 bonus gives 120.
            string text = string.Format(Localization.Get("Common_Notification_BuyStone"), ProductPurchaseInfo.PaidAmount + ProductPurchaseInfo.AdditionalAmount);
            CommonUIManager.Instance_.CommonNotification_.SendNotification(text, NotifyIconType.Info, GameManager.Displays.None);

            if (!isDialog)
            {
                var marque = CommonUIManager.Instance_.Marquee_;
                var text1 = new string[] { Localization.Get(Localization.Get("Shop_ThankyouPurchasing")) };
                marque.setMarqueeText(text1, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 0, 1266, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 3, 0, 34);
                marque.setActivate(true);
            }

            // The voice plays whether or not the row is in a dialog.
            MainSoundManager.Instance_.PlayVoice("vp_4");
        }


        /// <summary>
        /// Shows the stone count and the yen price of the product.
        /// </summary>
        public void ItemRegist(int luckStoneNum, int priceJpy)
        {
            // Sets only the two labels; ProductID, product info and the bonus badge are left
            // unchanged.
            LuckStoneNumLabel.text = luckStoneNum.ToString();
            PriceLabel.text = "￥" + priceJpy.ToString();
        }

        public void SetData()
        {
            // The same sum as in EndPurchase: paid plus bonus amounts.
            LuckStoneNumLabel.text = (status_.PaidAmount_+ status_.AdditionalAmount_).ToString();
            PriceLabel.text = "￥" + status_.PriceJpy_.ToString();

            // The ID and the product info both come from the status, so a purchase from this row
            // uses this row's product.
            ProductID = status_.ProductId_;

            ProductPurchaseInfo = status_.info_;

            // The bonus badge shows only for a product with a bonus, so a reused row drops it.
            if (status_.AdditionalAmount_ != 0)
            {
                // The badge text is the bonus count followed by a fixed suffix.
                BounusTextLabel.text = status_.AdditionalAmount_ + "個分お得♪";
                BounusBatch.SetActive(true);
            }
            else
            {
                BounusBatch.SetActive(false);
            }

        }
    }
}
