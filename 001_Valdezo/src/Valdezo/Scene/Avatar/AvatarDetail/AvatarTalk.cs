using UnityEngine;
using Valdezo;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Avatar talk component.
	///	</summary>
	public sealed class AvatarTalk : MonoBehaviour
	{
		///	<summary>
		///	Callback on click talk.
		///	</summary>
		public delegate void OnClickTalkDelegate();


		///	<summary>
		///	Initializes a new instance of the AvatarTalk class.
		///	</summary>
		public AvatarTalk()
		{		
		}

		
		/// <summary>
		/// Checks only the Inspector wiring that SetUp relies on; it stops at the first problem and
		/// logs only that one.
		/// </summary>
		private bool Valid() 
		{
			if (btnBaseSpriteEnable == null) {
				Valdezo.Debug.Log.Error ("btnBaseSpriteEnable is not set.");
				return false;
			}
			
			if (btnBaseSpriteDisable == null) {
				Valdezo.Debug.Log.Error ("btnBaseSpriteDisable is not set.");
				return false;
			}

			if (requireMaterialIconList.Length <= 0) {
				Valdezo.Debug.Log.Error ("requireMaterialIconList is empty.");
				return false;
			}

			// SetUp fills one icon per level-up material slot, so exactly three icons are
			// expected.
			if (requireMaterialIconList.Length != 3) {
				Valdezo.Debug.Log.Error ("requireMaterialIconList is not [Lenght == 3].");
				return false;
			}

			 foreach (RequireMaterialIcon obj in requireMaterialIconList) {
				if (obj == null) {
					Valdezo.Debug.Log.Error ("requireMaterialIconList contain null object.");
					return false;
				}
			}

			return true;
		}
		
		private void OnValidate()
		{
			// Runs only in the editor on active objects, so play mode and hidden prefabs are not
			// checked.
			if (Application.isPlaying == false && NGUITools.GetActive(this) == true) {
				Valid ();
			}
		}

		///	<summary>
		///	Update this instance.
		///	</summary>
		private void Update()
		{
			// The how-to hint counts down only while the flag is unset; once
			// AvatarLevelUpTapShowTime seconds pass (30 by default), the flag is set and saved, so
			// the count never runs again.
			if( !DataManager.UserPreference.AvatarLvelUpTapCheck)
			{
				AvatarLevelUpTapShowTimeTmp +=Time.deltaTime;

				if(AvatarLevelUpTapShowTime <= AvatarLevelUpTapShowTimeTmp)
				{
					DataManager.UserPreference.AvatarLvelUpTapCheck = true;
					UserPreferenceUtility.Save( DataManager.UserPreference );
				}
			}
		}
	

		/// <summary>
		/// Sets up.
		/// </summary>
		public void SetUp(PlayerAvatarInfo playerAvatarInfo, OnClickTalkDelegate onClickTalk)
		{
			OnClickTalk = onClickTalk;

			var playerMaterialLevelupList = playerAvatarInfo.MasterAvatarLevelupList;
			var avatarLevel = playerAvatarInfo.MasterAvatarLevel;

			// At or past the avatar's end level there is no next level-up, so the whole panel is
			// hidden and no icons are filled.
			if(playerAvatarInfo.MasterAvatar.Level_end <= playerAvatarInfo.AvatarInfo.Level)
			{
				this.gameObject.SetActive(false);
				return;
			}

			ChangeHowToSpriteVisiblity(!DataManager.UserPreference.AvatarLvelUpTapCheck);

			int requireMoney = avatarLevel.Levelup_money;
			// The "#,0" format adds group separators, for example 12345 shows as "12,345".
			requireGalLabel.text = string.Format("{0:#,0}",requireMoney);

			//レベルアップ可能判定
			bool lvUpEnable = true;

			int index = 0;
			PlayerMasterAvatarLevelup targetData = null;
			foreach (RequireMaterialIcon icon in requireMaterialIconList) {
				targetData = null;

				// Slots beyond the master list are shown as empty icons instead of reading past
				// the list.
				if(index < playerMaterialLevelupList.Count)
				{
					targetData = playerMaterialLevelupList[index];
				}
				
				if(targetData == null)
				{
					icon.Type = RequireMaterialIcon.IconType.None;
					icon.MasterMaterial = null;
					icon.RequireNumber = 0;
					icon.HaveNumber = 0;
				}
				else
				{
					icon.MasterMaterial = targetData.MasterAvatarLevelupMaterial;

					PlayerAvatarLevelupMaterialInfo playerMaterialData = DataManager.PlayerData.AvatarLevelupMaterialList.Find((PlayerAvatarLevelupMaterialInfo obj) => 
					                                                                                                               obj.AvatarLevelupMaterialId == targetData.MasterAvatarLevelupMaterial.Avatar_levelup_material_id);

					// If the player has no record for a required material, the error is logged and
					// the slot is shown as lacking the material, which also clears lvUpEnable.
					if(playerMaterialData == null)
					{
						Valdezo.Debug.Log.Error ("playerMaterialData is null.");
						icon.HaveNumber = 0;
						icon.RequireNumber = targetData.MasterAvatarLevelup.Count;
						icon.Type = RequireMaterialIcon.IconType.Disable;
						icon.ClickEnable = false;
						lvUpEnable = false;
						index++;
						continue;
					}

					icon.HaveNumber = playerMaterialData.Count;
					icon.RequireNumber = targetData.MasterAvatarLevelup.Count;

					//レベルアップ可能判定計算
					if(icon.RequireNumber <= icon.HaveNumber)
					{
						icon.Type = RequireMaterialIcon.IconType.Enable;
					}
					else 
					{
						icon.Type = RequireMaterialIcon.IconType.Disable;
						lvUpEnable = false;
					}
				}

				// Material icons in this panel never take clicks.
				icon.ClickEnable = false;
				index++;
			}

			// The button shows enabled only if every slot that was checked had enough material.
			SetBtnBaseSprite(lvUpEnable);
		}

		public void ChangeHowToSpriteVisiblity(bool isShow)
		{
			howToSprite.gameObject.SetActive(isShow);
		}

		private void SetBtnBaseSprite(bool isEnable)
		{
			if(isEnable == true)
			{
				btnBaseSpriteEnable.cachedGameObject.SetActive(true);
				btnBaseSpriteDisable.cachedGameObject.SetActive(false);
			}
			else
			{
				btnBaseSpriteEnable.cachedGameObject.SetActive(false);
				btnBaseSpriteDisable.cachedGameObject.SetActive(true);
			}
		}


		///	<summary>
		///	Nguis the callback on click talk.
		///	</summary>
		public void NGUICallbackOnClickTalk()
		{
			if(OnClickTalk != null)
			{
				// Tapping also sets and saves the hint flag, so the timer in Update stops early;
				// this happens only when a callback is set.
				if(!DataManager.UserPreference.AvatarLvelUpTapCheck)
				{
					DataManager.UserPreference.AvatarLvelUpTapCheck = true;
					UserPreferenceUtility.Save( DataManager.UserPreference );
				}
				OnClickTalk();
			}
		}


		///	<summary>
		///	Nguis the callback on click material.
		///	</summary>
		public void NGUICallbackOnClickMaterial()
		{
		}

		///	<summary>
		///	Raises the click talk event.
		///	</summary>
		private OnClickTalkDelegate OnClickTalk;


		///	<summary>
		///	btn base sprite enable.
		///	</summary>
		[SerializeField] private UISprite btnBaseSpriteEnable = null;

		///	<summary>
		///	btn base sprite disable.
		///	</summary>
		[SerializeField] private UISprite btnBaseSpriteDisable = null;

		[SerializeField] private UISprite howToSprite = null;

		///	<summary>
		///	Require gal label.
		///	</summary>
		[SerializeField] private UILabel requireGalLabel = null;

		///	<summary>
		///	Require material Prefabs.
		///	</summary>
		[SerializeField] private RequireMaterialIcon[] requireMaterialIconList = null;


		/// <summary>
		/// 「アバター」のレベルアップHOW TO PLAYのみの押下可能時間の絶対値
		/// </summary>
		[SerializeField] private float AvatarLevelUpTapShowTime = 30;

		/// <summary>
		/// 「アバター」のレベルアップHOW TO PLAYのみの押下可能時間のカウント用
		/// </summary>
		private float AvatarLevelUpTapShowTimeTmp = 0;
	}
}
