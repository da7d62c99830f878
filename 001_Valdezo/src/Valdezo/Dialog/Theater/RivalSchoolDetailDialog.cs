/*
 * Shows details of one rival school and its unit. SetUp finds the school's unit row by School_id,
 * then the story unit row and every member row by that unit's Story_unit_id. A missing row logs an
 * error and returns before any UI is written. Otherwise it fills the emblem, title, school text,
 * unit description and unit name. It then shows the two-slot or three-slot character container
 * according to the member count. OnDestroy clears textures cached under this dialog's key.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Theater;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Dialog.Theater {
    public class RivalSchoolDetailDialog : DialogBase {
        /// <summary>
        /// Two character slots, used when the unit has exactly two members.
        /// </summary>
        [Serializable]
        private sealed class CountainerMode2 {
            [SerializeField]
            private UIWidget container;
            [SerializeField]
            private TheaterDetailCaracterContainer characterContainer1;
            [SerializeField]
            private TheaterDetailCaracterContainer characterContainer2;

            /// <summary>
            /// The flag follows the last set value, and the setter toggles the container
            /// GameObject, so the container must be assigned.
            /// </summary>
            private bool visible;
            public bool Visible {
                get { return visible; }
                set {
                    visible = value;
                    container.cachedGameObject.SetActive(visible);
                }
            }

            /// <summary>
            /// Returns false and logs at the first unassigned reference, in declaration order.
            /// </summary>
            public bool Valid() {
                if (container == null) {
                    Debug.Log.Error("container is not set.");
                    return false;
                }
                if (characterContainer1 == null) {
                    Debug.Log.Error("characterContainer1 is not set.");
                    return false;
                }
                if (characterContainer2 == null) {
                    Debug.Log.Error("characterContainer2 is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Fills the slots from list indexes 0 and 1, so the list needs at least two entries.
            /// SetUpCharacterContainer calls this only when the count is exactly two.
            /// </summary>
            public void SetUp(List<MasterStoryUnitMember> masterStoryUnitMemberList) {
                characterContainer1.SetUp(masterStoryUnitMemberList[0]);
                characterContainer2.SetUp(masterStoryUnitMemberList[1]);
            }
        }

        /// <summary>
        /// Three character slots, used when the unit has exactly three members.
        /// </summary>
        [Serializable]
        private sealed class CountainerMode3 {
            [SerializeField]
            private UIWidget container;
            [SerializeField]
            private TheaterDetailCaracterContainer characterContainer1;
            [SerializeField]
            private TheaterDetailCaracterContainer characterContainer2;
            [SerializeField]
            private TheaterDetailCaracterContainer characterContainer3;

            private bool visible;
            public bool Visible {
                get { return visible; }
                set {
                    visible = value;
                    container.cachedGameObject.SetActive(visible);
                }
            }

            /// <summary>
            /// Checks the container and the three slots in order and stops at the first missing
            /// one.
            /// </summary>
            public bool Valid() {
                if (container == null) {
                    Debug.Log.Error("container is not set.");
                    return false;
                }
                if (characterContainer1 == null) {
                    Debug.Log.Error("characterContainer1 is not set.");
                    return false;
                }
                if (characterContainer2 == null) {
                    Debug.Log.Error("characterContainer2 is not set.");
                    return false;
                }
                if (characterContainer3 == null) {
                    Debug.Log.Error("characterContainer3 is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Fills the slots from indexes 0 to 2 in list order. It is called only when the list
            /// holds exactly three members.
            /// </summary>
            public void SetUp(List<MasterStoryUnitMember> masterStoryUnitMemberList) {
                characterContainer1.SetUp(masterStoryUnitMemberList[0]);
                characterContainer2.SetUp(masterStoryUnitMemberList[1]);
                characterContainer3.SetUp(masterStoryUnitMemberList[2]);
            }
        }

        /// <summary>
        /// Duo and Trio correspond to member counts of two and three. INVALID covers every other
        /// count.
        /// </summary>
        public enum ContainerMode {
            INVALID,
            Duo,
            Trio,
        }

        /// <summary>
        /// Set by SetUpCharacterContainer so callers can read which layout was chosen.
        /// </summary>
        public ContainerMode MyContainerMode {
            get;
            private set;
        }


        [SerializeField]
        private SchoolEmblem schoolEmblem;

        [SerializeField]
        private UILabel titleLabel;

        [SerializeField]
        private UILabel schoolSpiritLabel;

        [SerializeField]
        private UILabel modelUnitTextLabel;

        [SerializeField]
        private UILabel rivalUnitNameLabel;

        [SerializeField]
        private CountainerMode2 countainerMode2;

        [SerializeField]
        private CountainerMode3 countainerMode3;


        /// <summary>
        /// Textures registered under this key are released in OnDestroy.
        /// </summary>
        private static readonly string CACHE_KEY = "RivalSchoolDetailDialog";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Theater/RivalSchoolDetailDialog";


        /// <summary>
        /// Each lookup depends on the one before it: school to unit row, then unit row to story
        /// unit and members. The members are matched on the same Story_unit_id used for the story
        /// unit.
        /// </summary>
        public void SetUp(MasterRivalSchool masterRivalSchool) {
            if (masterRivalSchool == null) {
                Debug.Log.Error("masterRivalSchool is not find.");
                return;
            }

            MasterRivalSchoolUnit masterRivalSchoolUnit = DataManager.MasterData.MasterRivalSchoolUnit.Find(obj => obj.School_id == masterRivalSchool.School_id);
            if (masterRivalSchoolUnit == null) {
                Debug.Log.Error("masterRivalSchoolUnit is not find.");
                return;
            }

            MasterStoryUnit masterStoryUnit = DataManager.MasterData.MasterStoryUnit.Find(obj => obj.Story_unit_id == masterRivalSchoolUnit.Story_unit_id);
            if (masterStoryUnit == null) {
                Debug.Log.Error("masterStoryUnit is not find.");
                return;
            }

            // A non-null but empty result passes this check; SetUpCharacterContainer then treats
            // its count of 0 as INVALID.
            List<MasterStoryUnitMember> masterStoryUnitMemberList = DataManager.MasterData.MasterStoryUnitMember.FindAll(obj => obj.Story_unit_id == masterRivalSchoolUnit.Story_unit_id);
            if (masterStoryUnitMemberList == null) {
                Debug.Log.Error("masterStoryUnitMemberList is not find.");
                return;
            }


            // UI writes start only after every lookup has succeeded, so a failed lookup leaves the
            // prefab's texts unchanged.
            SetUpSchoolEmblem(masterRivalSchool.School_id);
            titleLabel.text = masterRivalSchool.Name;
            SetSchoolSpiritLabel(masterRivalSchool.Detail);
            SetModelUnitTextLabel(masterStoryUnit.Detail);
            SetRivalUnitNameLabel(masterStoryUnit.Name);
            SetUpCharacterContainer(masterStoryUnitMemberList);
        }

        /// <summary>
        /// Releases this dialog's cached textures when the object is destroyed.
        /// </summary>
        void OnDestroy() {
            TextureCacher.ClearByKey(CACHE_KEY);
        }

        /// <summary>
        /// Assigns the id to SchoolEmblem's SchoolId property; any loading is handled by that
        /// component.
        /// </summary>
        private void SetUpSchoolEmblem(int schoolId) {
            schoolEmblem.SchoolId = schoolId;
        }

        private void SetSchoolSpiritLabel(string schoolSpiritText) {
            schoolSpiritLabel.text = schoolSpiritText;
        }

        private void SetModelUnitTextLabel(string modelUnitText) {
            modelUnitTextLabel.text = modelUnitText;
        }

        private void SetRivalUnitNameLabel(string rivalUnitName) {
            rivalUnitNameLabel.text = rivalUnitName;
        }

        // キャラクター情報コンテナのセットアップ
        private void SetUpCharacterContainer(List<MasterStoryUnitMember> masterStoryUnitMemberList) {
            // キャラ人数によってコンテナをかえる
            if (masterStoryUnitMemberList.Count == 2) {
                // Example: 2 members gives Duo, and 3 members gives Trio. Counts such as 0 or 4
                // log an error and give INVALID.
                MyContainerMode = ContainerMode.Duo;
            }
            else if (masterStoryUnitMemberList.Count == 3) {
                MyContainerMode = ContainerMode.Trio;
            }
            else {
                Debug.Log.Error("unit count in not valid.");
                MyContainerMode = ContainerMode.INVALID;
            }

            // Only the chosen container is made visible and filled, and the other is hidden. For
            // INVALID, both are hidden and no slot's SetUp runs, so no list index is read.
            if (MyContainerMode == ContainerMode.Duo) {
                countainerMode2.Visible = true;
                countainerMode3.Visible = false;
                countainerMode2.SetUp(masterStoryUnitMemberList);
            }
            else if (MyContainerMode == ContainerMode.Trio) {
                countainerMode2.Visible = false;
                countainerMode3.Visible = true;
                countainerMode3.SetUp(masterStoryUnitMemberList);
            }
            else {
                countainerMode2.Visible = false;
                countainerMode3.Visible = false;
            }

        }

        /// <summary>
        /// Empty override; content is filled by SetUp.
        /// </summary>
        public override void OnCreate() {
        }
    }
}
