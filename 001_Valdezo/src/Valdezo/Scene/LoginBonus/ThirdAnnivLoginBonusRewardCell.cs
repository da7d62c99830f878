/*
 * Drives a single login bonus reward cell. InitializeData fills the item count, item image, day
 * labels and gold frame from one master row. PlayState maps each CellState to Animator plays or to
 * the isNext parameter. UpDepthPanel and ResetDepthPanels raise and restore the two panel depths,
 * starting from values captured in Awake.
 */
using System;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    public class ThirdAnnivLoginBonusRewardCell : MonoBehaviour
    {
        [SerializeField]
        private UIPanel cellParentPanel_;

        [SerializeField]
        private UIPanel ribbonPanel_;

        [SerializeField]
        private UILabel dayLabel_;

        [SerializeField]
        private UILabel dayPopLabel_;

        [SerializeField]
        private UILabel itemNum_;

        [SerializeField]
        private UITextureCacher itemImage_;

        [SerializeField]
        private UISprite goldFrame_;

        private CellState currentState_;

        private Animator myAnimator_;

        /// <summary>
        /// Depths captured in Awake; UpDepthPanel and ResetDepthPanels count from them, so Awake
        /// must run before either is called.
        /// </summary>
        private int cellParentPanelInitDepth_;

        private int ribbonPanelInitDepth_;

        public CellState CurrentState_
        {
            get
            {
                return this.currentState_;
            }
        }

        public Animator MyAnimator_
        {
            get
            {
                if (this.myAnimator_ == null)
                {
                    this.myAnimator_ = base.GetComponent<Animator>();
                }
                return this.myAnimator_;
            }
        }

        /// <summary>
        /// Row stored by InitializeData; the display reads Day from it to find past, today's and
        /// tomorrow's cells.
        /// </summary>
        public MasterLoginbonusCp MasterLoginbonusCp_ { get; private set; }

        private void Awake()
        {
            this.cellParentPanelInitDepth_ = this.cellParentPanel_.depth;
            this.ribbonPanelInitDepth_ = this.ribbonPanel_.depth;
            if (this.MyAnimator_ == null)
            {
                Debug.Log.Debug("rewardCell parent panel is null!");
            }
        }

        public void InitializeData(MasterLoginbonusCp master, string textureCacheKey)
        {
            this.MasterLoginbonusCp_ = master;
            this.SetItemHaveNum(master);
            this.SetItemImage(master, textureCacheKey);
            this.SetDayNum(master);
            this.SetSpecialFlame(master);
        }

        private void SetItemHaveNum(MasterLoginbonusCp master)
        {
            int num = (master != null) ? master.Count : 0;
            // Shows, for example, X5; a null row shows X0.
            this.itemNum_.text = "X" + num;
        }

        private void SetItemImage(MasterLoginbonusCp master, string textureKey)
        {
            if (master == null)
            {
                return;
            }
            this.itemImage_.ContainerKey_ = textureKey;
            // The texture is keyed by the row's Type and Id as strings, within the given
            // container.
            this.itemImage_.LoadTexture(master.Type.ToString(), master.Id.ToString(), null, null);
        }

        private void SetDayNum(MasterLoginbonusCp master)
        {
            string text = string.Empty;
            if (master != null)
            {
                text = string.Format(Localization.Get("LoginBonus_All_DayFormat"), master.Day);
            }
            this.dayLabel_.text = text;
            // Both day labels get the same text, which is empty for a null row.
            this.dayPopLabel_.text = text;
        }

        private void SetSpecialFlame(MasterLoginbonusCp master)
        {
            bool isActive = false;
            if (master != null)
            {
                int rare = master.Rare;
                // Only Rare 1 shows the gold frame; 0, any other value, or a null row hides it.
                if (rare == 0)
                {
                    isActive = false;
                }
                else if (rare == 1)
                {
                    isActive = true;
                }
            }
            this.goldFrame_.cachedGameObject.SetActive(isActive);
        }

        public void PlayState(CellState state)
        {
            // The state is stored even for values with no branch, and those play nothing.
            this.currentState_ = state;
            CellState cellState = state;
            if (cellState != CellState.Reset)
            {
                if (cellState != CellState.HaveGotItem)
                {
                    if (cellState != CellState.GetItem)
                    {
                        if (cellState != CellState.RecodeItem)
                        {
                            if (cellState == CellState.NextGetItem)
                            {
                                this.MyAnimator_.Play("EventLoginBonusIconAnim_NextGet");
                            }
                        }
                        else
                        {
                            // RecodeItem only sets isNext to true and plays no state directly.
                            this.MyAnimator_.SetBool("isNext", true);
                        }
                    }
                    else
                    {
                        this.MyAnimator_.SetBool("isNext", false);
                        this.MyAnimator_.Play("EventLoginBonusIconAnim_GetItem");
                    }
                }
                else
                {
                    this.MyAnimator_.Play("EventLoginBonusIconAnim_HaveGotItem");
                }
            }
            else
            {
                this.MyAnimator_.SetBool("isNext", false);
                this.MyAnimator_.Play("EventLoginBonusIconAnim_UsuallyItem");
            }
        }

        public void UpDepthPanel(int upDepth)
        {
            // Both panels get ribbonPanelInitDepth_ plus upDepth added. With ribbon 5, cell 2 and
            // upDepth 1, upDepth becomes 6, the ribbon 11 and the cell panel 8.
            upDepth += this.ribbonPanelInitDepth_;
            this.ribbonPanel_.depth = this.ribbonPanelInitDepth_ + upDepth;
            this.cellParentPanel_.depth = this.cellParentPanelInitDepth_ + upDepth;
        }

        public void ResetDepthPanels()
        {
            // Restores the depths captured in Awake.
            this.ribbonPanel_.depth = this.ribbonPanelInitDepth_;
            this.cellParentPanel_.depth = this.cellParentPanelInitDepth_;
        }
    }
}
