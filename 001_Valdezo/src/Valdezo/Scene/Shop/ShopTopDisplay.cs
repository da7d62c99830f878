using System.Collections;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Shop;
using Valdezo.Scene.Title;

namespace Valdezo.Scene.Shop
{
    /// <summary>
    /// The shop: stones to buy, and for stones a full LP recovery and more room for girls and
    /// costumes. An item the stones do not cover opens its dialog that leads to the stone list.
    /// </summary>
    public class ShopTopDisplay : DisplayBase
    {
        [SerializeField]
        private UIButton buyStoneButton_;
        [SerializeField]
        private UIButton lpRecoveryButton_;
        [SerializeField]
        private UIButton girlsFrameButton_;
        [SerializeField]
        private UIButton costumeFrameButton_;
        [SerializeField]
        private UIPanel dialogBase_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.ShopTop; }
        }

        public override IEnumerator OnActivateStart()
        {
            yield return StartCoroutine(ShopParameter.Instance_.LoadShopList());
        }

        public override IEnumerator OnActivateComplete()
        {
            EventDelegate.Set(buyStoneButton_.onClick, OnBuyStoneButton);
            EventDelegate.Set(lpRecoveryButton_.onClick, () =>
                OpenItemDialog<ShopDialogPhysicalHealing, ShopDialogPhysicalHealOnStone>(ShopDialogPhysicalHealing.PREFAB_PATH, ShopDialogPhysicalHealOnStone.PREFAB_PATH,
                    ShopParameter.Instance_.ShopInformation.LpFullRecoveryStone).setCallback(ExecHealing));
            EventDelegate.Set(girlsFrameButton_.onClick, () =>
                OpenItemDialog<ShopDialogGirlsFrameExtention, ShopDialogGirlsFrameOnStone>(ShopDialogGirlsFrameExtention.PREFAB_PATH, ShopDialogGirlsFrameOnStone.PREFAB_PATH,
                    ShopParameter.Instance_.ShopInformation.CardLimitStone));
            EventDelegate.Set(costumeFrameButton_.onClick, () =>
                OpenItemDialog<ShopDialogCostumeFrameExtention, ShopDialogCostumeFrameOnStone>(ShopDialogCostumeFrameExtention.PREFAB_PATH, ShopDialogCostumeFrameOnStone.PREFAB_PATH,
                    ShopParameter.Instance_.ShopInformation.CostumeLimitStone));
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// Goes to the stone list, or tells that no stone is on sale.
        /// </summary>
        private void OnBuyStoneButton()
        {
            if (ShopParameter.Instance_.ShopInformation.ProductCount == 0)
            {
                DialogsManager.CreateDialog<BuyLuckStoneEndPopup>(BuyLuckStoneEndPopup.PREFAB_PATH).OpenPopup();
                return;
            }
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopStoneList);
        }

        /// <summary>
        /// Opens the item's dialog when the stones cover its cost, its stone-lacking dialog
        /// otherwise, and gives it back.
        /// </summary>
        private ShopDialogBase OpenItemDialog<TEnough, TLack>(string enoughPath, string lackPath, int cost)
            where TEnough : ShopDialogBase where TLack : ShopDialogBase
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            ShopDialogBase dialog;
            if (DataManager.PlayerData.StoneInfo.StoneCount >= cost)
            {
                dialog = DialogsManager.CreateDialog<TEnough>(enoughPath, dialogBase_.cachedGameObject);
            }
            else
            {
                dialog = DialogsManager.CreateDialog<TLack>(lackPath, dialogBase_.cachedGameObject);
            }
            dialog.OpenDialog();
            return dialog;
        }

        /// <summary>
        /// The LP recovery dialog's confirm: recovers the LP in full for stones, then shows the LP
        /// after it.
        /// </summary>
        private void ExecHealing()
        {
            var request = new RequestShopLpfullrecovery();
            request.PaidStone = ShopParameter.Instance_.ShopInformation.LpFullRecoveryStone;
            ApiManager.Instance.ShopLpfullrecovery(request, () =>
            {
                ShopParameter.Instance_.RedrawDisplay();
                DialogsManager.CreateDialog<ShopDialogPhysicalHealing>(ShopDialogPhysicalHealing.PREFAB_PATH_END_DIALOG, dialogBase_.cachedGameObject).OpenDialog();
            });
        }
    }
}
