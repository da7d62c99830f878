/*
 * Dialog that loads a texture by numeric id and, when the close button is pressed, passes the
 * action stored by SetCloseAction to CloseDialog.
 */
using System;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.Avatar
{
	public class AvatarSercretTwentyFirstDialog : BaseDialog
	{
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarSercretTwentyFirstPopup";

		[SerializeField]
		private UITextureCacher texture;

		/// <summary>
		/// Stays null until SetCloseAction runs, so closing before that passes null.
		/// </summary>
		private Action closeAction;

		public void SetTexture(int id)
		{
			texture.LoadTexture(id.ToString(), null, null, null);
		}

		public void OnCloseButton()
		{
			CloseDialog(closeAction, null, true);
		}

		public void SetCloseAction(Action action)
		{
			closeAction = action;
		}
	}
}
