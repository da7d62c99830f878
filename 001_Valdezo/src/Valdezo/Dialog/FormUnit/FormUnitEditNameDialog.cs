/*
 * Lets the player rename the target deck held in FormUnitScene.tempDeckData and sends the new name
 * to the server. SetUp records the current name, shows it, and keeps the decide button off.
 * OnChangeInput turns the button on only for a non-empty name that differs from the recorded one.
 * OnClickDecision builds a RequestDeckUpdate that copies every other deck field unchanged. On the
 * response it either clears the Ngword flag and stays open, or stores the request into the temp
 * deck and closes with OnCloseEndAction.
 */
namespace Valdezo.Dialog.FormUnit
{
    using Valdezo.Debug;
    using Valdezo.Scene.FormUnit;
    using UnityEngine;

    public class FormUnitEditNameDialog : FormUnitDialogBase
    {
        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "FormUnit/FormUnitEditNameDialog";

        [SerializeField]
        private UILabel deckNameLabel_;

        [SerializeField]
        private UIButton decideButton_;

        private RequestDeckUpdate param_;

        /// <summary>
        /// Name as it was at SetUp; OnChangeInput compares against it so an unchanged name cannot
        /// be submitted.
        /// </summary>
        private string beforeString_;

        /// <summary>
        /// 初回セットアップ
        /// </summary>
        public override void SetUp()
        {
            this.beforeString_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.Name;

            this.deckNameLabel_.text = this.beforeString_;
            this.decideButton_.isEnabled = false;
        }

        private bool Valid()
        {
            if (this.deckNameLabel_ == null)
            {
                Valdezo.Debug.Log.Debug("FormUnitEditNameDialog label did not set");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Editor-only check: it returns at play time or while the object is inactive; otherwise
        /// Valid logs when the label is unassigned.
        /// </summary>
        private void OnValidate()
        {
            if (Application.isPlaying || !NGUITools.GetActive(this))
            {
                return;
            }
            if (!this.Valid())
            {
                return;
            }
        }



        /// <summary>
        /// Close acts as cancel here, so the rename is dropped and OnCloseEndAction is not run.
        /// </summary>
        public override void OnClickClose()
        {
            this.OnClickCancel();
        }

        public void OnClickDecision()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            this.ApiCallDeckUpdate();
        }

        private void ApiCallDeckUpdate()
        {
            // A new request is built on each decision, and the response callback reads this same
            // field to store it.
            this.param_ = new RequestDeckUpdate();
            this.param_.Name = this.deckNameLabel_.text;
            this.param_.DeckIndex = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.DeckIndex;
            this.param_.PlayerAvatarId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerAvatarId;
            this.param_.HeadPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.HeadPlayerCostumeId;
            this.param_.BodyPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.BodyPlayerCostumeId;
            this.param_.FootPlayerCostumeId = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.FootPlayerCostumeId;
            var index = 0;
            // The array is sized from the list count and filled in list order, so ids a, b, c give
            // a three-element array a, b, c.
            this.param_.PlayerCardIdList = new string[FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerCardIdList.Count];
            string each;
            foreach (var current in FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerCardIdList)
            {
                each = current;
                this.param_.PlayerCardIdList[index] = each;
                index ++;
            }
            
            ApiManager.Instance.DeckUpdate(this.param_, () =>
            {
                // When the server sets the Ngword flag, the flag is reset and the dialog stays
                // open without touching the temp deck, so the name can be edited and sent again.
                if(Valdezo.Data.DataManager.PlayerData.Ngword)
                { 
                    Valdezo.Data.DataManager.PlayerData.Ngword = false;
                }
                else 
                { 
                    FormUnitScene.tempDeckData.SetTargetDeckData(this.param_);

                    this.CloseDialog(this.OnCloseEndAction);
                }
            });

        }

        public void OnChangeInput()
        {
            // Example: with original name X, typing X or clearing the text disables the button,
            // and any other text enables it.
            if(this.deckNameLabel_.text == this.beforeString_ || string.IsNullOrEmpty(this.deckNameLabel_.text))
            {
                this.decideButton_.isEnabled = false;
            }
            else
            {
                this.decideButton_.isEnabled = true;
            }

        }


    }
}
