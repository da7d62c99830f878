using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;

namespace Valdezo.Parts
{
	/// <summary>
	/// A girl (card) icon: the card's round image, its level in Mode02, and a tap that hands the
	/// card back to the caller.
	/// </summary>
	public class GirlIconSetting : MonoBehaviour
	{
		[SerializeField]
		private UITextureCacher girlTexture_;

		[SerializeField]
		private UILabel levelLabel_;

		[SerializeField]
		private UIButton button_;

		private PlayerCardInfo playerCardInfo_;
		private Action<PlayerCardInfo> tapAction_;

		private void Awake()
		{
			if (button_ != null)
			{
				button_.onClick.Add(new EventDelegate(OnClickIcon));
			}
		}

		/// <summary>
		/// Shows no card: the image and the level are hidden and a tap does nothing.
		/// </summary>
		public void SetData(string textureKey)
		{
			SetDataFromPlayerCardInfo(GirlIconMode.Mode01, textureKey, null);
		}

		/// <summary>
		/// Shows the card (none when null), loading its image under textureKey.
		/// </summary>
		public void SetDataFromPlayerCardInfo(GirlIconMode mode, string textureKey, PlayerCardInfo playerCardInfo, Action loadEndCallback = null, Action<PlayerCardInfo> tapAction = null)
		{
			playerCardInfo_ = playerCardInfo;
			tapAction_ = tapAction;

			bool hasCard = playerCardInfo != null && playerCardInfo.CardInfo != null;
			if (levelLabel_ != null)
			{
				levelLabel_.gameObject.SetActive(hasCard && mode == GirlIconMode.Mode02);
				if (hasCard)
				{
					levelLabel_.text = playerCardInfo.CardInfo.Level.ToString();
				}
			}
			if (girlTexture_ == null)
			{
				return;
			}
			girlTexture_.gameObject.SetActive(hasCard);
			if (!hasCard)
			{
				return;
			}
			girlTexture_.ContainerKey_ = textureKey;
			girlTexture_.format = Format.GirlsRoundIcon;
			girlTexture_.LoadTexture(playerCardInfo.CardInfo.CardId.ToString(), key =>
			{
				if (loadEndCallback != null)
				{
					loadEndCallback();
				}
			});
		}

		private void OnClickIcon()
		{
			if (tapAction_ != null)
			{
				tapAction_(playerCardInfo_);
			}
		}
	}
}
