/*
 * Cell of the costume list in the dress-up screen. SetUp takes a PlayerCostumeInfo and a text
 * mode, turns the costume's int category into an IconMode and its rarity into a Rarity, then
 * writes the name, value text, colours and limit-break star through the serialized ViewContainer.
 * Last, it asks the shared texture cache for the hanger icon, first stopping the request this row
 * started before. Mode and TextModeType must be set before the view setters run, because they read
 * them.
 */
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Common;
using Valdezo.Common;
using Valdezo.Scene.Avatar.AvatarDressUp;

namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// アバター着せ替えシーンで表示している衣装設定一覧で表示されるスクロールビューでスクロールされるセルの見た目に関わるスクリプト
	/// </summary>
	public class ScrollRowAvatarDressUp : AnimationScrollRow
	{

		#region 変数
		/// <summary>
		/// Filled on first access by the ScrollView property from the base class's
		/// ParentScrollViewGo.
		/// </summary>
		private ScrollViewAvatarDressUp scrollView;
		
		/// <summary>
		/// One entry per costume attribute colour; ConvertIconModeFromCostumeCategory maps
		/// attributes onto it and ConvertColor maps it to a faint colour.
		/// </summary>
		public enum IconMode
		{
			BlUE, PINK, YELLOW, GREEN, ORANGE
		}

		/// <summary>
		/// Chooses what ChangeParamTexts writes: the attack value or "Lv:" followed by the level.
		/// </summary>
		public enum TextMode
		{
			Paformance, LV
		}

		[SerializeField]
		private IconMode mode;

		[SerializeField]
		private TextMode textModeType;

		/// <summary>
		/// Starts as N in the inspector and is overwritten from the master costume's rarity on each
		/// SetUp.
		/// </summary>
		[SerializeField]
		private Utility.Rarity rarityType = Utility.Rarity.N;



		[SerializeField]
		private ViewContainer viewContainer;

		/// <summary>
		/// Handle returned by LoadTexture for this row's latest icon request; ChangeItemIcon passes
		/// it to StopLoad before starting the next request.
		/// </summary>
		private string loadQue = string.Empty;

		#endregion

		#region プロパティ
		private ScrollViewAvatarDressUp ScrollView
		{
			get {

				// Looked up only once; later reads return the cached component.
				if (this.scrollView == null)
				{
					this.scrollView = this.ParentScrollViewGo.GetComponent<ScrollViewAvatarDressUp>();
				}
				return this.scrollView; }
		}


		public Utility.Rarity RarityType
		{
			get { return this.rarityType; }
			set { this.rarityType = value; }
		}

		public IconMode Mode
		{
			get { return this.mode; }
			set { this.mode = value; }
		}

		public TextMode TextModeType
		{
			get { return this.textModeType; }
			set { this.textModeType = value; }
		}
		#endregion

		#region 汎用
		//=================================================
		// ビューセッター
		//=================================================
		private IconMode ConvertIconModeFromCostumeCategory(Utility.ValdezoAttribute category)
		{
			// Any attribute not listed here logs an error and falls back to PINK.
			if (category == Utility.ValdezoAttribute.Blue)
			{
				return IconMode.BlUE;
			}
			else if (category == Utility.ValdezoAttribute.Green)
			{
				return IconMode.GREEN;
			}
			else if (category == Utility.ValdezoAttribute.Orange)
			{
				return IconMode.ORANGE;
			}
			else if (category == Utility.ValdezoAttribute.Pink)
			{
				return IconMode.PINK;
			}
			else if (category == Utility.ValdezoAttribute.Yellow)
			{
				return IconMode.YELLOW;
			}


			Debug.Log.Error("invalid CostumeCategory type.");
			return IconMode.PINK;
		}
		#endregion

		#region メソッド群

		// セットアップ
		public void SetUp(PlayerCostumeInfo data,TextMode textMode)
		{
			// 各種変数の設定
			this.TextModeType = textMode;
			// The int category goes through ValdezoAttribute to IconMode; e.g. Blue becomes BlUE,
			// which later tints the labels with Faint_Blue.
			this.Mode = this.ConvertIconModeFromCostumeCategory(Utility.ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(data.MasterCostume.Category));
			this.RarityType = Utility.RarityConverter.ConvertRarityFromInt(data.MasterCostume.Rarity);

			// SetUpFrame reads Mode, so it must come after the assignments above.
			this.SetUpFrame();
			this.viewContainer.ChangeItemNameText(data.MasterCostume.Name);
			this.viewContainer.ChangeParamTexts(this.TextModeType,data);
			this.viewContainer.ChangeParamTextColor(this.Mode);
			this.viewContainer.ChangeLimitLevelUpStar(data);

			this.ChangeItemIcon(data.MasterCostume.Costume_id);
		}

		private void ChangeItemIcon(int costumeId)
		{
			// Stops the request this row started last and starts a new one in the dress-up cache
			// container, keeping its handle. The key is the costume id as decimal text, e.g. 1203
			// gives "1203", loaded with the CostumeHangerIcon format into the item icon texture.
			Singleton<Valdezo.Common.TextureCacher>.Instance.GetContainer(AvatarDressUpDisplay.KEY_CACHE_DRESSUP).
				StopLoad(this.loadQue);
			this.loadQue = Singleton<Valdezo.Common.TextureCacher>.Instance.GetContainer(AvatarDressUpDisplay.KEY_CACHE_DRESSUP).
				LoadTexture(this.GetItemIcon(), Utility.Format.CostumeHangerIcon,
				string.Empty + costumeId);
		}

		private UITexture GetItemIcon()
		{
			return this.viewContainer.GetItemIcon();
		}

		/// <summary>
		/// Gives the under-bar and the main value label the same colour for the current Mode.
		/// </summary>
		private void SetUpFrame()
		{
			this.viewContainer.ChangeHunger(this.Mode);
			this.viewContainer.ChangeParamTextColor(this.Mode);
		}
		#endregion

		#region 内部クラス(バック)

		/// <summary>
		/// viewとなるクラスのパラメータ
		/// </summary>
		[System.Serializable]
		private class ViewContainer
		{

			#region サムネイル(ジャケットアイコン)
			/// <summary>
			/// Public serialized references assigned in the inspector; Valid checks them in field
			/// order.
			/// </summary>
			[SerializeField]
			public UITexture ItemIcon;
			#endregion

			#region 属性アンダーバー
			[SerializeField]
			public UISprite Hunger;
			#endregion

			#region アイテム名テキスト
			[SerializeField]
			public UILabel ItemNameText;
			#endregion

			#region 背景
			[SerializeField]
			public UILabel ParamTextBG;
			#endregion

			#region 数値
			[SerializeField]
			public UILabel ParamTextMain;
			#endregion

			#region 限界突破回数
			[SerializeField]
			public UISprite LimitLevelUpStar;
			#endregion



			/// <summary>
			/// Returns false at the first null and logs only that field's name.
			/// </summary>
			public bool Valid()
			{
				if (this.ItemIcon == null)
				{
					Debug.Log.Error("ItemIcon is not set.");
					return false;
				}

				if (this.Hunger == null)
				{
					Debug.Log.Error("Hunger is not set.");
					return false;
				}

				if (this.ItemNameText == null)
				{
					Debug.Log.Error("ItemNameText is not set.");
					return false;
				}

				if (this.ParamTextBG == null)
				{
					Debug.Log.Error("ParamTextBG is not set.");
					return false;
				}

				if (this.ParamTextMain == null)
				{
					Debug.Log.Error("ParamTextMain is not set.");
					return false;
				}

				if (this.LimitLevelUpStar == null)
				{
					Debug.Log.Error("LimitLevelUpStar is not set.");
					return false;
				}


				return true;
			}

			public UITexture GetItemIcon()
			{
				return this.ItemIcon;
			}

			public void ChangeHunger(ScrollRowAvatarDressUp.IconMode mode)
			{
				this.Hunger.color = ConvertColor(mode);
			}

			public void ChangeItemNameText(string text)
			{
				this.ItemNameText.text = text;
			}

			/// <summary>
			/// The background and main labels get identical text, e.g. Attack 350 gives "350" and
			/// Level 12 gives "Lv:12"; a textMode matching neither branch writes empty text to
			/// both.
			/// </summary>
			public void ChangeParamTexts(ScrollRowAvatarDressUp.TextMode textMode, PlayerCostumeInfo playerCostumeInfo)
			{
				string changeText = string.Empty;

				if (textMode == ScrollRowAvatarDressUp.TextMode.Paformance)
				{
					// 現在のスキル値をコンストラクした情報から取得して渡す
					changeText = string.Empty + playerCostumeInfo.CostumeInfo.Attack;
				}
				else if (textMode == ScrollRowAvatarDressUp.TextMode.LV)
				{
					// 現在のレベルをコンストラクした情報から取得して渡す
					changeText = "Lv:" + playerCostumeInfo.CostumeInfo.Level;
				}
				this.ParamTextBG.text = changeText;
				this.ParamTextMain.text = changeText;

			}

			public void ChangeParamTextColor(ScrollRowAvatarDressUp.IconMode mode)
			{
				this.ParamTextMain.color = ConvertColor(mode);
			}

			/// <summary>
			/// Builds the star sprite name from the prefix, "Full" plus the colour, a literal "0"
			/// and LimitLevel + 1; e.g. Green with LimitLevel 2 gives
			/// CostumeIcon_RarityStar_FullGreen03. The star is shown only when the master costume's
			/// Type equals CostumeType.School and is hidden otherwise.
			/// </summary>
			public void ChangeLimitLevelUpStar(PlayerCostumeInfo playerCostumeInfo)
			{
	            // スターアイコンファイルの共通部分
	            string starIconFormat = "CostumeIcon_RarityStar_";

	            // 衣装の属性を読み取り最後に限界突破回数を後ろにつける
	            switch (playerCostumeInfo.MasterCostume.Category)
	            {
	                case (int)Utility.ValdezoAttribute.Pink:
	                    starIconFormat += "FullPink" + "0" + (playerCostumeInfo.CostumeInfo.LimitLevel + 1).ToString();
	                    break;

	                case (int)Utility.ValdezoAttribute.Orange:
	                    starIconFormat += "FullOrange" + "0" + (playerCostumeInfo.CostumeInfo.LimitLevel + 1).ToString();
	                    break;

	                case (int)Utility.ValdezoAttribute.Yellow:
	                    starIconFormat += "FullYellow" + "0" + (playerCostumeInfo.CostumeInfo.LimitLevel + 1).ToString();
	                    break;

	                case (int)Utility.ValdezoAttribute.Green:
	                    starIconFormat += "FullGreen" + "0" + (playerCostumeInfo.CostumeInfo.LimitLevel + 1).ToString();
	                    break;

	                case (int)Utility.ValdezoAttribute.Blue:
	                    starIconFormat += "FullBlue" + "0" + (playerCostumeInfo.CostumeInfo.LimitLevel + 1).ToString();
	                    break;

	                // A category that is not one of the five colours uses the first pink star,
	                // whatever the limit level.
	                default:
	                    starIconFormat += "FullPink" + "01";
	                    break;
	            }

	            // スプライト名を設定
	            this.LimitLevelUpStar.spriteName = starIconFormat;

	            // お気に入り衣装の場合
				if(playerCostumeInfo.MasterCostume.Type == (int)Utility.CostumeType.School)
				{
	                // スプライトをアクティブにする
	                this.LimitLevelUpStar.gameObject.SetActive(true);
				}
	            else
	            {
	                // それ以外の衣装の場合は非アクティブにする
					this.LimitLevelUpStar.gameObject.SetActive(false);
	            }
			}

			/// <summary>
			/// Starts from the under-bar's current colour, so a mode not listed below keeps that
			/// colour; each listed mode returns its faint palette colour.
			/// </summary>
			private Color ConvertColor(ScrollRowAvatarDressUp.IconMode mode)
			{
				Color color = this.Hunger.color;

				if (mode == ScrollRowAvatarDressUp.IconMode.BlUE)
				{
					// 薄い青
					color = Utility.ValdezoColor.Faint_Blue;
				}
				else if (mode == ScrollRowAvatarDressUp.IconMode.GREEN)
				{
					// 薄い緑
					color = Utility.ValdezoColor.Faint_Grean;
				}
				else if (mode == ScrollRowAvatarDressUp.IconMode.PINK)
				{
					// 薄いピンク
					color = Utility.ValdezoColor.Faint_Pink;
				}
				else if (mode == ScrollRowAvatarDressUp.IconMode.YELLOW)
				{
					// 薄い黄
					color = Utility.ValdezoColor.Faint_Yellow;
				}
				else if (mode == ScrollRowAvatarDressUp.IconMode.ORANGE)
				{
					// 薄いオレンジ
					color = Utility.ValdezoColor.Faint_Orange;
				}
				return color;
			}
		}

		#endregion
	}

}//Valdezo.Scene.アバター
