/*
 * Title screen shown before reading a theater story. SetUp stores the story row and loads a fixed
 * background. It also fills the title container with the tournament logo, story number and
 * bracketed story name, and sets up the story's character containers with the caller's click
 * delegate. A reward label and diamond image appear only for one reward type with a positive
 * count. The read button uses the story row stored by SetUp, so SetUp must run before it is
 * pressed.
 */
using Valdezo.Common;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Theater;
using System;
using UnityEngine;

namespace Valdezo.Dialog.Theater {
    public class TheaterTitleDialog : DialogBase {
        [Serializable]
        private sealed class TitleContainer {
            [SerializeField]
            private UITextureCacher titleLogo;

            [SerializeField]
            private UILabel stageNumberLabel;

            [SerializeField]
            private UILabel titleLabel;

            /// <summary>
            /// Concatenating with string.Empty turns the tournament id into its decimal text, so an
            /// id of 5 loads the texture named "5".
            /// </summary>
            public void SetTileLogo(int tournamentId) {
                titleLogo.LoadTexture(string.Empty + tournamentId);
            }

            public void SetStageNumberLabelText(string number) {
                // The argument is already a string; concatenating with string.Empty keeps the same
                // text and turns null into "".
                stageNumberLabel.text = string.Empty + number;
            }

            // 「」付きのタイトル文字列をセット    
            public void SetTitleLabelText(string titleStr) {
                // Wraps the name in corner brackets, so "Start" is shown as 「Start」.
                titleLabel.text = "「" + titleStr + "」";
            }
        }


        [SerializeField]
        private UITextureCacher background;

        [SerializeField]
        private TitleContainer titleContainer;

        [SerializeField]
        private CharacterContainerManager characterContainerManager;

        [SerializeField]
        private UILabel getRackStornLabel;

        [SerializeField]
        private UISprite diamondImage_;


        private MasterStory myMasterStory;


        /// <summary>
        /// Textures cached under this key are released in OnDestroy.
        /// </summary>
        private static readonly string CACHE_KEY = "TheaterTitleDialog";

        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Theater/TheaterTitleDialog";


        void OnDestroy() {
            TextureCacher.ClearByKey(CACHE_KEY);
        }


        public void SetUp(MasterStory masterStory, MasterStoryReward masterStoryReward, global::Valdezo.Dialog.Theater.CharacterContainer.OnClickCharacterDelegate onClickCharacterDelegate) {
            myMasterStory = masterStory;
            SetBackground();
            titleContainer.SetTileLogo(masterStory.Tournament_id);
            titleContainer.SetStageNumberLabelText(masterStory.Story_number);
            titleContainer.SetTitleLabelText(masterStory.Story_name);
            characterContainerManager.SetUp(masterStory.Story_id, onClickCharacterDelegate);
            SetRackStornLabel(masterStoryReward);
        }

        /// <summary>
        /// Loads a fixed texture name. The completion callback calls Resources.UnloadUnusedAssets
        /// to free assets no longer referenced after the load.
        /// </summary>
        private void SetBackground() {
            string fileName = "2_b";

            background.LoadTexture(
                a => {
                    Resources.UnloadUnusedAssets();
                },
                null,
                fileName
                );
        }

        /// <summary>
        /// A null reward hides both the label and the diamond image. Example: a reward of the
        /// matching type with Count 3 formats 3 into the label and shows both. The same type with
        /// Count 0, or any other type, hides both.
        /// </summary>
        private void SetRackStornLabel(MasterStoryReward masterStoryReward) {
            if (masterStoryReward == null) {
                getRackStornLabel.cachedGameObject.SetActive(false);
                diamondImage_.cachedGameObject.SetActive(false);
                return;
            }

            bool isValid = false;
            int count = 0;
            // 報酬がダイアなら読み込むダイアモンドの数をとってくる
            if (masterStoryReward.Type == 11) {
                isValid = true;
                count = masterStoryReward.Count;
            }

            if (!isValid || count <= 0) {
                getRackStornLabel.cachedGameObject.SetActive(false);
                diamondImage_.cachedGameObject.SetActive(false);
            }
            else {
                getRackStornLabel.LocalizeTextByFormat(count);
                getRackStornLabel.cachedGameObject.SetActive(true);
                diamondImage_.cachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Plays the OK sound effect and starts the stored story's script with the TheaterList
        /// display as its second argument. It then fades through black to the TheaterMain display.
        /// </summary>
        public void NguiCallbackOnClickReadButton() {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            EventScript.ScriptFile.StartStory(myMasterStory.Story_id, Scene.GameManager.Displays.TheaterList);
            Scene.GameManager.Instance_.FadeTransitionDisplay(Scene.GameManager.Displays.TheaterMain, Color.black);
        }

        /// <summary>
        /// Empty override; content is filled by SetUp.
        /// </summary>
        public override void OnCreate(){
        }
    }
}
