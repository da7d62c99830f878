using System;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Require material icon.
	///	</summary>
	public sealed class RequireMaterialIcon : MonoBehaviour
	{
        #region define
		/// <summary>
		/// None hides both containers and the icon image; Enable shows the required count; Disable
		/// shows the shortfall.
		/// </summary>
		public enum IconType
		{
			None,
			Enable,
			Disable
		}
		
		/// <summary>
		/// Both containers must be able to check their own wiring and redraw themselves.
		/// </summary>
		private interface MaterialContainerBase
		{
			bool Valid();
			void SetUp();
		}
        #endregion // define

		///	<summary>
		///	MaterialEnableContainer.
		///	</summary>
		[Serializable]
		public sealed class MaterialEnableContainer : MaterialContainerBase
		{
			///	<summary>
			///	Root container.
			///	</summary>
			[SerializeField] private UIWidget rootContainer = null;

			///	<summary>
			///	Button collider.
			///	</summary>
			[SerializeField] private BoxCollider buttonCollider = null;
						
			///	<summary>
			///	Icon base.
			///	</summary>
			[SerializeField] private UISprite iconBase = null;
			
			///	<summary>
			///	Label number.
			///	</summary>
			[SerializeField] private UILabel labelNumber = null;

			
			///	<summary>
			///	Sets the visible.
			///	</summary>
			private bool isVisible = false;
			
			///	<summary>
			///	Sets the number.
			///	</summary>
			private int number = 0;
			
			///	<summary>
			///	MasterAvatarLevelupMaterialオブジェクト
			///	</summary>
			private MasterAvatarLevelupMaterial masterMaterial = null;


			///	<summary>
			///	Gets or sets a value indicating whether this
			///	<see cref="RequireMaterialIcon.MaterialEnableContainer"/>
			///	 is visible.
			///	</summary>
			/// <value>
			///	<c>true</c> if is visible; otherwise, <c>false</c>.
			///	</value>
			public bool IsVisible {
				get {
					return isVisible;
				}
				// Every setter redraws at once, so setting several values in a row redraws several
				// times.
				set {
					isVisible = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Gets or sets the number.
			///	</summary>
			///	<value>
			///	The number.
			///	</value>
			public int Number {
				get {
					return number;
				}
				set {
					number = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Gets or sets the master material.
			///	</summary>
			///	<value>
			///	The master material.
			///	</value>
			public MasterAvatarLevelupMaterial MasterMaterial {
				get {
					return masterMaterial;
				}
				set {
					masterMaterial = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Valid this instance.
			///	</summary>
			///	<returns>
			///	The valid.
			///	</returns>
			public bool Valid() 
			{
				if (rootContainer == null) {
					Valdezo.Debug.Log.Error ("rootContainer is not set.");
					return false;
				}
				
				if (buttonCollider == null) {
					Valdezo.Debug.Log.Error ("buttonCollider is not set.");
					return false;
				}
				
				if (iconBase == null) {
					Valdezo.Debug.Log.Error ("iconBase is not set.");
					return false;
				}
				
				if (labelNumber == null) {
					Valdezo.Debug.Log.Error ("labelNumber is not set.");
					return false;
				}
				
				return true;
			}
			
			///	<summary>
			///	Sets up.
			///	</summary>
			public void SetUp()
			{
				// rootContainer and labelNumber must be set before any setter is used, or this
				// throws.
				this.rootContainer.gameObject.SetActive (IsVisible);
				SetNumber (Number);
			}

			///	<summary>
			///	Sets the collider enable.
			///	</summary>
			///	<param name='isEnable'>
			///	Is enable.
			///	</param>
			public void SetColliderEnable(bool isEnable)
			{
				buttonCollider.enabled = isEnable;
			}

			///	<summary>
			///	Sets the number.
			///	</summary>
			///	<param name='number'>
			///	Number.
			///	</param>
			private void SetNumber(int number) 
			{
				// The localized format must have a {0} placeholder, because the number is passed
				// as argument 0.
				this.labelNumber.text = string.Format (Localization.Get( MATERIAL_NUMBER_FORMAT ), number);
			}
		}

		///	<summary>
		///	Material disable container.
		///	</summary>
		[Serializable]
		public sealed class MaterialDisableContainer : MaterialContainerBase
		{
			///	<summary>
			///	Root container.
			///	</summary>
			[SerializeField] private UIWidget rootContainer = null;
			
			///	<summary>
			///	Button collider.
			///	</summary>
			[SerializeField] private BoxCollider buttonCollider = null;
						
			///	<summary>
			///	Icon base.
			///	</summary>
			[SerializeField] private UISprite iconBase = null;
			
			///	<summary>
			///	Label number.
			///	</summary>
			[SerializeField] private UILabel labelNumber = null;
			
			///	<summary>
			///	Sets the visible.
			///	</summary>
			private bool isVisible = false;
			
			///	<summary>
			///	Sets the number.
			///	</summary>
			private int number = 0;
			
			///	<summary>
			///	MasterAvatarLevelupMaterialオブジェクト
			///	</summary>
			private MasterAvatarLevelupMaterial masterMaterial = null;

			
			///	<summary>
			///	Gets or sets a value indicating whether this
			///	<see cref="RequireMaterialIcon.MaterialDisableContainer"/>
			///	 is visible.
			///	</summary>
			/// <value>
			///	<c>true</c> if is visible; otherwise, <c>false</c>.
			///	</value>
			public bool IsVisible {
				get {
					return isVisible;
				}
				set {
					isVisible = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Gets or sets the number.
			///	</summary>
			///	<value>
			///	The number.
			///	</value>
			public int Number {
				get {
					return number;
				}
				set {
					number = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Gets or sets the master material.
			///	</summary>
			///	<value>
			///	The master material.
			///	</value>
			public MasterAvatarLevelupMaterial MasterMaterial {
				get {
					return masterMaterial;
				}
				set {
					masterMaterial = value;
					SetUp ();
				}
			}

			///	<summary>
			///	Valid this instance.
			///	</summary>
			public bool Valid() 
			{
				if (rootContainer == null) {
					Valdezo.Debug.Log.Error ("rootContainer is not set.");
					return false;
				}
				
				if (buttonCollider == null) {
					Valdezo.Debug.Log.Error ("buttonCollider is not set.");
					return false;
				}
				
				if (iconBase == null) {
					Valdezo.Debug.Log.Error ("iconBase is not set.");
					return false;
				}
				
				if (labelNumber == null) {
					Valdezo.Debug.Log.Error ("labelNumber is not set.");
					return false;
				}
				
				return true;
			}
			
			///	<summary>
			///	Sets up.
			///	</summary>
			public void SetUp()
			{
				this.rootContainer.gameObject.SetActive (this.IsVisible);
				SetNumber (Number);
			}
			
			///	<summary>
			///	Sets the collider enable.
			///	</summary>
			///	<param name='isEnable'>
			///	Is enable.
			///	</param>
			public void SetColliderEnable(bool isEnable)
			{
				buttonCollider.enabled = isEnable;
			}

			///	<summary>
			///	Sets the number.
			///	</summary>
			///	<param name='number'>
			///	Number.
			///	</param>
			private void SetNumber(int number) 
			{
				// The lack format gets the shortfall computed in the outer SetUp, not the required
				// count.
				this.labelNumber.text = string.Format (Localization.Get( MATERIAL_NUMBER_LACK_FORMAT ), number);
			}
		}


        #region members
		///	<summary>
		///	Sets the category.
		///	</summary>
		[SerializeField] private LevelUpMaterialCategory category = 0;//only for developer
		
		///	<summary>
		///	Sets the rarity.
		///	</summary>
		[SerializeField] private LevelUpMaterialRarity rarity = 0;//only for developer
		
		///	<summary>
		///	The icon image.
		///	</summary>
		[SerializeField] private UISprite iconImage = null;
		
		///	<summary>
		///	The material enable.
		///	</summary>
		[SerializeField] private MaterialEnableContainer materialEnable = null;
		
		///	<summary>
		///	The material disable.
		///	</summary>
		[SerializeField] private MaterialDisableContainer materialDisable = null;
		
		///	<summary>
		///	MasterAvatarLevelupMaterialオブジェクト
		///	</summary>
		private MasterAvatarLevelupMaterial masterMaterial = null;

		///	<summary>
		///	Avatarが次のレベル上げるなら必要なマテリアルのレベル上がる数
		///	</summary>
		[SerializeField] private int requireNumber = 0;//validate & only for developer
		
		///	<summary>
		///	Playerが持っているマテリアル数
		///	</summary>
		[SerializeField] private int haveNumber = 0;//validate & only for developer
		
		///	<summary>
		///	Raises the click me material event.
		///	</summary>
		[SerializeField] public EventDelegate OnClickMaterialIcon = null;
		
		///	<summary>
		///	Sets if click enable.
		///	</summary>
		[SerializeField] private bool clickEnable = false;
		
		///	<summary>
		///	Sets the type.
		///	</summary>
		[SerializeField] private IconType type = IconType.Disable;//only for developer
		
		///	<summary>
		///	説明文フォーマット
		///	</summary>
		private static readonly string MATERIAL_NUMBER_FORMAT = "Avatar_Require_MensHeart_Format";
		/// <summary>
		/// Both keys are looked up through Localization at each redraw, not cached.
		/// </summary>
		private static readonly string MATERIAL_NUMBER_LACK_FORMAT = "Avatar_Require_MensHeart_Lack_Format";

        #endregion // memver


        #region validate
		///	<summary>
		///	Sets the type.
		///	</summary>
		///	<value>
		///	The type.
		///	</value>
		public IconType Type {
			get {
				return type;
			}
			// Each of Type, MasterMaterial, RequireNumber and HaveNumber triggers a full SetUp, so
			// the nested containers must already be deserialized.
			set {
				type = value;
				SetUp ();
			}
		}

		///	<summary>
		///	Gets or sets the master material.
		///	</summary>
		///	<value>
		///	The master material.
		///	</value>
		public MasterAvatarLevelupMaterial MasterMaterial {
			get {
				return masterMaterial;
			}
			set
			{
				masterMaterial = value;
				SetUp ();
			}
		}
		
		///	<summary>
		///	Gets or sets the require number.
		///	</summary>
		///	<value>
		///	The require number.
		///	</value>
		public int RequireNumber {
			get {
				return requireNumber;
			}
			set {
				requireNumber = value;
				SetUp ();
			}
		}

		///	<summary>
		///	Gets or sets the have number.
		///	</summary>
		///	<value>
		///	The have number.
		///	</value>
		public int HaveNumber {
			get {
				return haveNumber;
			}
			set {
				haveNumber = value;
				SetUp ();
			}
		}

		///	<summary>
		///	Valid this instance.
		///	</summary>
		private bool Valid() 
		{
			if (iconImage == null) {
				Valdezo.Debug.Log.Error ("iconImage is not set.");
				return false;
			}
			
			// The container fields are not null-checked here, so an unassigned container throws
			// instead of logging.
			if( !materialEnable.Valid() ) {
				Valdezo.Debug.Log.Error ("materialEnable is valid failed.");
				return false;
			}
			
			if( !materialDisable.Valid() ) {
				Valdezo.Debug.Log.Error ("materialDisable is valid failed.");
				return false;
			}
			
			return true;
		}
			
		///	<summary>
		///	Gets or sets a value indicating whether this
		///	<see cref="RequireMaterialIcon"/> click enable.
		///	</summary>
		///	<value>
		///	<c>true</c> if click enable; otherwise, <c>false</c>.
		///	</value>
		public bool ClickEnable
		{
			get
			{
				return clickEnable;
			}
			// The collider state is pushed to both containers, so the hidden one matches as well.
			set
			{
				clickEnable = value;
				materialEnable.SetColliderEnable (clickEnable);
				materialDisable.SetColliderEnable (clickEnable);
			}
		}
		
		///	<summary>
		///	Raises the validate event.
		///	</summary>
		private void OnValidate()
		{
			if (Application.isPlaying == false && NGUITools.GetActive(this) == true) {
				if(Valid () == true)
				{
					// The editor preview uses the serialized category and rarity, because no
					// master material exists outside play mode.
					SetContainerType();
					SetIcon(category, rarity);
				}
			}
		}			
        #endregion // validate
        #region mono

	
		///	<summary>
		///	Start this instance.
		///	</summary>
		private void Start()
		{
			// Draws the serialized state once at start; later property sets redraw again.
			SetUp ();
		}

		///	<summary>
		///	imageその他設定
		///	</summary>
		private void SetUp()
		{
			// The material is passed down first, because each container setter redraws using its
			// own current values.
			materialEnable.MasterMaterial = MasterMaterial;
			materialDisable.MasterMaterial = MasterMaterial;
			
			//初期化
			SetContainerType();
			
			materialEnable.Number = RequireNumber;
			// Math.Abs makes this the distance between the counts, not the shortfall alone. For
			// example, have 2 and require 5 gives 3; have 7 and require 5 gives 2.
			materialDisable.Number = Math.Abs(HaveNumber - RequireNumber);
			
			//値が絶対に決まっているものの強制代入
			materialEnable.SetUp ();
			materialDisable.SetUp ();
			
			//MasterAvatarLevelupMaterial参照データからのカラー類変換
			if (MasterMaterial != null) {
				// Category and rarity are overwritten from the master data, so Inspector values
				// only matter when no material is set.
				category = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialCategory( MasterMaterial.Category );
				rarity = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialRarity( MasterMaterial.Rarity );
			}
			
			SetIcon(category,rarity);
			// Reapplies the stored flag, so colliders follow clickEnable after each redraw.
			ClickEnable = clickEnable;
		}
		

		///	<summary>
		///	アイコンタイプ別表示設定
		///	</summary>
		private void SetContainerType()
		{
			if (Type == IconType.Enable)
			{
				materialEnable.IsVisible = true;
				materialDisable.IsVisible = false;
				iconImage.gameObject.SetActive(true);
			}
			else if ( Type == IconType.Disable)
			{
				materialEnable.IsVisible = false;
				materialDisable.IsVisible = true;
				iconImage.gameObject.SetActive(true);
			}
			else
			{
				materialEnable.IsVisible = false;
				materialDisable.IsVisible = false;
				iconImage.gameObject.SetActive(false);
			}
		}
		
		
		///	<summary>
		///	カラー類変換
		///	</summary>
		private void SetIcon(LevelUpMaterialCategory category,LevelUpMaterialRarity rarity)
		{
			// Sprite names follow "MensHeart_<colour>_<N|R|SR>". PURPLE uses the "pink_" sprite
			// name.
			string spriteNameHeadder = "MensHeart_";
		
			//カラー別
			int index = -1;
			if(category == LevelUpMaterialCategory.BLUE)
			{
				spriteNameHeadder += "blue_";
				
				if (rarity == LevelUpMaterialRarity.NORMAL) {
					spriteNameHeadder += "N";
					index = 0;
				} else if (rarity == LevelUpMaterialRarity.RARE) {
					spriteNameHeadder += "R";
					index = 1;
				} else if (rarity == LevelUpMaterialRarity.SUPER_RARE) {
					spriteNameHeadder += "SR";
					index = 2;
				}
			}
			else if(category == LevelUpMaterialCategory.GREEN)
			{
				spriteNameHeadder += "green_";
				if (rarity == LevelUpMaterialRarity.NORMAL) {
					spriteNameHeadder += "N";
					index = 3;
				} else if (rarity == LevelUpMaterialRarity.RARE) {
					spriteNameHeadder += "R";
					index = 4;
				} else if (rarity == LevelUpMaterialRarity.SUPER_RARE) {
					spriteNameHeadder += "SR";
					index = 5;
				}
			}
			else if(category == LevelUpMaterialCategory.ORANGE)
			{
				spriteNameHeadder += "orange_";
				if (rarity == LevelUpMaterialRarity.NORMAL) {
					spriteNameHeadder += "N";
					index = 6;
				} else if (rarity == LevelUpMaterialRarity.RARE) {
					spriteNameHeadder += "R";
					index = 7;
				} else if (rarity == LevelUpMaterialRarity.SUPER_RARE) {
					spriteNameHeadder += "SR";
					index = 8;
				}
			}
			else if(category == LevelUpMaterialCategory.PURPLE)
			{
				spriteNameHeadder += "pink_";
				if (rarity == LevelUpMaterialRarity.NORMAL) {
					spriteNameHeadder += "N";
					index = 9;
				} else if (rarity == LevelUpMaterialRarity.RARE) {
					spriteNameHeadder += "R";
					index = 10;
				} else if (rarity == LevelUpMaterialRarity.SUPER_RARE) {
					spriteNameHeadder += "SR";
					index = 11;
				}
			}
			else if(category == LevelUpMaterialCategory.YELLOW)
			{
				spriteNameHeadder += "yellow_";
				if (rarity == LevelUpMaterialRarity.NORMAL) {
					spriteNameHeadder += "N";
					index = 12;
				} else if (rarity == LevelUpMaterialRarity.RARE) {
					spriteNameHeadder += "R";
					index = 13;
				} else if (rarity == LevelUpMaterialRarity.SUPER_RARE) {
					spriteNameHeadder += "SR";
					index = 14;
				}
			}
			
			//該当なしの場合のエラー出力
			if(index < 0)
			{
				Valdezo.Debug.Log.Error("do not find icon image.");
				return;
			}

			this.iconImage.spriteName = spriteNameHeadder;
		}


		///	<summary>
		///	Nguis the on click icon.
		///	</summary>
		public void NguiOnClickIcon()
		{
			// OnClickMaterialIcon must be assigned in the Inspector; a null delegate throws here.
			if (OnClickMaterialIcon.isValid) {
				OnClickMaterialIcon.Execute ();
			}
		}
        #endregion // mono
}
}
