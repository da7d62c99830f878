/*
 * Fills one row of the avatar replay music list and reports taps on its lock icon. SetUp first
 * stores a callback. It then writes the date, lock state, score, combo, rank S, Easy difficulty
 * and random best-score and full-combo highlights through the serialized ViewContainer. The
 * overridden TapCheckColliderDictionary maps the lock icon's collider to ProtectionAction. A tap
 * routed through that table passes this row to the stored callback.
 */
using System;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	public sealed class ScrollRowAvatarReplayMusic : ScrollRowBase
	{
		[Serializable]
		public class ViewContainer
		{
			[SerializeField]
			[Header("日付ラベル")]
			private UILabel dateLabel;

			[SerializeField]
			[Header("ロック画像")]
			private UISprite protectIcon;

			[SerializeField]
			[Header("ロック画像 collider")]
			private UIWidgetCollider protectIconCollider;

			[SerializeField]
			[Header("スコアラベル")]
			private UILabel scoreLabel;

			[SerializeField]
			[Header("コンボラベル")]
			private UILabel comboLabel;

			[SerializeField]
			[Header("着替えアイコン頭")]
			private UISprite dressIconHead;

			[SerializeField]
			[Header("着替えアイコン体")]
			private UISprite dressIconBody;

			[SerializeField]
			[Header("着替えアイコン足")]
			private UISprite dressIconLeg;

			[SerializeField]
			[Header("ランクアイコン")]
			private UISprite rankIcon;

			[SerializeField]
			[Header("フルコンボアイコン")]
			private UISprite fullComboIcon;

			[SerializeField]
			[Header("ベストスコアアイコン")]
			private UISprite bestScoreIcon;

			[SerializeField]
			[Header("難易度アイコン")]
			private DifficultyIcon difficultyIcon;

			/// <summary>
			/// Sprite names for the locked and unlocked looks. The lock is always drawn; only its
			/// sprite changes.
			/// </summary>
			private static readonly string PROTECT_ICON_SPRITE_NAME_ENABLE = "Costume_Protection_ON";

			private static readonly string PROTECT_ICON_SPRITE_NAME_DISABLE = "Costume_Protection_OFF";

			public bool Valid()
			{
				if (dateLabel == null)
				{
					Debug.Log.Error("dateLabel is not set.");
					return false;
				}
				if (protectIcon == null)
				{
					Debug.Log.Error("protectIcon is not set.");
					return false;
				}
				if (protectIconCollider == null)
				{
					Debug.Log.Error("protectIconCollider is not set.");
					return false;
				}
				if (scoreLabel == null)
				{
					Debug.Log.Error("scoreLabel is not set.");
					return false;
				}
				if (dressIconHead == null)
				{
					Debug.Log.Error("dressIconHead is not set.");
					return false;
				}
				if (dressIconBody == null)
				{
					Debug.Log.Error("dressIconBody is not set.");
					return false;
				}
				if (dressIconLeg == null)
				{
					Debug.Log.Error("dressIconLeg is not set.");
					return false;
				}
				if (rankIcon == null)
				{
					Debug.Log.Error("rankIcon is not set.");
					return false;
				}
				if (fullComboIcon == null)
				{
					Debug.Log.Error("fullComboIcon is not set.");
					return false;
				}
				if (bestScoreIcon == null)
				{
					Debug.Log.Error("bestScoreIcon is not set.");
					return false;
				}
				if (difficultyIcon == null)
				{
					Debug.Log.Error("difficultyIcon is not set.");
				}
				return true;
			}

			public void SetDateLabel(string dateText)
			{
				dateLabel.text = dateText;
			}

			public void SetProtectIcon(bool isEnable)
			{
				string spriteName = string.Empty;
				if (isEnable)
				{
					spriteName = PROTECT_ICON_SPRITE_NAME_ENABLE;
				}
				else
				{
					spriteName = PROTECT_ICON_SPRITE_NAME_DISABLE;
				}
				protectIcon.spriteName = spriteName;
			}

			/// <summary>
			/// Exposes the collider so the row can register it in its tap table. The collider stays
			/// private to the container.
			/// </summary>
			public UIWidgetCollider GetProtectionCollider()
			{
				return protectIconCollider;
			}

			public void SetScoreLable(int number)
			{
				scoreLabel.text = string.Empty + number;
			}

			public void SetComboLabel(int number)
			{
				comboLabel.text = string.Empty + number;
			}

			public void SetDressIconHead()
			{
			}

			public void SetDressIconBody()
			{
			}

			public void SetDressIconLeg()
			{
			}

			/// <summary>
			/// Builds the sprite name by appending the rank letter, for example S gives
			/// "Avatar_TheaterScoreRankS". A rank other than C, B, A or S leaves only the bare
			/// prefix as the sprite name.
			/// </summary>
			public void SetRankIcon(ScoreRank rank)
			{
				string spriteName = "Avatar_TheaterScoreRank";
				if (rank == ScoreRank.C)
				{
					spriteName += "C";
				}
				else if (rank == ScoreRank.B)
				{
					spriteName += "B";
				}
				else if (rank == ScoreRank.A)
				{
					spriteName += "A";
				}
				else if (rank == ScoreRank.S)
				{
					spriteName += "S";
				}
				rankIcon.spriteName = spriteName;
			}

			/// <summary>
			/// Changes the label tint and the icon together, faint yellow and shown for true, white
			/// and hidden for false, so the two stay in step.
			/// </summary>
			public void SetFullCombo(bool isEnable)
			{
				if (isEnable)
				{
					comboLabel.color = ValdezoColor.Faint_Yellow;
				}
				else
				{
					comboLabel.color = Color.white;
				}
				fullComboIcon.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// Same pairing as SetFullCombo, but for the score label and the best-score icon.
			/// </summary>
			public void SetBestScore(bool isEnable)
			{
				if (isEnable)
				{
					scoreLabel.color = ValdezoColor.Faint_Yellow;
				}
				else
				{
					scoreLabel.color = Color.white;
				}
				bestScoreIcon.cachedGameObject.SetActive(isEnable);
			}

			public void SetDifficultyIcon(Difficulty difficulty)
			{
				difficultyIcon.SetUp(difficulty, DifficultyIcon.DifficultyIconType.NORMAL);
			}
		}

		public delegate void OnClickProtection(ScrollRowAvatarReplayMusic cell);

		[SerializeField]
		public ViewContainer viewContainer = default(ViewContainer);

		/// <summary>
		/// Null until SetUp runs. ProtectionAction checks for null, so a tap before SetUp does
		/// nothing.
		/// </summary>
		private OnClickProtection onClickProtection;

		private bool Valid()
		{
			if (!viewContainer.Valid())
			{
				Debug.Log.Error("viewContainer is not valid.");
				return false;
			}
			return true;
		}

		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this))
			{
				Valid();
			}
		}

		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// The callback is stored before the view is filled. Each call replaces the earlier
		/// callback.
		/// </summary>
		public void SetUp(OnClickProtection onClickProtection)
		{
			this.onClickProtection = onClickProtection;
			viewContainer.SetDateLabel(string.Empty);
			viewContainer.SetProtectIcon(true);
			viewContainer.SetScoreLable(1234567890);
			viewContainer.SetComboLabel(1234);
			viewContainer.SetDressIconHead();
			viewContainer.SetDressIconBody();
			viewContainer.SetDressIconLeg();
			viewContainer.SetRankIcon(ScoreRank.S);
			// Range(0, 2) returns 0 or 1, so each highlight is on about half the time,
			// independently of the other.
			viewContainer.SetFullCombo(UnityEngine.Random.Range(0, 2) == 0);
			viewContainer.SetBestScore(UnityEngine.Random.Range(0, 2) == 0);
			viewContainer.SetDifficultyIcon(Difficulty.Easy);
		}

		/// <summary>
		/// The table is built on the first get and then reused. Assigning null through the setter
		/// makes the next get rebuild it. Dictionary.Add throws on a null key, so the protection
		/// collider must be set before the first read.
		/// </summary>
		protected override Dictionary<UIWidgetCollider, Action<UIWidgetCollider>> TapCheckColliderDictionary
		{
			get
			{
				if (tapCheckColliderDictionary == null)
				{
					tapCheckColliderDictionary = new Dictionary<UIWidgetCollider, Action<UIWidgetCollider>>();
					tapCheckColliderDictionary.Add(viewContainer.GetProtectionCollider(), ProtectionAction);
				}
				return tapCheckColliderDictionary;
			}
			set
			{
				tapCheckColliderDictionary = value;
			}
		}

		/// <summary>
		/// The tapped collider argument is not used; the callback always receives this row.
		/// </summary>
		private void ProtectionAction(UIWidgetCollider obj)
		{
			if (onClickProtection != null)
			{
				onClickProtection(this);
			}
		}
	}
}
