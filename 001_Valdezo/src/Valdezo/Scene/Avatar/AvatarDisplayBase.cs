/*
 * Base for avatar scene displays. On awake it caches its GameObject, finds the AvatarSceneManager
 * among its parents and takes that manager's dialog parent panel. OpenDialog creates a dialog
 * through DialogsManager, runs OnCreate, opens it and sets the close action. The OpendWait
 * coroutine delays OnOpened by one frame after the open callback fires.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Valdezo.Scene.Avatar;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Debug;


namespace Valdezo.Scene.Avatar
{
	/// <summary>
	/// 演出系Avatar表示ベースクラス
	/// </summary>
	public abstract class AvatarDisplayBase : DisplayBase
	{
		protected GameObject CachedGameObject_;
		protected AvatarSceneManager displayManager_;


        #region validate

		private UIPanel dialogParentPanelObj = null;
		protected UIPanel dialogParentPanel 
		{
			get 
			{
				if (dialogParentPanelObj == null) {
					// This runs only while no panel is cached. It falls back to the child named
					// "DialogParentPanel" under the enclosing UIRoot.
					dialogParentPanelObj = GetComponentInParent<UIRoot> ().transform.FindChild ("DialogParentPanel").gameObject.GetComponent<UIPanel> ();
				}
				return dialogParentPanelObj;
			}

			set 
			{
				dialogParentPanelObj = value;
			}
		}
        #endregion // validate


        #region mono

		protected override void OnAwake ()
		{
            this.CachedGameObject_ = base.gameObject;
            this.displayManager_ = NGUITools.FindInParents<AvatarSceneManager>(this.CachedGameObject_);

            //ダイアログの親となるパネルを取得
            if (displayManager_ != null) 
			{
				// Setting the panel here skips the getter's search. When no manager is found, the
				// first read of dialogParentPanel does that search instead.
				this.dialogParentPanel = this.displayManager_.dialogParentPanel;
			}
		}

		protected virtual void Start()
		{

		}

		///	<summary>
		///	Dialogを開く
		///	</summary>
		protected DialogType OpenDialog<DialogType>(string prefabPath, Action closeEndAction=null, bool isOpenAnim=true )
			where DialogType : DialogBase
		{
			DialogType dialog = null;

			if (isOpenAnim )
			{
				dialog = DialogsManager.CreateDialog<DialogType> (prefabPath);
			}
			else{
				// Without the open animation, an explicit DialogAnimationParam replaces
				// DialogsManager's default.
				dialog = DialogsManager.CreateDialog<DialogType> (prefabPath,
				                                                  new DialogAnimationParam (Vector2.zero, Vector2.zero,
				                                                                           0f,1f,
				                                                                           0f,1f,
				                                                                            0f,0f));

			}


			if (dialog == null)
			{
				Valdezo.Debug.Log.Error( "dialog is null.");
				// When creation fails, OnCreate and the open are skipped and null is returned, so
				// callers must check the result.
				return null;
			}
			
			//セットアップ
			dialog.OnCreate ();


			dialog.OpenDialog (() => 
			                   {
				// The coroutine runs on this component, so OnOpened is lost if this object is
				// disabled or destroyed within that frame.
				StartCoroutine(OpendWait(()=>
				                         {
					dialog.OnOpened();
				}));
			}
			, null
			,false);
			
			//閉じた瞬間コールのActionをセットアップ
			dialog.OnCloseEndAction = closeEndAction;

			return dialog;
		}

		/// <summary>
		/// ダイアログOpen中に別Scnenに行くとエラーなので、待つ
		/// </summary>
		/// <returns>The wait.</returns>
		/// <param name="endCallback">End callback.</param>
		IEnumerator OpendWait(Action endCallback)
		{
			// Waits one frame before running the callback.
			yield return null;

			if(endCallback != null)
			{
				endCallback();
			}
		}
        #endregion // mono
	}
}
