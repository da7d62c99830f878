using System.Collections;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Scene.Gacha.PayGachaTop;

namespace Valdezo.Scene.Gacha.GachaResultDisplay
{
    /// <summary>
    /// Base of the gacha result screens: the draw-again buttons, the limit check and the way
    /// back into the draw animation.
    /// </summary>
    public abstract class GachaResultBase : DisplayBase
    {
        protected const string CACHE_KEY = "GachaResultBase";

        [SerializeField]
        protected GachaAnimationDisplay gachaAnimDisplay;

        [SerializeField]
        protected GachaDisplayObjectController DisplayObjCtl;

        [SerializeField]
        protected UIPanel popupBasePanel;

        [SerializeField]
        protected GameObject OneMoreButtonObj;

        [SerializeField]
        protected GameObject ManyMoreButtonObj;

        [SerializeField]
        protected UILabel needLuckStoneOne_;

        [SerializeField]
        protected UILabel needLuckStoneEleven_;

        protected PlayerData PlayerDataOnSever;

        /// <summary>Points one free draw costs.</summary>
        protected int UnitPrice;

        /// <summary>Lays out the drawn cards when the screen opens.</summary>
        protected abstract void OnActivateStart_Add();

        public override IEnumerator OnActivateStart()
        {
            DisplayObjCtl.InitializeObjects();
            if (Singleton<GachaParameter>.Instance.FreeGachaStatus != null)
            {
                UnitPrice = Singleton<GachaParameter>.Instance.FreeGachaStatus.Cost1;
            }
            OnActivateStart_Add();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            DisplayObjCtl.Initialize(GachaDisplayObjectController.ViewType.PayAndFreeResult);
            DisplayObjCtl.SetLuckStone(DataManager.PlayerData.StoneInfo.StoneCount);
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            DisplayObjCtl.InitializeObjects();
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// Shows the single draw-again button when true, the eleven-draw one otherwise.
        /// </summary>
        protected virtual void SetAnyMoreButton(bool is_active)
        {
            OneMoreButtonObj.SetActive(is_active);
            ManyMoreButtonObj.SetActive(!is_active);

            GachaStatus status = Singleton<GachaParameter>.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);
            if (status != null)
            {
                needLuckStoneOne_.text = status.Cost1.ToString();
                needLuckStoneEleven_.text = status.Cost11.ToString();
            }
        }

        protected void SetActiveButton()
        {
            OneMoreButtonObj.SetActive(true);
            ManyMoreButtonObj.SetActive(true);
        }

        protected void SetInActiveButton()
        {
            OneMoreButtonObj.SetActive(false);
            ManyMoreButtonObj.SetActive(false);
        }

        /// <summary>
        /// Opens the full-box popup and returns false when the costumes or the cards are at
        /// their limit.
        /// </summary>
        protected bool CheckGirlNumAndCostumeNum()
        {
            return CheckGirlNumAndCostumeNum(popupBasePanel.cachedGameObject);
        }

        /// <summary>
        /// The same check for any gacha screen, with the popup opened under popupBase.
        /// </summary>
        public static bool CheckGirlNumAndCostumeNum(GameObject popupBase)
        {
            PlayerInfo playerInfo = DataManager.PlayerData.PlayerInfo;
            if (playerInfo.CostumeLimit <= playerInfo.CostumeCount)
            {
                DialogsManager.CreateDialog<GachaCostumeNumOverPopup>(GachaCostumeNumOverPopup.PREFAB_PATH, popupBase).OpenDialog();
                return false;
            }
            if (playerInfo.CardLimit <= playerInfo.CardCount)
            {
                DialogsManager.CreateDialog<GachaGirlsNumOverPopup>(GachaGirlsNumOverPopup.PREFAB_PATH, popupBase).OpenDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Goes to the draw animation, which plays gachaAnimDisplay.GachaType.
        /// </summary>
        protected void StartGachaAnimation()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
        }
    }
}
