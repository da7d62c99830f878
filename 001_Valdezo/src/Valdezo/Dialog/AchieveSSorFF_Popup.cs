/*
 * Shows the popup that follows a completed goal mission. A flag picks either the SS-rank set or
 * the full-full set of textures, objects and labels. The code then scans the first-clear reward
 * master rows for those matching the just-closed stage's music and difficulty plus the given rank
 * and goal category. Each match fills either the card panel or the item panel. Item icons load
 * through a texture container named after the reward type, and any earlier pending load is stopped
 * before a new one starts. The dialog then opens through the base class and forwards the
 * completion callback.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Dialog
{
    /// <summary>
    /// 目標ミッションコンプリート後に出る演出
    /// </summary>
    public class AchieveSSorFF_Popup : BaseDialog
    {
        /// <summary>
        /// Base name of the reward icon container. SetRewardTexture appends the reward type, so
        /// type 3 uses the container "AchieveSSorFF_Popup3".
        /// </summary>
        private const string rewardContaionerName_ = "AchieveSSorFF_Popup";

        [SerializeField]
        private Common.UITextureCacher Petit_Elena_pg9;
        [SerializeField]
        private Common.UITextureCacher Petit_Fumio_pg3;
        [SerializeField]
        private Common.UITextureCacher Petit_Chloe_pg7;
        [SerializeField]
        private Common.UITextureCacher Petit_Kokomi_pg4;
        [SerializeField]
        private UILabel itemCountLabel_;
        [SerializeField]
        private UILabel itemTextLabel_;
        public UITexture texture_;
        [SerializeField]
        private GameObject SSRankObj_;
        [SerializeField]
        private GameObject fullFullObj_;
        [SerializeField]
        private UILabel SStext_;
        [SerializeField]
        private UILabel FFtext_;
        [SerializeField]
        public UIButton closeButton_;
        [SerializeField]
        private GameObject girlInfo_;
        [SerializeField]
        private GameObject itemInfo_;
        [SerializeField]
        private Common.UITextureCacher girlIcon_;
        [SerializeField]
        private UILabel girlType_;
        [SerializeField]
        private UILabel girlCount_;
        [SerializeField]
        private UILabel girlName_;

        /// <summary>
        /// Handle returned by the most recent reward icon load. It stays empty until the first item
        /// reward is shown, and it is handed to StopLoad so that a new load cancels the previous
        /// one.
        /// </summary>
        private string loadQue_ = string.Empty;

        // Container name of the pending icon load.
        private string loadContainerName_ = rewardContaionerName_;

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        public void OpenDialog_(System.Action complete, NewMusicPlayGoalsPopup.GoalCategory goalCategory,NewMusicPlayGoalsPopup.RankState rankState,bool isSSrank)
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            // Only one of the two visual sets stays visible: the chosen pair of textures loads,
            // and the other set's object and label are hidden.
            if (isSSrank)
            {
                
                Petit_Elena_pg9.LoadTexture("9");
                Petit_Fumio_pg3.LoadTexture("3");


                fullFullObj_.SetActive(false);
                FFtext_.gameObject.SetActive(false);
                SSRankObj_.SetActive(true);
                SStext_.gameObject.SetActive(true);
            }
            else
            {
                

                Petit_Chloe_pg7.LoadTexture("7");
                Petit_Kokomi_pg4.LoadTexture("4");

                SSRankObj_.SetActive(false);
                SStext_.gameObject.SetActive(false);
                fullFullObj_.SetActive(true);
                FFtext_.gameObject.SetActive(true); 
                
            }

            // A row matches on music id and difficulty from the latest stage-close response, and
            // on rank and target compared against the enum arguments cast to int.
            foreach (var r in DataManager.MasterData.MasterStageFirstReward)
            {

                if ((r.Music_id == DataManager.ResponseStageClose.MusicId)
                && (r.Difficulty == DataManager.ResponseStageClose.Difficulty)
                && (r.Rank == (int)rankState)
               && (r.Target == (int)goalCategory))
                {
                    // Type 1 is handled as a card. Its character comes from the card's
                    // Character_id and supplies the name, which is joined to the rarity text with
                    // "|". The loop continues after a card row, and only an item row ends it.
                    if(r.Type == 1)
                    {
                        girlInfo_.SetActive(true);
                        MasterCard card = FindData.GetMasterCard(r.Id);
                        MasterCharacter character = FindData.GetMasterCharacter(card.Character_id);
                        // The icon is looked up by the reward type and id as strings.
                        girlIcon_.LoadTexture(r.Type.ToString(), r.Id.ToString());
                        girlName_.text = character.Character_name + "|" + RarityConverter.ConvertRarityToString(card.Rarity);
                        girlCount_.text = r.Count.ToString();
                        girlType_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(r.Type));
                    }
                    else
                    {
                        // Every non-card type uses the item panel, and the break stops the scan at
                        // the first matching item row.
                        itemInfo_.SetActive(true);
                        SetRewardTexture(r.Type, r.Id);
                        itemCountLabel_.text = r.Count.ToString();
                        itemTextLabel_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(r.Type));
                        break;
                    }
                }
            }
            // complete is invoked without a null check, so callers must pass a non-null action.
            OpenDialog(() => 
            {
                complete(); 
            });
              
        }
        /// <summary>
        /// 報酬画像設定
        /// </summary>
        private void SetRewardTexture(int type, int id)
        {
            // The stop goes to the container of the pending load, the name plus its type.
            Common.TextureCacher.Instance.GetContainer(loadContainerName_).StopLoad(loadQue_);
            // The stop above targets the container of the previous load. The name is rebuilt here
            // so the next stop reaches the container this load runs in.
            loadContainerName_ = rewardContaionerName_ + type.ToString();

            loadQue_ = Common.TextureCacher.Instance.GetContainer(loadContainerName_).LoadTexture(texture_, Format.Reward, type.ToString(), id.ToString(), GetRewardIconTextureCallBack);
        }
        private void GetRewardIconTextureCallBack(string idid)
        {
            // The cleared key is the base name plus the string the loader hands back.
            Common.TextureCacher.ClearByKey(rewardContaionerName_ + idid.ToString());
        }

        /// <summary>
        /// complete is optional and is passed straight to CloseDialog after the close sound plays.
        /// </summary>
        public void OnCloseButton(System.Action complete = null)
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog(complete);
        }
    }
}
