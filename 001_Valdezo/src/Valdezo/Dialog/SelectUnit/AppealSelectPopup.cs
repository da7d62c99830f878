/*
 * Shows a popup of costume cells for an appeal selection, lets the player tick cells and toggle an
 * automatic mode, and hands the result to a callback supplied by the caller. OpenDialog stores the
 * deck id and the callback, wires the close, decision and automatic buttons, and then fills each
 * cell. Each cell is filled from the costume id at the same index and from any earlier selection.
 * Every cell tap flips that cell's checked state and recounts the checked cells, and the decision
 * button is enabled only while two or fewer are checked. Confirming builds one entry per cell,
 * sends it with the automatic-switch state and closes the dialog, which clears the permit flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;

namespace Valdezo.Dialog.SelectUnit
{
    /// <summary>
    /// アピール：衣装選択ポップアップのクラスです
    /// </summary>
    public class AppealSelectPopup : BaseDialog
    {	
        /// <summary>
        /// アピール：衣装選択　オブジェクト
        /// </summary>
        [Serializable]
        public class AppealSellObject
        {
            /// <summary>
            /// Position sent back with this cell's selection state when the player confirms.
            /// </summary>
            public CostumePosition CostumePositon_;
            /// <summary>
            /// Filled per index by SetAppealSellData; a null or empty id makes the cell count as
            /// unselected on confirm, whatever its checked flag.
            /// </summary>
            public string PlayerCostumeId_;
            public GameObject OnSwitchObj_;
            public GameObject OffSwitchObj_;
            public UILabel NameLabel_;
            public UILabel EffectLabel_;
            public UILabel TimingLabel_;
            public UIEventTrigger EventTrigger_;
			public Valdezo.Scene.Costume.MaterialCostumeIcon costumeIcon_;
            private bool checkingFlg_;
            /// <summary>
            /// Setting this also restyles the cell. Checked shows the On object and white labels
            /// and icon. Unchecked shows the Off object and the dimmed color from ConvertColor(255,
            /// 255, 255, 100). Reading it returns only the stored flag.
            /// </summary>
            public bool CheckingFlg_
            {
                get { return checkingFlg_; }
                set
                {
                    checkingFlg_ = value;
                    if (checkingFlg_)
                    {
                        NameLabel_.color = Color.white;
                        EffectLabel_.color = Color.white;
                        TimingLabel_.color = Color.white;
                        costumeIcon_.CachedWidget_.color = Color.white;
                        Utility.Utility.ActiveObject(OnSwitchObj_);
                        Utility.Utility.DeactiveObject(OffSwitchObj_);
                    }
                    else
                    {
                        NameLabel_.color   = Utility.Utility.ConvertColor(255, 255, 255, 100);
                        EffectLabel_.color = Utility.Utility.ConvertColor(255, 255, 255, 100);
                        TimingLabel_.color = Utility.Utility.ConvertColor(255, 255, 255, 100);
                        costumeIcon_.CachedWidget_.color = Utility.Utility.ConvertColor(255, 255, 255, 100);
                        Utility.Utility.DeactiveObject(OnSwitchObj_);
                        Utility.Utility.ActiveObject(OffSwitchObj_);
                    }
                }
            }
        }

        /// <summary>
        /// アピールスキル部分のUIオブジェクトリストです
        /// </summary>
        [SerializeField]
        private List<AppealSellObject> appealCellList_ = new List<AppealSellObject>();

        /// <summary>
        /// 自動アピールオンオフボタン
        /// </summary>
        [SerializeField]
        private ToggleSwitch automaticButton_;

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        [SerializeField]
        private UIButton closeButton_;

        /// <summary>
        /// 決定ボタン
        /// </summary>
        [SerializeField]
        private UIButton decisionButton_;

        /// <summary>
        /// Deck id kept from OpenDialog and copied into the AppealSelectData sent on confirm.
        /// </summary>
        private string playerDeckId_;

        /// <summary>
        /// Callback stored by SetDecisionButton(Action) and invoked on each successful confirm.
        /// </summary>
        private Action<AppealSelectData> sendDataAction_;

        /// <summary>
        /// フラグで決定ボタンを有効化かどうかの判定するプロパティです
        /// </summary>
        private bool isAllPermit
        {
            set
            {
                isFlagWithInNum_ = value;
            }
            get
            {
                // Only forwards isFlagWithInNum_; both names hold the same state, which
                // SetAppealSellData and each cell tap recompute.
                if (this.isFlagWithInNum_)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True while the checked-cell count is within the limit of 2; set back to false when the
        /// dialog finishes closing.
        /// </summary>
        private bool isFlagWithInNum_ = false;

        /// <summary>
        /// 外から呼び出すDialog開く待ち
        /// </summary>
        /// <param name="playerDeckId"></param>
        /// <param name="appealPlayerCostumeIdArray"></param>
        /// <param name="dataSendAction"></param>
        public void OpenDialog(string playerDeckId, string[] appealPlayerCostumeIdArray, AppealSelectData appealSelectData, Action<AppealSelectData> dataSendAction)
        {
            playerDeckId_ = playerDeckId;

            SetCloseButton();

            // The callback must be stored before SetAppealSellData runs, because that step
            // refreshes the button through the parameterless overload, which reuses
            // sendDataAction_.
            SetDecisionButton(dataSendAction);

            SetAutomaticButton(appealSelectData);

            // Cells are filled last; this ends by recomputing the permit flag, so the decision
            // button starts in a state that matches the restored selections.
            SetAppealSellData(appealPlayerCostumeIdArray, appealSelectData);

            // ダイアログを開く
            base.OpenDialog();
        }


        /// <summary>
        /// 閉じるボタンをセットアップします
        /// </summary>
        private void SetCloseButton()
        {
            // EventDelegate.Set replaces the listeners already on the button, so reopening the
            // dialog does not stack handlers.
            EventDelegate.Set(closeButton_.onClick, CloseButtonDelegateMethod);
        }

        /// <summary>
        /// 決定ボタンをセットアップ
        /// </summary>
        private void SetDecisionButton()
        {
            // Re-applies the current permit state to the decision button and keeps the stored
            // callback.
            SetDecisionButton(sendDataAction_);
        }

        /// <summary>
        /// 決定ボタンをセットアップ
        /// </summary>
        private void SetDecisionButton(Action<AppealSelectData> dataSendAction)
        {
            sendDataAction_ = dataSendAction;

            // The enabled state is copied from the permit flag at call time, so this has to run
            // again after every change in selections.
            decisionButton_.isEnabled = isAllPermit;
            EventDelegate.Set(decisionButton_.onClick, DecisionButtonDelegateMethod);
        }

        /// <summary>
        /// 自動アピール決定を初期化します
        /// </summary>
        private void SetAutomaticButton(Valdezo.Data.AppealSelectData appealSelectData)
        {
            bool isAutomatic = false;
            // With no earlier selection the switch starts off.
            if (appealSelectData != null && appealSelectData.IsAutoMode_)
            {
                isAutomatic = true;
            }
            else
            {
                isAutomatic = false;
            }
            automaticButton_.SetUp(isAutomatic, AutomaticButtonDelegateMethod);
        }

        /// <summary>
        /// 自動アピールボタンのデリゲートメソッドです
        /// </summary>
        private void AutomaticButtonDelegateMethod(ToggleSwitch currentToggle)
        {
            if (currentToggle == null)
            {
                return;
            }

            // The toggle does not flip itself: this handler flips it and then picks the sound from
            // the new state, the OK sound for on and the cancel sound for off.
            currentToggle.Change(!currentToggle.IsSwitchState_);
            if (currentToggle.IsSwitchState_)
            {
                MainSoundManager.Instance_.PlaySE("se_001_ok");
            }
            else
            {
                MainSoundManager.Instance_.PlaySE("se_002_cancel");
            }
        }
        
        /// <summary>
        /// アピール衣装データに必要な情報をセットアップします
        /// </summary>
        /// <param name="appealPlayerCostumeIdArray">Appeal player costume identifier array.</param>
        private void SetAppealSellData(string[] appealPlayerCostumeIdArray, AppealSelectData appealSelectData)
        {
            // Cell i is paired with the costume id at index i of the array. A null cell is skipped
            // and gets no tap handler.
            for (int i = 0; i < this.appealCellList_.Count; i++)
            {
                AppealSellObject celler = this.appealCellList_[i];
                if (celler == null)
                {
                    continue;
                }

                // Lookups chain from costume to costume skill to blow skill at the costume's skill
                // level. A null at any step leaves the later ones null, and the cell then shows ー
                // placeholders.
                PlayerCostumeInfo playerCostume     = FindData.GetPlayerCostumeInfo(Utility.Utility.FindByOrder(appealPlayerCostumeIdArray, i));
                MasterCostumeSkill costumeSkill     = null;
                MasterBlowSkill blowSkill           = null;
                if (playerCostume != null)
                {
                    costumeSkill = FindData.GetMasterCostumeSkill(playerCostume.CostumeInfo.CostumeId);
                }

                if (costumeSkill != null)
                {
                    blowSkill = FindData.GetMasterBlowSkill(costumeSkill.Blow_skill_id, playerCostume.CostumeInfo.BlowSkillLevel);
                }

                celler.PlayerCostumeId_ = Utility.Utility.FindByOrder(appealPlayerCostumeIdArray, i);

                if (appealSelectData != null)
                {
                    // Restores the earlier selection for the same index. With no earlier data
                    // every cell starts unchecked, and the property setter restyles the cell
                    // either way.
                    if (appealSelectData.FindIsCostumeDataList(i).IsSelect_)
                    {
                        celler.CheckingFlg_ = true;
                    }
                    else
                    {
                        celler.CheckingFlg_ = false;
                    }
                }
                else
                {
                    celler.CheckingFlg_ = false;
                }

                if(playerCostume != null)
                {
                    celler.NameLabel_.text = playerCostume.MasterCostume.Name;
                }
                else
                {
                    celler.NameLabel_.text = "ー";
                }

                if (blowSkill != null)
                {
                    celler.EffectLabel_.text = Localization.Get("Caption_Skill_Effect") + blowSkill.GetEffectText();
                    celler.TimingLabel_.text = Localization.Get("Caption_Skill_Term") + blowSkill.GetTermText();
                }
                else
                {
                    celler.EffectLabel_.text = Localization.Get("Caption_Skill_Effect") + "ー";
                    celler.TimingLabel_.text = Localization.Get("Caption_Skill_Term") + "ー";
                }

                // The icon object is shown only when a costume was found. It is then filled
                // through MaterialCostumeIconBuilder with no special status.
                if (playerCostume != null)
                {
                    celler.costumeIcon_.CachedWidget_.cachedGameObject.SetActive(true);
                    celler.costumeIcon_.PlayerCostumeInfo_ = playerCostume;
                    Valdezo.Scene.Costume.MaterialCostumeIconBuilder.SetIconInformation(celler.costumeIcon_ ,
                                                                                     Valdezo.Scene.Costume.MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial,
                                                                                     false,
                                                                                     false,
                                                                                     null);
                }
                else
                {
                    celler.costumeIcon_.CachedWidget_.cachedGameObject.SetActive(false);
                }

                // The handler is bound by its method name, so renaming AppealSellDelegateMethod
                // breaks the link. The tapped cell is identified later through
                // UIEventTrigger.current.
                Utility.Utility.AddEventDelegateOnce(
                    celler.EventTrigger_.onClick,
                    new EventDelegate(this, "AppealSellDelegateMethod"));
            }
            // Example: with 3 cells restored as checked, the count 3 exceeds 2, the flag becomes
            // false and the decision button is disabled.
            isFlagWithInNum_ = IsCheckFlgWithinNumAppealSellList(2);
            SetDecisionButton();
        }

        /// <summary>
        /// アピール衣装の選択状態に変更イベントを発生させた時の処理
        /// </summary>
        private void AppealSellDelegateMethod()
        {
            // All cells share this one handler, so the tapped cell is found by matching its
            // trigger against the one NGUI reports as current.
            UIEventTrigger trigger = UIEventTrigger.current;
            if (trigger == null)
            {
                return;
            }

            // 選択したアピールセルを取得
            AppealSellObject currentCeller = null;
            foreach (AppealSellObject celler in this.appealCellList_)
            {
                if (celler == null)
                {
                    continue;
                }

                if (celler.EventTrigger_ == trigger)
                {
                    currentCeller = celler;
                    break;
                }
            }

            // イベントを発生させたものが何かリストにない場合
            if (currentCeller == null)
            {
                return;
            }

            // A third cell can still be checked; the limit is enforced only by disabling the
            // decision button below.
            currentCeller.CheckingFlg_ = !(currentCeller.CheckingFlg_);
            MainSoundManager.Instance_.PlaySE("se_013_selection");

            isFlagWithInNum_ = IsCheckFlgWithinNumAppealSellList(2);
            SetDecisionButton();
        }

        /// <summary>
        /// アピールセル選択状態に変更できる回数以内か確認するメソッド
        /// </summary>
        /// <returns><c>true</c>, if check flg within number appeal sell list was ised, <c>false</c> otherwise.</returns>
        /// <param name="num">Number.</param>
        private bool IsCheckFlgWithinNumAppealSellList(int num)
        {
            // A missing list counts as not permitted.
            if (this.appealCellList_ == null)
            {
                return false;
            }

            int existenceNum = 0;
            foreach (AppealSellObject celler in this.appealCellList_)
            {
                if (celler == null)
                {
                    continue;
                }

                if (celler.CheckingFlg_)
                {
                    existenceNum++;
                }
            }

            // The limit is inclusive. With num 2, a count of 0, 1 or 2 returns true, and 3 or more
            // returns false.
            if (existenceNum > num)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 決定ボタンのデリゲートメソッドです
        /// </summary>
        private void DecisionButtonDelegateMethod()
        {
            // Confirming does nothing while more than 2 cells are checked.
            if (!isAllPermit)
            {
                return;
            }

            if (this.appealCellList_ == null)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE("se_001_ok");

            List<AppealSelectData.IsCostumeData> isCostumeDataList = new List<AppealSelectData.IsCostumeData>();
            // One entry is added for every cell, in list order, so the receiver gets every
            // position, and a cell without a costume id is sent as unselected.
            foreach (AppealSellObject celler in this.appealCellList_)
            {
                bool isSelect = false;
                if (!string.IsNullOrEmpty(celler.PlayerCostumeId_))
                {
                    isSelect = celler.CheckingFlg_;
                }
                isCostumeDataList.Add(new AppealSelectData.IsCostumeData(celler.CostumePositon_, isSelect));
            }

            // The callback runs before closing starts, and the automatic state is read from the
            // switch at this moment.
            Utility.Utility.ExecuteAction(sendDataAction_, new AppealSelectData(playerDeckId_, isCostumeDataList, automaticButton_.IsSwitchState_));
            // Closes without the close sound, unlike the close button.
            CloseDialogOriginal(null);
        }

        /// <summary>
        /// 閉じるボタンのデリゲートメソッドです
        /// </summary>
        private void CloseButtonDelegateMethod()
        {
            // Closes without sending any data and plays the close sound.
            CloseDialogOriginal(null, true);
        }

        /// <summary>
        /// クローズします。
        /// </summary>
        public void CloseDialogOriginal(Action complete, bool isPlayCloseSe = false)
        {
            // The permit flag is cleared only in the close-complete callback, and then the
            // caller's optional complete action runs.
            CloseDialog(() =>
            {
                isAllPermit = false;
                if(complete != null)
                {
                    complete();
                }
            }, null, isPlayCloseSe);
        }
    }
}
