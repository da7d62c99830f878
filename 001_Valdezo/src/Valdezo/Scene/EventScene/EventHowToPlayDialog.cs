/*
 * Dialog that hosts a slide panel. SetUp opens it and prepares the panel only once the open
 * animation finishes. Closing plays a sound, cancels the panel, then closes.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Dialog;

namespace Valdezo.Scene.EventScene {
public class EventHowToPlayDialog : BaseDialog {
	public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/GF_Event/HowToPlayDialog";

	[SerializeField]
	HowToPlaySlidePanel slidePanel_ = null;

	public void SetUp() {
		base.OpenDialog(OpenComplete, null, false);
	}

	void OpenComplete() {
		slidePanel_.SetUp();
	}

	public virtual void OnClickClose() {
		MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);
		slidePanel_.OnCancel();
		CloseDialog(CloseComplete, null, false);
	}

	void CloseComplete() {}
}
}
