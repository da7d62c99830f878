/*
 * Shows a popup announcing a newly unlocked story stage. Both open overloads look up the story in
 * master data by ID and fill the stage number and title. They then chain to the tournament lookup,
 * which in turn fills the reward count, and load the representative character's image. The
 * animation object is shown and a celebration sound plays only after the dialog opens. The static
 * CheckOpen reports whether the stage-close response added any story.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using System;
using UnityEngine;
namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// ぼうけんの書解放ポップアップ
    /// </summary>
    public class ReleaseStoryPopup : BaseDialog
    {
        /// <summary>
        /// Prefab path used to instantiate this popup.
        /// </summary>
        public static string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/ReleaseStoryPopup";

        public Action backButtonAction_ = null;

        /// <summary>
        /// Story所属のトーナメントL
        /// </summary>
        public UILabel tournamentLabel_;

        /// <summary>
        /// Store番号ラベル
        /// </summary>
        public UILabel stageNumberLabel_;

        /// <summary>
        /// ストーリーごとの名前ラベル
        /// </summary>
        public UILabel storyTitleLabel_;

        /// <summary>
        /// 報酬ラベル
        /// </summary>
        public UILabel rewardLabel_;

        /// <summary>
        /// キャラクターイメージ
        /// </summary>
        public UITextureCacher charaTextureCahcer_;

        /// <summary>
        /// 演出オブジェクト
        /// </summary>
        public GameObject animationObjects_;

        /// <summary>
        /// okボタン
        /// </summary>
        public UIButton okButton_;

        /// <summary>
        /// OKボタンを押したとき
        /// </summary>
        public void OnOKButton()
        {
            //効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();
        }

        /// <summary>
        /// ストーリ開放ポップアップを開く
        /// </summary>
        /// <param name="storyId"></param>
        public void OpenReleaseStoryPopup(Action complete, int storyId)
        {
            // Hidden before opening and switched on again in the open callback.
            animationObjects_.SetActive(false);
            Initialization(storyId);

            OpenDialog(() =>
            {
                // The caller's callback runs before the animation is shown and the sound plays.
                if (complete != null)
                {
                    complete();
                }
                animationObjects_.SetActive(true);

                //効果音
                MainSoundManager.Instance_.PlaySE(SeConst.Celebrate);
            });
        }


        /// <summary>
        /// ストーリ開放ポップアップを開く
        /// </summary>
        /// <param name="storyId"></param>
        public void OpenReleaseStoryPopup(int storyId)
        {
            animationObjects_.SetActive(false);
            Initialization(storyId);

            OpenDialog(() =>
            {
                animationObjects_.SetActive(true);

                //効果音
                MainSoundManager.Instance_.PlaySE(SeConst.Celebrate);
            });
        }

        /// <summary>
        /// 戻るボタンを押したときの処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            backButtonAction_();
            CloseDialog();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="storyId"></param>
        private void Initialization(int storyId)
        {
            // Only the first story with the ID is used; with no match, the labels and image stay
            // as they were.
            foreach (var tournament in DataManager.MasterData.MasterStory)
            {
                if (tournament.Story_id == storyId)
                {
                    // Story_number 3 gives "stage 3", and the title is wrapped in corner brackets.
                    stageNumberLabel_.text = "stage " + tournament.Story_number;
                    storyTitleLabel_.text = "「" + tournament.Story_name + "」";

                    SetTournamentLabel(tournament.Tournament_id, storyId);
                    SetCharacterTexture(tournament.Represent_character_id);

                    break;
                }
            }
        }

        private void SetTournamentLabel(int tournamentId, int storyId)
        {
            foreach (var temp in DataManager.MasterData.MasterTournament)
            {
                if (temp.Tournament_id == tournamentId)
                {
                    tournamentLabel_.text = "〜" + temp.Tournament_name + "編〜";

                    // The reward is filled only from inside a tournament match, so if the story's
                    // tournament is not found, the reward label is not updated.
                    SetRewardInformation(storyId);

                    break;
                }
            }
        }

        private void SetRewardInformation(int storyId)
        {
            foreach (var storyReward in DataManager.MasterData.MasterStoryReward)
            {
                if (storyReward.Story_id == storyId)
                {
                    // Uses the first reward row for the story and shows its Count as plain text.
                    rewardLabel_.text = storyReward.Count.ToString();
                    break;
                }
            }
        }

        private void SetCharacterTexture(int representCharacterId)
        {
            charaTextureCahcer_.StopLoad();

            // The key is "0" + ID + "_0", so character 12 gives "012_0" and character 123 gives
            // "0123_0".
            charaTextureCahcer_.LoadTexture("0" + representCharacterId.ToString() + "_0");
        }

        public static bool CheckOpen()
        {
            if (DataManager.ResponseStageClose != null)
            {
                // Any positive number of added stories makes the popup open.
                if (DataManager.ResponseStageClose.AddStoryIdCount > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
