/*
 * Lists all rival schools in a scroll view and remembers the one the user picks. SetUp copies the
 * rival school master table into a new list and passes it to the scroll view together with
 * OnClickSchoolRow. A non-null row click stores that row and closes the dialog. The caller then
 * reads the stored row through GetClosedTargetMasterRivalSchool.
 */
using System.Collections.Generic;
using Valdezo.Scene.Theater.ScrollView;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Dialog.Theater {
    public class RivalSchoolListDialog : DialogBase {
        private MasterRivalSchool targetMasterRivalSchool;

        [SerializeField]
        private ScrollViewSchoolList scrollView;

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Theater/RivalSchoolListDialog";

        private bool Valid() {
            if (scrollView == null) {
                Debug.Log.Error("scrollView is not set.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only in the editor outside play mode while the component is active, so a missing
        /// scroll view is reported at edit time.
        /// </summary>
        void OnValidate() {
            if (!Application.isPlaying && NGUITools.GetActive(this)) {
                Valid();
            }
        }

        public void SetUp() {
            List<MasterRivalSchool> list = new List<MasterRivalSchool>(DataManager.MasterData.MasterRivalSchool);
            scrollView.PanelActivate(list, OnClickSchoolRow);
        }

        public override void OnCreate() {
        }

        /// <summary>
        /// Ignores null rows, so the dialog stays open if a click delivers no row.
        /// </summary>
        public void OnClickSchoolRow(MasterRivalSchool masterRivalSchool) {
            if (masterRivalSchool != null) {
                targetMasterRivalSchool = masterRivalSchool;
                OnClickClose();
            }
        }

        /// <summary>
        /// Returns the last clicked row, or null if no row has been clicked.
        /// </summary>
        public MasterRivalSchool GetClosedTargetMasterRivalSchool() {
            return targetMasterRivalSchool;
        }
    }
}
