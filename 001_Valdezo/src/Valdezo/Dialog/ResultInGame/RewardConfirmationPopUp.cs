/*
 * Pops up the first-clear reward for one goal: the goal's title and condition text, one rank
 * badge, and either a card panel with the character's name and rarity or an item panel with an
 * icon loaded through the texture cacher. OpenDialog opens the base dialog first and then fills
 * everything in. It finds the reward either in the difficulty's own firstReward list or, when
 * isAnimation is set, in the master reward table filtered by the music and difficulty of the
 * latest stage-close response. Item icons go through SetRewardTexture, which keeps the last load's
 * container and queue key so it can stop that load before starting another. The OK button plays a
 * sound and closes the dialog.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    public class RewardConfirmationPopUp : BaseDialog
    {
        /// <summary>
        /// コンテナ名。
        /// </summary>
        private const string rewardContaionerName_ = "RewardConfirmationPopUp";

        [SerializeField] private UILabel titleLabel_;
        [SerializeField] private UILabel goalLabel_;
        [SerializeField] private UILabel itemCountLabel_;
        [SerializeField] private UILabel itemTextLabel_;
        public UIButton okButton_;
        [SerializeField] private UISprite rankCSprite_;
        [SerializeField] private UISprite rankBSprite_;
        [SerializeField] private UISprite rankASprite_;
        [SerializeField] private UISprite rankSSprite_;
        [SerializeField] private UISprite rankSSSprite_;
        [SerializeField] private GameObject fullFullObj_;

        [SerializeField] private UITextureCacher girlIcon_;
        [SerializeField] private UILabel girlName_;
        [SerializeField] private UILabel girlCount_;
        [SerializeField] private UILabel girlType_;
        [SerializeField] private GameObject girlInfo_;
        [SerializeField] private GameObject itemInfo_;
        public UITexture texture_;

        /// <summary>
        /// Queue key and container of the most recent icon load; SetRewardTexture reads both to
        /// cancel that load before the next one.
        /// </summary>
        private string loadQue_ = string.Empty;
        private string loadContainerName_ = rewardContaionerName_;

        public void OpenDialog(Action complete, NewMusicPlayGoalsPopup.GoalCategory goalCategory,
            NewMusicPlayGoalsPopup.RankState rankState, string goalCount,
            Scene.MusicSelect.MusicSet.Difficulty difficulty, bool isAnimation)
        {
            // The caller's callback is wrapped so that a null complete is skipped; the labels
            // below are filled after the open call returns.
            base.OpenDialog(() => { complete?.Invoke(); }, null, false);

            // Turned back on every time because the FullFull case hides it; a category not listed
            // below leaves the title and goal text as they were.
            titleLabel_.gameObject.SetActive(true);
            switch (goalCategory)
            {
                case NewMusicPlayGoalsPopup.GoalCategory.Score:
                    titleLabel_.text = "SCORE";
                    // goalCount is inserted as given, so "500000" gives スコアを「500000」以上.
                    goalLabel_.text = "スコアを「" + goalCount + "」以上";
                    break;
                case NewMusicPlayGoalsPopup.GoalCategory.Combo:
                    titleLabel_.text = "COMBO";
                    goalLabel_.text = "最大コンボ数「" + goalCount + "」以上";
                    break;
                case NewMusicPlayGoalsPopup.GoalCategory.Clear:
                    titleLabel_.text = "CLEAR";
                    goalLabel_.text = "クリア回数「" + goalCount + "回」以上";
                    break;
                case NewMusicPlayGoalsPopup.GoalCategory.Mirror:
                    titleLabel_.text = "MIRROR";
                    goalLabel_.text = "ミラーボーナス「" + goalCount + "％」以上";
                    break;
                case NewMusicPlayGoalsPopup.GoalCategory.FullFull:
                    // FullFull shows no title and hides all five rank sprites.
                    titleLabel_.gameObject.SetActive(false);
                    rankCSprite_.gameObject.SetActive(false);
                    rankBSprite_.gameObject.SetActive(false);
                    rankASprite_.gameObject.SetActive(false);
                    rankSSprite_.gameObject.SetActive(false);
                    rankSSSprite_.gameObject.SetActive(false);
                    goalLabel_.text = "フルコンボ&フルミラーボーナス同時達成";
                    break;
            }

            // Runs after the category switch: each listed state shows exactly one rank sprite and
            // hides fullFullObj_. For FullFull, a listed rank state therefore turns one sprite
            // back on, while any other state keeps them all hidden.
            switch (rankState)
            {
                case NewMusicPlayGoalsPopup.RankState.CRank:
                    rankCSprite_.gameObject.SetActive(true);
                    rankBSprite_.gameObject.SetActive(false);
                    rankASprite_.gameObject.SetActive(false);
                    rankSSprite_.gameObject.SetActive(false);
                    rankSSSprite_.gameObject.SetActive(false);
                    fullFullObj_.SetActive(false);
                    break;
                case NewMusicPlayGoalsPopup.RankState.BRank:
                    rankCSprite_.gameObject.SetActive(false);
                    rankBSprite_.gameObject.SetActive(true);
                    rankASprite_.gameObject.SetActive(false);
                    rankSSprite_.gameObject.SetActive(false);
                    rankSSSprite_.gameObject.SetActive(false);
                    fullFullObj_.SetActive(false);
                    break;
                case NewMusicPlayGoalsPopup.RankState.ARank:
                    rankCSprite_.gameObject.SetActive(false);
                    rankBSprite_.gameObject.SetActive(false);
                    rankASprite_.gameObject.SetActive(true);
                    rankSSprite_.gameObject.SetActive(false);
                    rankSSSprite_.gameObject.SetActive(false);
                    fullFullObj_.SetActive(false);
                    break;
                case NewMusicPlayGoalsPopup.RankState.SRank:
                    rankCSprite_.gameObject.SetActive(false);
                    rankBSprite_.gameObject.SetActive(false);
                    rankASprite_.gameObject.SetActive(false);
                    rankSSprite_.gameObject.SetActive(true);
                    rankSSSprite_.gameObject.SetActive(false);
                    fullFullObj_.SetActive(false);
                    break;
                case NewMusicPlayGoalsPopup.RankState.SSRank:
                    rankCSprite_.gameObject.SetActive(false);
                    rankBSprite_.gameObject.SetActive(false);
                    rankASprite_.gameObject.SetActive(false);
                    rankSSprite_.gameObject.SetActive(false);
                    rankSSSprite_.gameObject.SetActive(true);
                    fullFullObj_.SetActive(false);
                    break;
            }

            if (!isAnimation)
            {
                // ForEach has no early exit, so when several entries match both rank and target,
                // each one writes the same labels and the last one's values remain.
                difficulty.firstReward.ForEach(reward =>
                {
                    // The enums are compared as ints, so the reward's Rank and Target fields must
                    // use the same numbering as RankState and GoalCategory.
                    if (reward.Rank == (int)rankState && reward.Target == (int)goalCategory)
                    {
                        if (reward.Type == (int)GiftItemType.Card)
                        {
                            girlInfo_.SetActive(true);
                            var card = FindData.GetMasterCard(reward.Id);
                            // The character comes from the card's Character_id; the name label
                            // reads as the character name, a bar, then the rarity text.
                            var chara = FindData.GetMasterCharacter(card.Character_id);
                            girlIcon_.LoadTexture(reward.Type.ToString(), reward.Id.ToString(), null);
                            girlName_.text = chara.Character_name + "|" +
                                             RarityConverter.ConvertRarityToString(card.Rarity);
                            girlCount_.text = reward.Count.ToString();
                            girlType_.text =
                                GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                                    GiftItemTypeConverter.ConvertGiftItemTypeFromInt(reward.Type));
                        }
                        else
                        {
                            // Neither girlInfo_ nor itemInfo_ is hidden anywhere in this method,
                            // so when no reward matches, both keep whatever state they already
                            // had.
                            itemInfo_.SetActive(true);
                            SetRewardTexture(reward.Type, reward.Id);
                            itemCountLabel_.text = reward.Count.ToString();
                            itemTextLabel_.text =
                                GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                                    GiftItemTypeConverter.ConvertGiftItemTypeFromInt(reward.Type));
                        }
                    }
                });
            }
            else
            {
                // This branch takes the music and difficulty from the latest stage-close response
                // rather than from the passed difficulty, and the break below stops it at the
                // first entry matching all four fields.
                foreach (var reward in DataManager.MasterData.MasterStageFirstReward)
                {
                    if (reward.Music_id == DataManager.ResponseStageClose.MusicId &&
                        reward.Difficulty == DataManager.ResponseStageClose.Difficulty &&
                        reward.Rank == (int)rankState &&
                        reward.Target == (int)goalCategory)
                    {
                        if (reward.Type == (int)GiftItemType.Card)
                        {
                            girlInfo_.SetActive(true);

                            var card = FindData.GetMasterCard(reward.Id);
                            var chara = FindData.GetMasterCharacter(card.Character_id);
                            girlIcon_.LoadTexture(reward.Type.ToString(), reward.Id.ToString(), null);
                            girlName_.text = chara.Character_name + "|" +
                                             RarityConverter.ConvertRarityToString(card.Rarity);
                            girlCount_.text = reward.Count.ToString();
                            girlType_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                                GiftItemTypeConverter.ConvertGiftItemTypeFromInt(reward.Type));
                        }
                        else
                        {
                            itemInfo_.SetActive(true);
                            SetRewardTexture(reward.Type, reward.Id);
                            itemCountLabel_.text = reward.Count.ToString();
                            itemTextLabel_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                                GiftItemTypeConverter.ConvertGiftItemTypeFromInt(reward.Type));
                        }

                        break;
                    }
                }
            }
        }

        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // Closes with no callbacks; the completion passed to OpenDialog was handed to the open
            // call, not to this close.
            CloseDialog(null, null, false);
        }

        /// <summary>
        /// Stops the previous request before starting a new one so a late texture cannot replace
        /// the current icon. The stop goes to the container that took the previous load; each load
        /// goes to a container named with the type appended; for type 3 that is "RewardConfirmationPopUp3".
        /// </summary>
        private void SetRewardTexture(int type, int id)
        {
            // On the first call the container is the base name and the queue key is still empty.
            Singleton<TextureCacher>.Instance.GetContainer(loadContainerName_).StopLoad(loadQue_);
            loadContainerName_ = rewardContaionerName_ + type.ToString();
            loadQue_ = Singleton<TextureCacher>.Instance.GetContainer(loadContainerName_).LoadTexture(
                texture_,
                Format.Reward,
                type.ToString(),
                id.ToString(),
                GetRewardIconTextureCallBack);
        }

        /// <summary>
        /// The key is the base container name plus the string the loader passes back, built the
        /// same way as the container names in SetRewardTexture.
        /// </summary>
        private void GetRewardIconTextureCallBack(string idid)
        {
            //You need to clear the cache after using it with unique ID.
            TextureCacher.ClearByKey(rewardContaionerName_ + idid.ToString());
        }
    }
}
