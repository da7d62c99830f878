/*
 * Dialog that builds a recommended deck for one chosen colour and stores it into
 * FormUnitScene.tempDeckData; no API call is made here. The colour buttons form a single-choice
 * group held in autoAttribute_. Two toggles decide whether costumes and girls come from the
 * recommendation or stay as in the current deck. SetUp selects pink and turns both toggles on. The
 * decide button is enabled only while a colour is set and at least one toggle is on. On decision
 * the request is built, stored as the target deck, and the dialog closes with OnCloseEndAction.
 */
namespace Valdezo.Scene.FormUnit.Dialog
{
    using Valdezo.Data;
    using Valdezo.Dialog.FormUnit;
    using Valdezo.Utility;
    using DataManager = Valdezo.Data.DataManager;

    [UnityEngine.DisallowMultipleComponent]
    public class FormUnitColorOrderSortDialog : FormUnitDialogBase
    {
        [UnityEngine.SerializeField]
        private UISprite costumeCheckBox_;

        [UnityEngine.SerializeField]
        private UISprite girlCheckBox_;

        [UnityEngine.SerializeField]
        private UISprite pinkCheck_;

        [UnityEngine.SerializeField]
        private UISprite orangeCheck_;

        [UnityEngine.SerializeField]
        private UISprite yellowCheck_;

        [UnityEngine.SerializeField]
        private UISprite greenCheck_;

        [UnityEngine.SerializeField]
        private UISprite blueCheck_;

        [UnityEngine.SerializeField]
        private UIButton decideButton_;

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitColorOrderSortDialog";

        /// <summary>
        /// Currently chosen colour; None means no choice and keeps the decide button off.
        /// </summary>
        private ValdezoAttribute autoAttribute_ = ValdezoAttribute.None;

        /// <summary>
        /// True takes the costume ids from the recommendation; false keeps the three costume ids of
        /// the current deck.
        /// </summary>
        private bool costumeActive;

        /// <summary>
        /// True takes the card ids from the recommendation; false copies the current deck's cards
        /// over them.
        /// </summary>
        private bool girlActive;

        private RequestDeckUpdate param_;

        /// <summary>
        /// 初回セットアップ
        /// </summary>
        public override void SetUp()
        {
            // All colour marks and the decide button start off, so only the default mark set below
            // ends up shown.
            this.pinkCheck_.enabled = false;
            this.orangeCheck_.enabled = false;
            this.yellowCheck_.enabled = false;
            this.greenCheck_.enabled = false;
            this.blueCheck_.enabled = false;
            this.decideButton_.isEnabled = false;

            //無効色更新
            disableOtherColorCheck();

            // The earlier call clears a mark only when autoAttribute_ was already set, as on a
            // second SetUp; pink then becomes the default with both toggles on.
            this.autoAttribute_ = ValdezoAttribute.Pink; 
            this.pinkCheck_.enabled = true;
            this.costumeActive = true;
            this.costumeCheckBox_.gameObject.SetActive(this.costumeActive);
            this.girlActive = true;
            this.girlCheckBox_.gameObject.SetActive(this.girlActive);
            // With pink set and both toggles on, this enables the decide button.
            this.CheckDecideButtonActive();

        }

        public void OnClickDecision()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            this.CreateRequestParamBySortOrder();
            // The built request replaces the target deck directly, and nothing is sent to the
            // server here.
            FormUnitScene.tempDeckData.SetTargetDeckData(param_);

            this.CloseDialog(this.OnCloseEndAction);
        }

        /// <summary>
        /// Close acts as cancel, so no deck is built or stored.
        /// </summary>
        public override void OnClickClose()
        {
            this.OnClickCancel();
        }

        /// <summary>
        /// Hides only the mark of the colour currently in autoAttribute_, so callers run it before
        /// assigning the new colour. With None, nothing changes.
        /// </summary>
        private void disableOtherColorCheck()
        {
            if (this.autoAttribute_ != ValdezoAttribute.None)
            {
                switch (this.autoAttribute_)
                {
                    case ValdezoAttribute.Pink:
                        this.pinkCheck_.enabled = false;
                        break;
                    case ValdezoAttribute.Orange:
                        this.orangeCheck_.enabled = false;
                        break;
                    case ValdezoAttribute.Yellow:
                        this.yellowCheck_.enabled = false;
                        break;
                    case ValdezoAttribute.Green:
                        this.greenCheck_.enabled = false;
                        break;
                    case ValdezoAttribute.Blue:
                        this.blueCheck_.enabled = false;
                        break;
                }
            }
        }


        public void OnClickColorPink()
        {
            // Clicking the colour already chosen returns early, with no sound and no change.
            if (this.autoAttribute_ == ValdezoAttribute.Pink)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            // Must run before the assignment below, or the previous colour's mark would stay shown
            // next to the new one.
            this.disableOtherColorCheck();
            this.autoAttribute_ = ValdezoAttribute.Pink;
            this.pinkCheck_.enabled = true;
            this.CheckDecideButtonActive();
        }

        public void OnClickColorOrange()
        {
            if (this.autoAttribute_ == ValdezoAttribute.Orange)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            this.disableOtherColorCheck();
            this.autoAttribute_ = ValdezoAttribute.Orange;
            this.orangeCheck_.enabled = true;
            this.CheckDecideButtonActive();
        }

        public void OnClickColorYellow()
        {
            if (this.autoAttribute_ == ValdezoAttribute.Yellow)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            this.disableOtherColorCheck();
            this.autoAttribute_ = ValdezoAttribute.Yellow;
            this.yellowCheck_.enabled = true;
            this.CheckDecideButtonActive();

        }
        public void OnClickColorGreen()
        {
            if (this.autoAttribute_ == ValdezoAttribute.Green)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            this.disableOtherColorCheck();
            this.autoAttribute_ = ValdezoAttribute.Green;
            this.greenCheck_.enabled = true;
            this.CheckDecideButtonActive();

        }
        public void OnClickColorBlue()
        {
            if (this.autoAttribute_ == ValdezoAttribute.Blue)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            this.disableOtherColorCheck();
            this.autoAttribute_ = ValdezoAttribute.Blue;
            this.blueCheck_.enabled = true;
            this.CheckDecideButtonActive();

        }


        /// <summary>
        /// A set colour with either toggle on gives enabled. A set colour with both toggles off, or
        /// no colour at all, gives disabled.
        /// </summary>
        private void CheckDecideButtonActive()
        {
            if (this.autoAttribute_ != ValdezoAttribute.None)
            {
                if (!this.costumeActive && !this.girlActive)
                    this.decideButton_.isEnabled = false;
                else
                    this.decideButton_.isEnabled = true;
            }
            else
            {
                this.decideButton_.isEnabled = false;
            }

        }


        public void OnClickCostume()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            // Each click flips the flag. Example: with both on, a costume click leaves costume off
            // and girl on, so the button stays enabled; a girl click then turns it off.
            costumeActive = !this.costumeActive;
            this.costumeCheckBox_.gameObject.SetActive(this.costumeActive);
            this.CheckDecideButtonActive();
        }

        public void OnClickGirl()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            this.girlActive = !this.girlActive;
            this.girlCheckBox_.gameObject.SetActive(this.girlActive);
            this.CheckDecideButtonActive();
        }

        private void CreateRequestParamBySortOrder()
        {
            // This DeckInfo is replaced at once by the factory result.
            var deckInfo = new DeckInfo(null);
            var factory = new DeckInfoFactory();
            
            //色ごとにパネルデータ取得
            deckInfo = factory.CreateRecommendDeck(this.autoAttribute_, this.girlActive, this.costumeActive);

            //衣装
            if (!this.costumeActive)
            {
                // Without costumes chosen, the recommended costume ids are overwritten by the
                // current deck's head, body and foot ids.
                deckInfo.HeadPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.HeadPlayerCostumeId;
                deckInfo.BodyPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.BodyPlayerCostumeId;
                deckInfo.FootPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.FootPlayerCostumeId;
            }

            //キャラ
            if (!girlActive)
            {
                // Copies by index up to the current deck's card count. The recommended list must
                // be at least that long, since an index past its end would throw.
                for (int i = 0, len = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerCardIdList.Count; i < len; i++)
                {
                    deckInfo.PlayerCardIdList[i] = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerCardIdList[i];
                }
            }

            // Deck index and name always come from the current deck, whatever the toggles.
            deckInfo.DeckIndex = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.DeckIndex;
            deckInfo.Name = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.Name;
            
            //デッキ名が空の時のみデフォルト名をBBの文字列挿入後の値でセットする
            if (string.IsNullOrEmpty(deckInfo.Name))
            {
                //BBの文字列挿入後のデフォルト文言
                deckInfo.Name = string.Format(Localization.Get("FormUnit_Default_DeckName"), deckInfo.DeckIndex);
            }

            //設定値でパラメータの初期化
            this.param_ = new RequestDeckUpdate();
            // Every request field is copied from deckInfo. For example, an empty current name at
            // deck index 2 reaches here as the localized default formatted with 2.
            this.param_.DeckIndex = deckInfo.DeckIndex;
            this.param_.PlayerAvatarId = deckInfo.PlayerAvatarId;
            this.param_.Name = deckInfo.Name;
            this.param_.HeadPlayerCostumeId = deckInfo.HeadPlayerCostumeId;
            this.param_.BodyPlayerCostumeId = deckInfo.BodyPlayerCostumeId;
            this.param_.FootPlayerCostumeId = deckInfo.FootPlayerCostumeId;
            // Card ids go into a new array of the same length, in order.
            this.param_.PlayerCardIdList = new string[deckInfo.PlayerCardIdList.Count];
            for (int i = 0; i < deckInfo.PlayerCardIdList.Count; i++)
            {
                this.param_.PlayerCardIdList[i] = deckInfo.PlayerCardIdList[i];
            }
        }
    }
}
