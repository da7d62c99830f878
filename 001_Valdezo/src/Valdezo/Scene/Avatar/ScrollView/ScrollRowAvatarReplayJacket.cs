/*
 * Fills one row of the avatar replay jacket list. SetUp writes fixed values into the serialized
 * ViewContainer: empty texts, the numbers 1234567890 and 1234, Easy difficulty, and a random
 * on/off state for the full-combo and play-pop icons. It also picks a random music id from 1 to 10
 * for the icon. The icon goes through the owning scrollView: the row stops its own running load,
 * stores the id as a three-digit key, and starts a new load. The public SetMusicIcon(Texture2D)
 * overload puts a texture on the icon widget.
 */
using System;
using Valdezo.Common;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	public sealed class ScrollRowAvatarReplayJacket : ScrollRowBase
	{
		/// <summary>
		/// None of the setters check their widget for null, so a missing inspector reference throws
		/// when the setter runs; Valid only logs the problem.
		/// </summary>
		[SerializeField]
		private ViewContainer viewContainer = default(ViewContainer);

		/// <summary>
		/// This field is not serialized, so whoever creates the row must assign it before SetUp
		/// runs. SetUp calls SetMusicIcon(int), which uses it without a null check.
		/// </summary>
		[NonSerialized]
		public ScrollViewAvatarReplayJacket scrollView;

		/// <summary>
		/// Starts empty and then holds a zero-padded id, for example 7 becomes "007" and 10 becomes
		/// "010".
		/// </summary>
		[NonSerialized]
		public string imageLoadKey = string.Empty;

		[Serializable]
		private class ViewContainer
		{
			[SerializeField]
			[Header("日付ラベル")]
			private UILabel dateLabel;

			[SerializeField]
			[Header("タイトルラベル")]
			private UILabel titleLable;

			[SerializeField]
			[Header("キャラクターネームラベル")]
			private UILabel characterNameLable;

			[SerializeField]
			[Header("CVネームラベル")]
			private UILabel cvNameLable;

			[SerializeField]
			[Header("スコアラベル")]
			private UILabel scoreLabel;

			[SerializeField]
			[Header("コンボラベル")]
			private UILabel comboLabel;

			[SerializeField]
			[Header("フルコンボアイコン")]
			private UISprite fullComboIcon;

			[SerializeField]
			[Header("早速プレイアイコン")]
			private UISprite playPop;

			[SerializeField]
			[Header("難易度アイコン")]
			private DifficultyIcon difficultyIcon;

			[SerializeField]
			[Header("楽曲アイコン")]
			private UITexture musicIcon;

			/// <summary>
			/// Checks the fields in declaration order and returns at the first missing one, so each
			/// run logs only one name; fixing it may reveal the next.
			/// </summary>
			public bool Valid()
			{
				if (dateLabel == null)
				{
					Debug.Log.Error("dateLabel is not set.");
					return false;
				}
				if (titleLable == null)
				{
					Debug.Log.Error("titleLable is not set.");
					return false;
				}
				if (characterNameLable == null)
				{
					Debug.Log.Error("characterNameLable is not set.");
					return false;
				}
				if (cvNameLable == null)
				{
					Debug.Log.Error("cvNameLable is not set.");
					return false;
				}
				if (scoreLabel == null)
				{
					Debug.Log.Error("scoreLabel is not set.");
					return false;
				}
				if (comboLabel == null)
				{
					Debug.Log.Error("comboLabel is not set.");
					return false;
				}
				if (fullComboIcon == null)
				{
					Debug.Log.Error("fullComboIcon is not set.");
					return false;
				}
				if (playPop == null)
				{
					Debug.Log.Error("playPop is not set.");
					return false;
				}
				if (difficultyIcon == null)
				{
					Debug.Log.Error("difficultyIcon is not set.");
					return false;
				}
				if (musicIcon == null)
				{
					Debug.Log.Error("musicIcon is not set.");
					return false;
				}
				return true;
			}

			public void SetDateLabel(string dateText)
			{
				dateLabel.text = dateText;
			}

			public void SetTitleLable(string titleText)
			{
				titleLable.text = titleText;
			}

			public void SetCharacterNameLable(string characterText)
			{
				characterNameLable.text = characterText;
			}

			public void SetcvNameLable(string cvText)
			{
				cvNameLable.text = cvText;
			}

			/// <summary>
			/// Concatenating with string.Empty turns the int into plain digits with no separators,
			/// for example 1234567890 shows as "1234567890".
			/// </summary>
			public void SetScoreLabel(int score)
			{
				scoreLabel.text = string.Empty + score;
			}

			public void SetComboLabel(int number)
			{
				comboLabel.text = string.Empty + number;
			}

			public void SetFullComboIcon(bool isEnable)
			{
				fullComboIcon.cachedGameObject.SetActive(isEnable);
			}

			public void SetPlayPop(bool isEnable)
			{
				playPop.cachedGameObject.SetActive(isEnable);
			}

			public void SetDifficultyIcon(Difficulty difficulty)
			{
				difficultyIcon.SetUp(difficulty, DifficultyIcon.DifficultyIconType.NORMAL);
			}

			public void SetMusicIcon(Texture2D texture)
			{
				musicIcon.mainTexture = texture;
			}
		}

		private bool Valid()
		{
			if (!viewContainer.Valid())
			{
				Debug.Log.Error("viewContainer is not valid.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs only in the editor while not playing, and only for an active row, so a missing
		/// reference produces an error log but does not stop play.
		/// </summary>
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

		public void SetUp()
		{
			// The int overload of Random.Range excludes its upper bound, so the id is 1 to 10.
			// Range(0, 2) == 0 below is a 50/50 on/off choice.
			SetMusicIcon(UnityEngine.Random.Range(1, 11));
			viewContainer.SetDateLabel(string.Empty);
			viewContainer.SetTitleLable(string.Empty);
			viewContainer.SetCharacterNameLable(string.Empty);
			viewContainer.SetcvNameLable(string.Empty);
			viewContainer.SetScoreLabel(1234567890);
			viewContainer.SetComboLabel(1234);
			viewContainer.SetFullComboIcon(UnityEngine.Random.Range(0, 2) == 0);
			viewContainer.SetPlayPop(UnityEngine.Random.Range(0, 2) == 0);
			viewContainer.SetDifficultyIcon(Difficulty.Easy);
		}

		private void SetMusicIcon(int musicId)
		{
			// The order matters: the stop call still sees the old imageLoadKey and the start call
			// sees the new one, because the scroll view receives the row itself.
			scrollView.IconLoadStop(this);
			imageLoadKey = string.Format("{0:000}", musicId);
			scrollView.IconLoadStart(this);
		}

		public void SetMusicIcon(Texture2D texture)
		{
			viewContainer.SetMusicIcon(texture);
		}
	}
}
