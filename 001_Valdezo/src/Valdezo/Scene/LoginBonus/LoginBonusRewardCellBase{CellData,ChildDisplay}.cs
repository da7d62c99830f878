/*
 * Base for one login bonus reward cell, generic over its data and its child display.
 * InitializeData stores both, names the object by index and hands them to the subclass's
 * SetUpData. PlayState lets the subclass's SetStateProcess decide whether a state change takes.
 * The panels in panelList_ get their default depths recorded once, and later depth changes are
 * offsets from those defaults.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Debug;

namespace Valdezo.Scene.LoginBonus
{
    public abstract class LoginBonusRewardCellBase<CellData, ChildDisplay> : MonoBehaviour
        where CellData : class
        where ChildDisplay : LoginBonusChildDisplayBase
    {
        [Valdezo.Common.ReadOnly]
        [SerializeField]
        CellState cellStateDraw_;
        [SerializeField]
        Animator myAnimator_;

        CellData cellData_;
        ChildDisplay childDisplay_;
        CellState currentState_;
        /// <summary>
        /// Both Awake and SetDepthPanels call InitPanelDepthManage, so this flag makes sure the
        /// defaults are recorded only once.
        /// </summary>
        bool isCalledInitPanelDepthManage_ = false;

        public abstract Vector3 InitCellScale_ {get;}

        [SerializeField]
        List<UIPanel> panelList_ = new List<UIPanel>();
        /// <summary>
        /// This holds the depths the panels had when first recorded. Null entries in panelList_ are
        /// left out.
        /// </summary>
        Dictionary<UIPanel, int> panelDefaultDepthDic_ = new Dictionary<UIPanel, int>();

        public CellData CellData_
        {
            get { return cellData_; }
        }

        protected ChildDisplay ChildDisplay_
        {
            get { return childDisplay_; }
        }

        public CellState CurrentState_
        {
            get { return currentState_; }
            // The state changes only through PlayState.
            private set 
            {
                currentState_ = value;
                cellStateDraw_ = value; // inspector表示用
            }
        }


        public Animator MyAnimator_ { get { return myAnimator_; } }


        public virtual void InitializeData(CellData cellData, ChildDisplay display, int? indexNo = null)
        {
            cellData_ = cellData;
            childDisplay_ = display;

            SetCellNameByIndex(indexNo);

            SetUpData(cellData, display);
        }
        private void Awake ()
        {
            InitPanelDepthManage();
        }

        protected abstract void SetUpData(CellData cellData, ChildDisplay display);

        public bool PlayState(CellState state)
        {
            // The state is recorded only when the subclass accepts it. On false, CurrentState_
            // keeps its previous value.
            if (SetStateProcess(state))
            {
                CurrentState_ = state;
                return true;
            }

            return false;
        }

        protected abstract bool SetStateProcess(CellState state);

        /// <summary>
        /// パネルの深度を初期化
        /// </summary>
        void InitPanelDepthManage()
        {
            // Without this guard, a second call would Add the same panels to the dictionary again,
            // which throws.
            if (isCalledInitPanelDepthManage_)
            {
                return;
            }
            isCalledInitPanelDepthManage_ = true;
            
            foreach (UIPanel panel in panelList_)
            {
                if (panel == null)
                {
                    continue;
                }

                panelDefaultDepthDic_.Add(panel, panel.depth);
            }
        }

        /// <summary>
        /// panelList_から一番高い深度を出します。
        /// </summary>
        public int GetPanelsTopDepth()
        {
            // -9999 marks "no panel seen yet", and the first non-null panel's depth replaces it.
            // If every entry is null, -9999 is returned.
            int depth = -9999;
            foreach (UIPanel panel in panelList_)
            {
                if (panel == null)
                {
                    continue;
                }

                if(depth == -9999)
                {
                    depth = panel.depth;
                    continue;
                }
                else if(depth < panel.depth)
                {
                    depth = panel.depth;
                }
            }

            return depth;
        }

        /// <summary>
        /// 呼ばれた時の深度に比例してPanelの深度を変えます。
        /// </summary>
        /// <param name="setDepth">設定したい深度</param>
        public void SetDepthPanels(int setDepth)
        {
            // SetDepthPanels can run before Awake, so the defaults are recorded here first.
            InitPanelDepthManage();
            foreach (var panel in panelDefaultDepthDic_)
            {
                // The new depth comes from the recorded default, not the current depth. A panel
                // with default 3 ends at 13 after SetDepthPanels(10), however many times it is
                // called.
                panel.Key.depth = panel.Value + setDepth;
            }
        }

        void SetCellNameByIndex(int? id)
        {
            if(!id.HasValue)
            {
                return;
            }

            // An index of 3 gives "cell_03", and 12 gives "cell_12".
            this.gameObject.name = "cell_" + id.Value.ToString("00");
        }
    }
}
