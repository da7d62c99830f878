/*
 * Asks the player to confirm an evolution, showing one or two card icons with optional warning
 * labels. Initialize stores the decide and cancel callbacks, shows the warnings, and fills either
 * the single icon or the double slots through MaterialGirlIconBuilder. Deciding runs its callback,
 * plays the OK sound and closes. Cancelling and the hardware back button both close and hand over
 * the cancel callback.
 */
using Valdezo.Dialog;
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup
{
    public class EvolutionConfirmationPopup :BaseDialog
    {
        [SerializeField]
        private MaterialGirlIcon singleIcon_;

        [SerializeField]
        private List<MaterialGirlIcon> doubleIcon_;

        [SerializeField]
        private UISprite decisionButton_;

        [SerializeField]
        private UILabel decisionLabel_;

        [SerializeField]
        private UISprite cancelButton_;

        [SerializeField]
        private UILabel cancelLabel_;

		[SerializeField]
		private UILabel alreadyOwn_;

		[SerializeField]
		private UILabel notLevelOne_;

		/// <summary>
		/// Either callback may be null; the decide callback is null-checked before use, and the
		/// cancel callback is passed straight to CloseDialog.
		/// </summary>
		private Action DecidedAction_ = null;
        private Action CanceledAction_ = null;

        /// <summary>
        /// 派生クラスの生成はInstanciateGameObjectで直接生成する為、Start()にて処理を入力する事。
        /// </summary>
        public void Initialize(List<PlayerCardInfo> evolveIconList, bool isAlreadyOwn, bool isNotLevelOne, Action decidedAction, Action canceledAction = null)
        {
            this.DecidedAction_ = decidedAction;
            this.CanceledAction_ = canceledAction;

			//暫定対応
			if (isNotLevelOne)
			{
				// Only switched on here; when a flag is false the label keeps whatever state it
				// already had.
				this.notLevelOne_.gameObject.SetActive(true);
			}

			if (isAlreadyOwn)
			{
				this.alreadyOwn_.gameObject.SetActive(true);
			}

			// When both warnings show, they are stacked at Y 170 and Y 130.
			if (isNotLevelOne)
			{
				if (isAlreadyOwn)
				{
					//文章が重複するとフォントが大きくなるため調整
					this.alreadyOwn_.transform.localPosition = new Vector3(0.0f, 170.0f, 0.0f);
					this.notLevelOne_.transform.localPosition = new Vector3(0.0f, 130.0f, 0.0f);
				}
			}
			

			//1枚
			if (evolveIconList.Count == 1)
            {
                // An empty list matches neither branch, so no icon visibility changes.
                this.singleIcon_.gameObject.SetActive(true);
                for (int i = 0; i < this.doubleIcon_.Count; i++)
                {
                    this.doubleIcon_[i].gameObject.SetActive(false);
                }

                this.singleIcon_.PlayerCardInfo_ = evolveIconList[0];
                // Levels show only when the not-level-one warning appears without the
                // already-owned one. The last argument asks for the reflection, which the builder
                // still limits by rarity.
                MaterialGirlIconBuilder.SetIconInformation(this.singleIcon_, false, isNotLevelOne && !isAlreadyOwn, null, null, null, false, true);
            }
            else if (evolveIconList.Count >= 2)
            {
                this.singleIcon_.gameObject.SetActive(false);
                for (int i = 0; i < this.doubleIcon_.Count; i++)
                {
                    this.doubleIcon_[i].gameObject.SetActive(true);
                }

                // Cards beyond the number of slots are ignored, and slots beyond the number of
                // cards are activated without being rebuilt.
                for (int i = 0; i < evolveIconList.Count; i++)
                {
                    if (i < this.doubleIcon_.Count)
                    {
                        this.doubleIcon_[i].PlayerCardInfo_ = evolveIconList[i];
                        MaterialGirlIconBuilder.SetIconInformation(this.doubleIcon_[i], false, isNotLevelOne && !isAlreadyOwn, null, null, null, false, true);
                    }
                }
            }
        }

        //BackButton
        public override void TouchBackButtonOnHard()
        {
            base.CloseDialog(this.CanceledAction_);
            return;
        }

        //実行
        public void OnDecisionButton()
        {
            // The callback runs before the dialog closes, and CloseDialog receives null, so the
            // cancel callback is not triggered.
            if (this.DecidedAction_ != null)
            {
                this.DecidedAction_();
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            base.CloseDialog(null, null, false);
        }

        //キャンセル
        public void OnCancelButton()
        {
            base.CloseDialog(this.CanceledAction_);
            return;
        }

		
    }
}
