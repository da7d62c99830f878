using System;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Avatar;
using Valdezo.Scene.Avatar;

namespace Valdezo.Utility
{
	/// <summary>
	/// Secret Twenty (the avatars' secrets): whether it is open, from the secret master, and its
	/// popups.
	/// </summary>
	public static class SecretTwentyUtility
	{
		/// <summary> First-popup browse id and texture id of the Secret Twenty first popup. </summary>
		private const int FIRST_POPUP_ID = 27;

		/// <summary> True when the secret master holds any secret. </summary>
		public static bool IsOpenSecretTwenty()
		{
			return DataManager.MasterData.MasterAvatarSecret.Count > 0;
		}

		/// <summary> True when the avatar shown on the avatar screens has secrets. </summary>
		public static bool IsOpenAvatarSecretTwenty()
		{
			var info = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo;
			if (info == null)
			{
				return false;
			}
			return DataManager.MasterData.MasterAvatarSecret.Exists(obj => obj.avatar_id == info.AvatarInfo.AvatarId);
		}

		/// <summary> The popup telling that the secrets are not ready yet. </summary>
		public static void OpenPreparationPopup()
		{
			var dialog = DialogsManager.CreateDialog<AvatarSecretTwentyPreparationDialog>(AvatarSecretTwentyPreparationDialog.PREFAB_PATH);
			if (dialog == null)
			{
				Debug.Log.Error("AvatarSecretTwentyPreparationDialog is null.");
				return;
			}
			dialog.SetUp();
			dialog.OpenDialog(dialog.StartDialogAnimation, null, true);
		}

		/// <summary>
		/// The Secret Twenty first popup, once, while Secret Twenty is open; closeAction runs when
		/// it closes, or at once when it is not shown.
		/// </summary>
		public static void OpenAvatarSecretTwentyFirstPopup(Action closeAction)
		{
			if (!IsOpenSecretTwenty() || !BrowseUtility.IsNew(FIRST_POPUP_ID, Browse.FirstPopup))
			{
				if (closeAction != null)
				{
					closeAction();
				}
				return;
			}
			var dialog = DialogsManager.CreateDialog<AvatarSercretTwentyFirstDialog>(AvatarSercretTwentyFirstDialog.PREFAB_PATH);
			if (dialog == null)
			{
				Debug.Log.Error("AvatarSercretTwentyFirstDialog is null.");
				return;
			}
			BrowseUtility.AddHistory(FIRST_POPUP_ID, Browse.FirstPopup);
			dialog.SetTexture(FIRST_POPUP_ID);
			dialog.SetCloseAction(closeAction);
			dialog.OpenDialog(null, null, true);
		}
	}
}
