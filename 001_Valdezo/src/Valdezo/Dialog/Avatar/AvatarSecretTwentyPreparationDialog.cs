/*
 * Dialog whose SetUp loads the balloon and petit girl textures and keeps the animator object
 * inactive until StartDialogAnimation turns it on; the close button closes the dialog through the
 * base class.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Dialog.Avatar
{
	public class AvatarSecretTwentyPreparationDialog : BaseDialog
	{
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarSecretTwentyPreparationPopup";

		[SerializeField]
		private Animator dialogAnimation;

		[SerializeField]
		private UITextureCacher balloonTex;

		[SerializeField]
		private UITextureCacher petitGirlTex;

		private readonly string balloonId = "26";

		private readonly string petitGirl = "26";

		/// <summary>
		/// Both textures are loaded by the same fixed id.
		/// </summary>
		public void SetUp()
		{
			balloonTex.LoadTexture(balloonId, null, null, null);
			petitGirlTex.LoadTexture(petitGirl, null, null, null);
			dialogAnimation.gameObject.SetActive(false);
		}

		public void StartDialogAnimation()
		{
			dialogAnimation.gameObject.SetActive(true);
		}

		public void OnCloseButton()
		{
			CloseDialog(null, null, true);
		}
	}
}
