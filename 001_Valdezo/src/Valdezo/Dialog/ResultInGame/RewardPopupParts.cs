/*
 * One row of the goal-reward scroll list. Its public fields are filled from GoalRewardStatus_ by
 * the extension methods in RewardPopupPartsBuilder. SetUp then shows either the card panel, with
 * an icon loaded through UITextureCacher, or the item panel, with an icon loaded through the
 * shared texture cacher. The cached GameObject and Transform are captured in Awake and fetched
 * again if they have gone missing.
 */
using Valdezo.Common;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    public class RewardPopupParts : Scene.Common.UI.ScrollView.ScrollRowBase
    {
        /// <summary>
        /// コンテナ名。
        /// </summary>
        private const string rewardContaionerName_ = "RewardConfirmationPopUp";

        public int target_;
        public int rank_;
        public int type_;
        public int count_;
        public int itemId_;
        public string name_;
        public GoalRewardStatus GoalRewardStatus_ { get; set; }

        public UISprite rewardTargetIcon_;

        public UISprite allClearImage_;

        public UISprite clearImage_;

        public UILabel itemCountLabel_;
        public UILabel itemTextLabel_;

        public UISprite rewardTargetIconName_;

        public UISprite fullFullIcon_;

        private GameObject mGameObject_;
        private Transform mTransform_;

        public UITexture texture_;

        [SerializeField] private GameObject girlInfo_;
        [SerializeField] private GameObject itemInfo_;
        [SerializeField] private UITextureCacher girlIcon_;
        public UILabel girlCount_;
        public UILabel girlType_;
        public UILabel girlName_;

        private string loadQue_ = string.Empty;
        /// <summary>
        /// Shares the base container name with RewardConfirmationPopUp, so both load item icons
        /// into the same per-type containers.
        /// </summary>
        private string loadContainerName_ = rewardContaionerName_;

        public void SetRewardTexture()
        {
            // Cancels this row's previous icon load first, so a reused row given a new reward does
            // not receive the old texture.
            Singleton<TextureCacher>.Instance.GetContainer(loadContainerName_).StopLoad(loadQue_);
            loadContainerName_ = rewardContaionerName_ + type_.ToString();
            loadQue_ = Singleton<TextureCacher>.Instance.GetContainer(loadContainerName_).LoadTexture(
                texture_,
                Format.Reward,
                type_.ToString(),
                itemId_.ToString(),
                GetRewardIconTextureCallBack);
        }

        private void GetRewardIconTextureCallBack(string idid)
        {
            //You need to clear the cache after using it with unique ID.
            TextureCacher.ClearByKey(rewardContaionerName_ + idid.ToString());
        }

        protected override void Awake()
        {
            mGameObject_ = base.gameObject;
            mTransform_ = base.transform;
        }

        public void SetUp()
        {
            // Both panels are hidden first so a reused row never keeps the panel from its previous
            // reward; type_ and itemId_ must already be set.
            girlInfo_.SetActive(false);
            itemInfo_.SetActive(false);

            if (type_ == (int)GiftItemType.Card)
            {
                girlInfo_.SetActive(true);

                girlIcon_.LoadTexture(type_.ToString(), itemId_.ToString(), null);
            }
            else
            {
                itemInfo_.SetActive(true);

                SetRewardTexture();
            }
        }

        public override GameObject CachedGameObject_
        {
            get
            {
                //使うかは解りませんが、mGameObject_にnullが入っている場合は、
                //何らかの理由でOnDestryされている可能性がありますので、再度この場で
                //更新しておきます。
                if (!mGameObject_)
                {
                    // Unity's overloaded bool check treats a destroyed object as missing as well,
                    // so this also replaces a destroyed reference, not only a null one.
                    mGameObject_ = base.gameObject;
                }

                return mGameObject_;
            }
        }

        public override Transform CachedTransform_
        {
            get
            {
                //使うかは解りませんが、mTransform_にnullが入っている場合は、
                //何らかの理由でOnDestryされている可能性がありますので、再度この場で
                //更新しておきます。

                if (!mTransform_)
                {
                    mTransform_ = base.transform;
                }

                return mTransform_;
            }
        }

        public override Vector2 Size_
        {
            // Every row reports the same 1400 x 135 size, whatever reward it shows.
            get { return new Vector2(1400, 135); }
        }
    }
}
