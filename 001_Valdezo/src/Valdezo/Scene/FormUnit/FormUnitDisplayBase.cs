/*
 * Base class for the form-unit displays. On awake it finds the owning FormUnitScene and takes that
 * scene's dialog panel, and it opens dialogs under that panel. When no panel has been set,
 * dialogParentPanel looks for a child named DialogParentPanel under the UIRoot and caches it.
 */
using System;
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Dialog.FormUnit;


namespace Valdezo.Scene.FormUnit
{
	public abstract class FormUnitDisplayBase : DisplayBase
	{
		protected GameObject CachedGameObject_;
		protected FormUnitScene displayManager_ = null;

		private UIPanel dialogParentPanelObj = null;

		/// <summary>
		/// Does the lookup only once and caches the result; displays that override OnAwake without
		/// calling this class's version, as FormUnitChangeOrderDisplay does, reach the panel
		/// through this lookup.
		/// </summary>
		protected UIPanel dialogParentPanel {
			get {
				if (dialogParentPanelObj == null) {
					dialogParentPanelObj =
						GetComponentInParent<UIRoot>().
							transform.FindChild("DialogParentPanel").
							gameObject.GetComponent<UIPanel>();
				}
				return dialogParentPanelObj;
			}
			set {
				dialogParentPanelObj = value;
			}
		}
			
		#region Protected Override Methods

		protected override void OnAwake()
		{
			CachedGameObject_ = gameObject;

			displayManager_ = NGUITools.FindInParents<FormUnitScene>(CachedGameObject_);

			if (displayManager_ != null) {
				dialogParentPanel = displayManager_.DialogParentPanel_;
			}
		}

		protected virtual void Start()
		{
			
		}
		#endregion

		#region Protected Method

		/// <summary>
		/// Creates the dialog under the dialog panel, calls SetUp, then opens it with the open
		/// callback; the close callback is assigned afterwards even when it is null, which replaces
		/// any close action already set.
		/// </summary>
		protected DialogType OpenDialog<DialogType>(
			string prefabPath, Action closeEndAction = null, 
			bool isOpenAnim = true, Action openEndAction = null)
			where DialogType : FormUnitDialogBase
		{
			DialogType dialog = null;

			if (isOpenAnim) {
				dialog =
					DialogsManager.CreateDialog<DialogType>(
						prefabPath, dialogParentPanel.gameObject);
			}
			else {
				dialog =
					DialogsManager.CreateDialog<DialogType>(
						prefabPath, dialogParentPanel.gameObject);
			}

			dialog.SetUp();
			dialog.OpenDialog(openEndAction);

			// クローズコールバックは常に受けて拡張可能にする
			dialog.OnCloseEndAction = closeEndAction;

			return dialog;
		}

		#endregion
	}


}
