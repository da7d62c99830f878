/*
 * Stage picker button. Awake fills a list with nine stage names in a fixed order, next to a label
 * reference and a current index starting at 0. Start and the change-stage click handler have empty
 * bodies, so a click changes neither the index nor the label.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.Menu
{
    public class StageSelectButtom : MonoBehaviour
    {
        #region Field

        [SerializeField]
        private UILabel stageLabel_ = null;

        private int currentIndex_ = 0;

        private List<string> stageNameList_ = new List<string>();
        #endregion

        void Awake()
        {
            // The order added here is the order a list index refers to.
            stageNameList_.Add("stage_000");
            stageNameList_.Add("stage_001");
            stageNameList_.Add("stage_002");
            stageNameList_.Add("stage_004");
            stageNameList_.Add("stage_005");
            stageNameList_.Add("stage_006");
            stageNameList_.Add("stage_008");
            stageNameList_.Add("stage_009");
            stageNameList_.Add("stage_012");
        }

        void Start()
        {
        }

        public void OnClickChangeStageButton()
        {
        }
    }
}
