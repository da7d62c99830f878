/*
 * Shows one character's profile in a dialog. SetUp takes a character id and looks up that
 * character's master row. It then uses the ids stored on that row to find six related rows: grade,
 * class, club, CV, constellation and blood type. These are gathered into a ProfileDataSet, which
 * the profile, detail and footer containers each read to fill their own labels. If any lookup
 * fails, the dialog logs the missing table, hides both body panels and stops before writing any
 * label. Otherwise it shows the Profile panel, and the two NGUI button callbacks then switch
 * between the Profile and Detail panels.
 */
using System;
using UnityEngine;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Dialog.Theater {
    /// <summary>
    /// Body panels are swapped through ChangeContainerType, while the footer and name label sit
    /// outside that switch.
    /// </summary>
    public sealed class CharacterProfileDialog : DialogBase {

        /// <summary>
        /// Carries the master rows from SetUp to every container. SetUp fills every field before
        /// any container's SetUp runs, so the containers read these rows without null checks.
        /// </summary>
        private sealed class ProfileDataSet {
            public MasterCharacter masterCharacter;        // キャラクターマスター
            public MasterCharacterGrade masterCharacterGrade;      // キャラ学年マスター
            public MasterCharacterClass masterCharacterClass;      // キャラクラスマスター
            public MasterCharacterClub masterCharacterClub;        // キャラ部活マスター
            public MasterCharacterCv masterCharacterCv;          // CVマスター
            public MasterCharacterConstellation masterCharacterConstellation;  // 星座マスター
            public MasterCharacterBlood masterCharacterBlood;      // 血液型マスター
        }

        /// <summary>
        /// Profile and Detail each show exactly one body panel. Invalid hides both and is applied
        /// when a master lookup in SetUp finds nothing.
        /// </summary>
        public enum ContainerMode {
            Invalid,
            Profile,
            Detail
        }

        /// <summary>
        /// Serializable so the inspector can assign these label references as one nested group. It
        /// holds the labels of the profile panel.
        /// </summary>
        [Serializable]
        private sealed class ProfileContainer {
            [Header("コンテナ")]
            [SerializeField]
            private UIWidget container;
            [Header("学年")]
            [SerializeField]
            private UILabel gradeLabel;
            [Header("クラス")]
            [SerializeField]
            private UILabel classLabel;
            [Header("誕生日")]
            [SerializeField]
            private UILabel birthdayLabel;
            [Header("年齢")]
            [SerializeField]
            private UILabel ageLabel;
            [Header("星座")]
            [SerializeField]
            private UILabel constellationLabel;
            [Header("血液型")]
            [SerializeField]
            private UILabel bloodTypeLabel;
            [Header("身長")]
            [SerializeField]
            private UILabel heightLabel;
            [Header("体重")]
            [SerializeField]
            private UILabel weightLabel;
            [Header("得意科目")]
            [SerializeField]
            private UILabel goodSubjectLabel;
            [Header("部活")]
            [SerializeField]
            private UILabel clubLabel;
            [Header("好きな食べ物")]
            [SerializeField]
            private UILabel favoriteFoodLabel;
            [Header("嫌いな食べ物")]
            [SerializeField]
            private UILabel dislikesFoodLabel;
            [Header("趣味")]
            [SerializeField]
            private UILabel hobbyLabel;

            /// <summary>
            /// Mirrors only the last value passed to the setter. It starts false whatever the
            /// GameObject's actual active state is.
            /// </summary>
            private bool visible;
            public bool Visible {
                get { return visible; }
                // Stores the flag and activates or deactivates the container's GameObject to
                // match. The container reference must already be assigned for this to work.
                set {
                    visible = value;
                    container.cachedGameObject.SetActive(visible);
                }
            }

            /// <summary>
            /// Checks the references in declaration order and returns at the first missing one, so
            /// only that one name is logged. Returns true only when all fourteen references are
            /// set.
            /// </summary>
            public bool Valid() {
                if (container == null) {
                    Debug.Log.Error("container is not set.");
                    return false;
                }
                if (gradeLabel == null) {
                    Debug.Log.Error("gradeLabel is not set.");
                    return false;
                }
                if (classLabel == null) {
                    Debug.Log.Error("classLabel is not set.");
                    return false;
                }
                if (birthdayLabel == null) {
                    Debug.Log.Error("birthdayLabel is not set.");
                    return false;
                }
                if (ageLabel == null) {
                    Debug.Log.Error("ageLabel is not set.");
                    return false;
                }
                if (constellationLabel == null) {
                    Debug.Log.Error("constellationLabel is not set.");
                    return false;
                }
                if (bloodTypeLabel == null) {
                    Debug.Log.Error("bloodTypeLabel is not set.");
                    return false;
                }
                if (heightLabel == null) {
                    Debug.Log.Error("heightLabel is not set.");
                    return false;
                }
                if (weightLabel == null) {
                    Debug.Log.Error("weightLabel is not set.");
                    return false;
                }
                if (goodSubjectLabel == null) {
                    Debug.Log.Error("goodSubjectLabel is not set.");
                    return false;
                }
                if (clubLabel == null) {
                    Debug.Log.Error("clubLabel is not set.");
                    return false;
                }
                if (favoriteFoodLabel == null) {
                    Debug.Log.Error("favoriteFoodLabel is not set.");
                    return false;
                }
                if (dislikesFoodLabel == null) {
                    Debug.Log.Error("dislikesFoodLabel is not set.");
                    return false;
                }
                if (hobbyLabel == null) {
                    Debug.Log.Error("hobbyLabel is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Plain text fields are copied straight from the master rows. Age, height and weight
            /// go through LocalizeTextByFormat with the numeric value instead of assigning text
            /// directly. Every row in the data set must be non-null, which SetUp guarantees before
            /// calling this.
            /// </summary>
            public void SetUp(ProfileDataSet profileDataSet) {
                gradeLabel.text = profileDataSet.masterCharacterGrade.Character_grade;
                classLabel.text = profileDataSet.masterCharacterClass.Character_class;
                birthdayLabel.text = profileDataSet.masterCharacter.Birthday;
                ageLabel.LocalizeTextByFormat(profileDataSet.masterCharacter.Age);
                constellationLabel.text = profileDataSet.masterCharacterConstellation.Character_constellation;
                bloodTypeLabel.text = profileDataSet.masterCharacterBlood.Character_blood;
                heightLabel.LocalizeTextByFormat(profileDataSet.masterCharacter.Character_height);
                weightLabel.LocalizeTextByFormat(profileDataSet.masterCharacter.Character_weight);
                goodSubjectLabel.text = profileDataSet.masterCharacter.Good_subject;
                clubLabel.text = profileDataSet.masterCharacterClub.Character_club;
                favoriteFoodLabel.text = profileDataSet.masterCharacter.Favorite_food;
                dislikesFoodLabel.text = profileDataSet.masterCharacter.Dislikes_food;
                hobbyLabel.text = profileDataSet.masterCharacter.Hobby;
            }
        }


        /// <summary>
        /// Detail panel, holding only the character introduction text.
        /// </summary>
        [Serializable]
        private sealed class DetailContainer {
            [SerializeField]
            private UIWidget container;
            [SerializeField]
            private UILabel introductionLabel;

            /// <summary>
            /// Same pattern as the profile panel: the flag follows the last set value, and the
            /// setter toggles the container GameObject.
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
            /// Returns false and logs the first unassigned reference, container before
            /// introductionLabel.
            /// </summary>
            public bool Valid() {
                if (container == null) {
                    Debug.Log.Error("container is not set.");
                    return false;
                }
                if (introductionLabel == null) {
                    Debug.Log.Error("introductionLabel is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Reads only the character row; the related rows in the data set are not used here.
            /// </summary>
            public void SetUp(ProfileDataSet profileDataSet) {
                introductionLabel.text = profileDataSet.masterCharacter.Character_introduce;
            }
        }


        /// <summary>
        /// Footer with the CV name, catch copy, a one-line marquee and a sound button.
        /// ChangeContainerType makes it visible in every mode.
        /// </summary>
        [Serializable]
        private sealed class FooterContainer {
            [SerializeField]
            private UIWidget container;
            [SerializeField]
            private UILabel cvNameLabel;
            [SerializeField]
            private UIWidget marqueeAnchorPoint;
            [SerializeField]
            private Valdezo.Scene.CommonUI.Marquee marquee;
            [SerializeField]
            private UILabel catchCopyLabel;
            [SerializeField]
            private Valdezo.SoundPlay.SoundButton soundButton;

            private bool visible;
            public bool Visible {
                get { return visible; }
                set {
                    visible = value;
                    container.cachedGameObject.SetActive(visible);
                }
            }            

            /// <summary>
            /// Checks all six references in declaration order and stops at the first missing one.
            /// </summary>
            public bool Valid() {
                if (container == null) {
                    Debug.Log.Error("container is not set.");
                    return false;
                }
                if (cvNameLabel == null) {
                    Debug.Log.Error("cvNameLabel is not set.");
                    return false;
                }
                if (marqueeAnchorPoint == null) {
                    Debug.Log.Error("marqueeAnchorPoint is not set.");
                    return false;
                }
                if (marquee == null) {
                    Debug.Log.Error("marquee is not set.");
                    return false;
                }
                if (catchCopyLabel == null) {
                    Debug.Log.Error("catchCopyLabel is not set.");
                    return false;
                }
                if (soundButton == null) {
                    Debug.Log.Error("soundButton is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Fills the CV name through LocalizeTextByFormat and the catch copy as plain text,
            /// then sets up the marquee.
            /// </summary>
            public void SetUp(ProfileDataSet profileDataSet) {
                cvNameLabel.LocalizeTextByFormat(profileDataSet.masterCharacterCv.Character_cv);

                {
                    catchCopyLabel.text = profileDataSet.masterCharacter.Catch_copy;
                }

                {
                    // Looks up this character's line row in line group 13. If no row exists or its
                    // subtitle is empty, the marquee is deactivated rather than given empty text.
                    MasterLinesCharacter masterLinesCharacter = DataManager.MasterData.MasterLinesCharacter.Find(obj => obj.Character_id == profileDataSet.masterCharacter.Character_id && obj.Lines_group_id == 13);
                    if (masterLinesCharacter == null || string.IsNullOrEmpty(masterLinesCharacter.Subtitle)) {
                        marquee.setActivate(false);
                    }
                    else {
                        // The marquee gets a single-element text array and the anchor widget's
                        // current width. It is then anchored to that widget's transform.
                        Transform marqueeAnchorPointTransform = marqueeAnchorPoint.cachedTransform;
                        marquee.setMarqueeText(new string[] { masterLinesCharacter.Subtitle }, Vector4.zero, new Vector3(0.75f, 0, 1), 0f, marqueeAnchorPoint.width, Valdezo.Scene.CommonUI.Marquee.textType.Marquee, Valdezo.Scene.CommonUI.Marquee.textAline.Left, Valdezo.Scene.CommonUI.Marquee.actionType.Non, 1);
                        marquee.setAnchorParams(marqueeAnchorPointTransform, new float[] { 1.0f, 0.0f, 0, 1.0f }, new int[] { 0, 0, 0, 0 });
                    }
                }
            }
        }

        /// <summary>
        /// Receives the character name only after every master lookup in SetUp has succeeded.
        /// </summary>
        [SerializeField]
        private UILabel nameLabel;

        /// <summary>
        /// Loads the character model for the id passed to SetCharacter.
        /// </summary>
        [SerializeField]
        private Valdezo.Character.UniversalCharacter universalCharacter;

        [SerializeField]
        private ProfileContainer profileContainer;

        [SerializeField]
        private DetailContainer detailContainer;

        [SerializeField]
        private FooterContainer footerContainer;


        /// <summary>
        /// Path to this dialog's prefab, under the shared dialog prefab folder from DialogBase.
        /// </summary>
        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Theater/CharacterProfileDialog";

        /// <summary>
        /// The mode last applied by ChangeContainerType; it stays at its default, Invalid, until
        /// SetUp runs.
        /// </summary>
        private ContainerMode containerMode;
        private ContainerMode GetContainerMode() { return containerMode; }

        protected override void OnCloseFunction() {
        }

        /// <summary>
        /// The lookups run in order, and the first missing row aborts the whole setup. For example,
        /// if the character's Character_club_id matches no club row, the dialog logs
        /// "masterCharacterClub is null." and switches to Invalid. In that case the name label, the
        /// character model and all three containers are left untouched.
        /// </summary>
        public void SetUp(int characterId) {

            ProfileDataSet profileDataSet = new ProfileDataSet();

            // キャラクターマスター
            MasterCharacter masterCharacter = DataManager.MasterData.MasterCharacter.Find(obj => obj.Character_id == characterId);
            if (masterCharacter == null) {
                Debug.Log.Error("masterCharacter is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacter = masterCharacter;

            // キャラ学年マスター
            MasterCharacterGrade masterCharacterGrade = DataManager.MasterData.MasterCharacterGrade.Find(obj => obj.Character_grade_id == masterCharacter.Character_grade_id);
            if (masterCharacterGrade == null) {
                Debug.Log.Error("masterCharacterGrade is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterGrade = masterCharacterGrade;

            // キャラクラスマスター
            MasterCharacterClass masterCharacterClass = DataManager.MasterData.MasterCharacterClass.Find(obj => obj.Character_class_id == masterCharacter.Character_class_id);
            if (masterCharacterClass == null) {
                Debug.Log.Error("masterCharacterClass is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterClass = masterCharacterClass;

            // キャラ部活マスター
            MasterCharacterClub masterCharacterClub = DataManager.MasterData.MasterCharacterClub.Find(obj => obj.Character_club_id == masterCharacter.Character_club_id);
            if (masterCharacterClub == null) {
                Debug.Log.Error("masterCharacterClub is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterClub = masterCharacterClub;

            // CVマスター
            MasterCharacterCv masterCharacterCv = DataManager.MasterData.MasterCharacterCv.Find(obj => obj.Character_cv_id == masterCharacter.Character_cv_id);
            if (masterCharacterCv == null) {
                Debug.Log.Error("masterCharacterCv is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterCv = masterCharacterCv;

            // 星座マスター
            MasterCharacterConstellation masterCharacterConstellation = DataManager.MasterData.MasterCharacterConstellation.Find(obj => obj.Character_constellation_id == masterCharacter.Character_constellation_id);
            if (masterCharacterConstellation == null) {
                Debug.Log.Error("masterCharacterConstellation is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterConstellation = masterCharacterConstellation;

            // 血液型マスター
            MasterCharacterBlood masterCharacterBlood = DataManager.MasterData.MasterCharacterBlood.Find(obj => obj.Character_blood_id == masterCharacter.Character_blood_id);
            if (masterCharacterBlood == null) {
                Debug.Log.Error("masterCharacterBlood is null.");
                ChangeContainerType(ContainerMode.Invalid);
                return;
            }
            profileDataSet.masterCharacterBlood = masterCharacterBlood;

            // Name and model are set only after all seven rows are found, so a failed lookup never
            // starts a model load.
            SetNameLabelText(masterCharacter.Character_name);
            SetCharacter(masterCharacter.Character_id);

            // プロフィールコンテナのセットアップ
            profileContainer.SetUp(profileDataSet);

            // 詳細コンテナのセットアップ
            detailContainer.SetUp(profileDataSet);

            // フッターのセットアップ
            footerContainer.SetUp(profileDataSet);

            // The dialog always opens on the Profile panel; Detail is reached only through
            // NGUICallbackDetailGo.
            ContainerMode mode = ContainerMode.Profile;
            ChangeContainerType(mode);
        }


        /// <summary>
        /// Records the mode first, then toggles the panels. Any value other than Profile or Detail,
        /// which in practice is Invalid, hides both body panels. The footer is set visible in all
        /// three branches.
        /// </summary>
        private void ChangeContainerType(ContainerMode mode) {
            containerMode = mode;
            if (mode == ContainerMode.Profile) {
                profileContainer.Visible = true;
                detailContainer.Visible = false;
            } else if (mode == ContainerMode.Detail) {
                profileContainer.Visible = false;
                detailContainer.Visible = true;
            } else {
                profileContainer.Visible = false;
                detailContainer.Visible = false;
            }
            footerContainer.Visible = true;
        }


        /// <summary>
        /// Writes the given string to the name label as is, with no localization or formatting.
        /// </summary>
        private void SetNameLabelText(string nameStr) {
            nameLabel.text = nameStr;
        }

        /// <summary>
        /// Passes the id and 0 to LoadCharacter, with CharacterLoadCallback as the completion
        /// callback.
        /// </summary>
        private void SetCharacter(int caracterId) {
            universalCharacter.LoadCharacter(caracterId, 0, CharacterLoadCallback);
        }

        /// <summary>
        /// Completion callback for the model load; nothing runs when the load finishes.
        /// </summary>
        private void CharacterLoadCallback() {
        }

        /// <summary>
        /// NGUI button handler: plays the selection sound effect, then returns to the Profile
        /// panel.
        /// </summary>
        public void NGUICallbackDetailBack() {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            ChangeContainerType(ContainerMode.Profile);
        }

        /// <summary>
        /// NGUI button handler: plays the selection sound effect, then shows the Detail panel in
        /// place of the profile.
        /// </summary>
        public void NGUICallbackDetailGo() {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            ChangeContainerType(ContainerMode.Detail);
        }

        /// <summary>
        /// Empty override; all content is filled later by SetUp.
        /// </summary>
        public override void OnCreate() {
        }
    }
}
