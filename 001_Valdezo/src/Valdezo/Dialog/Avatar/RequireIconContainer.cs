/*
 * Shows one required level-up material as an icon, together with the player's owned count of that
 * material. SetUp looks up the player's entry for the master material id, then fills the icon and
 * the label, or hides the whole object when there is nothing to show. Valid checks the two
 * serialized references, and OnValidate runs it in the editor.
 */
namespace Valdezo.Dialog.Avatar
{
	using Valdezo.Data;
	using Valdezo.Debug;
	using Valdezo.NGUIExtendTools;
	using Valdezo.Scene.Avatar.AvatarDetail;
	using UnityEngine;

	/// <summary>
	/// 必要素材コンテナクラス
	/// </summary>
	public sealed class RequireIconContainer : MonoBehaviour
	{
		#region UI

		/// <summary>
		/// 所持数表示Label
		/// </summary>
		[SerializeField]
		private UILabel haveLabel;

		/// <summary>
		/// 必要素材アイコン
		/// </summary>
		[SerializeField]
		private RequireMaterialIcon requireMaterialIcon;
		#endregion

		/// <summary>
		/// Valid check
		/// </summary>
		/// <returns>true:correct / false:not correct</returns>
		public bool Valid()
		{
			// Stops at the first missing reference, so at most one error is logged per check.
			if (this.haveLabel == null)
			{
				Log.Error("haveLabel is not set.");
				return false;
			}

			if (this.requireMaterialIcon == null)
			{
				Log.Error("requireMaterialIcon is not set.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Validate.
		/// </summary>
		private void OnValidate()
		{
			// Runs only in edit mode and only while the component is active.
			if (Application.isPlaying == false && NGUITools.GetActive(this) == true)
			{
				this.Valid();
			}
		}

		/// <summary>
		/// 各要素セット
		/// </summary>
		/// <param name="playerMasterAvatarLevelUp">必要素材経験値</param>
		public void SetUp(PlayerMasterAvatarLevelup playerMasterAvatarLevelUp)
		{
			if (playerMasterAvatarLevelUp == null)
			{
				this.SetVisible(false);
				return;
			}

			// Matches on the level-up material id. List.Find returns the first match, or null when
			// the player holds no entry.
			var playerAvatarLevelupMaterialInfo =
				DataManager.PlayerData.AvatarLevelupMaterialList.Find(x =>
					x.AvatarLevelupMaterialInfo.Avatar_levelup_material_id == playerMasterAvatarLevelUp.MasterAvatarLevelupMaterial.Avatar_levelup_material_id);
			// With no matching entry there is no owned count to show, so the container is hidden.
			if (playerAvatarLevelupMaterialInfo == null)
			{
				this.SetVisible(false);
				return;
			}

			this.SetVisible(true);
			this.requireMaterialIcon.Type = RequireMaterialIcon.IconType.Enable;
			// The required amount comes from the master level-up record, while the owned amount
			// comes from the player's entry.
			this.requireMaterialIcon.RequireNumber = playerMasterAvatarLevelUp.MasterAvatarLevelup.Count;
			this.requireMaterialIcon.MasterMaterial = playerMasterAvatarLevelUp.MasterAvatarLevelupMaterial;

			// 所持数セット
			NguiMisc.LocalizeTextByFormat(this.haveLabel, playerAvatarLevelupMaterialInfo.Count);
		}

		/// <summary>
		/// コンテナ表示セット
		/// </summary>
		/// <param name="isVisible">表示フラグ(true:表示, false:非表示)</param>
		private void SetVisible(bool isVisible)
		{
			this.gameObject.SetActive(isVisible);
		}
	}
}
