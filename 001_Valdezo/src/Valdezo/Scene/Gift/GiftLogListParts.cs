/*
 * Drives one row of the gift log scroll list. It caches its GameObject and Transform, reports a
 * fixed row size, and loads the icon for the gift held in GiftStatus_. GiftStatus_ must be set
 * before SetGiftIconTexture is called, because the load reads the gift's type, item id and times.
 * Each load goes through a TextureCacher container whose name is built from the gift's get and
 * send times. The previous queued load is stopped first, and the load's callback clears the cache
 * stored under that container name.
 */
using UnityEngine;
using UnityEngine.Events;
using Valdezo.Utility;
using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.Scene.Common;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Gift
{
	public class GiftLogListParts : ScrollRowBase
	{
		private GameObject mGameObject_;
		private Transform mTransform_;
		public GameObject cautionLabel_;
		public UILabel giftNameLabel_;
		public UILabel getTimeLabel_;
		public UILabel giftCommentLabel_;
		public UISprite lessonOnlySprite_;
		public UISprite powerUpOnlySprite_;
		public UITexture giftIconTexture_;
		public string giftIconTextureKey_;
		/// <summary>
		/// Queue handle returned by the latest LoadTexture call; StopPreviousLoad passes it to
		/// StopLoad so the earlier request is stopped before a new one starts.
		/// </summary>
		public string loadQue_ = string.Empty;
		/// <summary>
		/// Container of the load in loadQue_; null until the first load, in which case
		/// StopPreviousLoad uses the new container name instead.
		/// </summary>
		private string loadContainerName_ = null;
		/// <summary>
		/// Prefix of every container name; the gift's GetTime_ and SendTime_ strings are appended
		/// to it, as prefix + GetTime_ + SendTime_.
		/// </summary>
		private readonly string giftIconTextureContainerName_ = "GetGiftIcon_GiftLogListParts";

		public GiftStatus GiftStatus_
		{
			get;
			set;
		}
		

		protected override void Awake()
		{
			mGameObject_ = gameObject;
			mTransform_ = transform;
		}

		public void SetDepth(int baseDepth)
		{
		}

		public override GameObject CachedGameObject_
		{
			get
			{
				// Unity's bool test on an object is also false once it is destroyed, so the
				// reference is fetched again when unset or destroyed.
				if (!mGameObject_)
				{
					mGameObject_ = gameObject;
				}
				return mGameObject_;
			}
		}

		public override Transform CachedTransform_
		{
			get
			{
				if (!mTransform_)
				{
					mTransform_ = transform;
				}

				return mTransform_;
			}
		}

		public override Vector2 Size_
		{
			get
			{
				// Every row reports the same 1500 by 190 size, whatever gift it shows.
				return new Vector2(1500, 190);
			}
		}

		public void SetGiftIconTexture()
		{
			GetGiftIconTexture();
		}

		/// <summary>
		/// Stops this row's queued icon load in the container it was started in, and keeps the
		/// container of the load that follows.
		/// </summary>
		private void StopPreviousLoad(string containerName)
		{
			// On the first call loadContainerName_ is null, so the stop goes to the new container;
			// later calls target the container of the previous load, even if the gift's times have
			// changed since.
			TextureCacher.Instance.GetContainer(loadContainerName_ ?? containerName).StopLoad(loadQue_);
			loadContainerName_ = containerName;
		}

		private void GetGiftIconTexture()
		{
			// Type_ is a raw int that the converter maps to GiftItemType; this throws if
			// GiftStatus_ has not been set.
			GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(GiftStatus_.Type_);
			switch (giftItemType)
			{
				case GiftItemType.Card:
					StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
					giftIconTextureKey_ = GiftStatus_.ItemId_.ToString();
					loadQue_ = TextureCacher.Instance.GetContainer(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString()).LoadTexture(
						giftIconTexture_,
						Format.GirlsSmallCard,
						giftIconTextureKey_,
						GetGiftIconTextureCallBack);
					// Card textures are stretched horizontally by the card aspect ratio (X over Y)
					// with height left at 1; every other branch sets scale back to one, so an
					// earlier card scale does not persist.
					giftIconTexture_.gameObject.transform.localScale = new Vector3(GiftDisplayManager.cardImageAspectX / GiftDisplayManager.cardImageAspectY, 1, 1);
					break;
				case GiftItemType.Costume:
					StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
					giftIconTextureKey_ = GiftStatus_.ItemId_.ToString();
					loadQue_ = TextureCacher.Instance.GetContainer(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString()).LoadTexture(
						  giftIconTexture_,
						  Format.CostumeSmallCard,
						  giftIconTextureKey_,
						  GetGiftIconTextureCallBack);
					giftIconTexture_.gameObject.transform.localScale = Vector3.one;
					break;
				case GiftItemType.Gal:
				case GiftItemType.AvatarMaterial:
				case GiftItemType.CostumeOverLimitMaterial:
				case GiftItemType.LuckStone:
				case GiftItemType.GachaPt:
				case GiftItemType.LoveCrystal:
				case GiftItemType.LuckStoneAdditional:
					StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
					// Reward-format icons are looked up by the raw type number plus the item id,
					// whereas cards and costumes use the item id alone.
					loadQue_ = TextureCacher.Instance.GetContainer(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString()).LoadTexture(
						giftIconTexture_,
						  Format.Reward,
						  GiftStatus_.Type_.ToString(),
						  GiftStatus_.ItemId_.ToString(),
						  GetGiftIconTextureCallBack);
					giftIconTexture_.gameObject.transform.localScale = Vector3.one;
					break;
				case GiftItemType.Story:
					StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
					loadQue_ = TextureCacher.Instance.GetContainer(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString()).LoadTexture(
						giftIconTexture_,
						  Format.Reward,
						  GiftStatus_.Type_.ToString(),
						  // ストーリー報酬の場合はどの台詞でも取得時にはイベントを配布しているので、一律で0を設定(ダイアログ表示時に再度GiftStatusを更新する)
						  0.ToString(),
						  GetGiftIconTextureCallBack);
					giftIconTexture_.gameObject.transform.localScale = Vector3.one;
					break;
				case GiftItemType.Item:
					StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
					loadQue_ = TextureCacher.Instance.GetContainer(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString()).LoadTexture(
						 giftIconTexture_,
						 Format.Reward,
						 GiftStatus_.Type_.ToString(),
						 GiftStatus_.ItemId_.ToString(),
						 GetGiftIconTextureCallBack);
					giftIconTexture_.gameObject.transform.localScale = Vector3.one;
					break;
				default:
					// Unknown types only log an error: no previous load is stopped, and loadQue_
					// keeps its old handle.
					Log.Error(giftItemType + "はテクスチャ読み込みを設定していません@" + "GiftListParts");	// @StringCheck@gp
					break;
			}
		}

		private void GetGiftIconTextureCallBack(string id)
		{
			// Rebuilds the container name from the current GiftStatus_; it matches the name the
			// load used only if the gift's times have not changed since the load began.
			TextureCacher.ClearByKey(giftIconTextureContainerName_ + GiftStatus_.GetTime_.ToString() + GiftStatus_.SendTime_.ToString());
		}
	}
}
