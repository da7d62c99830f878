/*
 * Scene manager for costume management: holds the scroll view and dialog parent panel, and logs in
 * the editor when either is unset.
 */
using UnityEngine;
using DG.Tweening;
using Valdezo.ScrollView;

namespace Valdezo.Scene.Costume
{
	//カード管理シーンの管理クラス
	public class CostumeScene : ValdezoSceneManagerBase
	{
		//背景テクスチャ
		[SerializeField] Texture2D background_ = null;

		[SerializeField]ScrollViewManager scrollView_ = null;
		public ScrollViewManager ScrollView_{ get{ return scrollView_; } }
		
		[SerializeField]UIPanel dialogParentPanel_ = null;
		public UIPanel DialogParentPanel_{ get{ return dialogParentPanel_; } }
		
		private bool Valid()
		{
			if (dialogParentPanel_ == null){
				Valdezo.Debug.Log.Debug("CostumeScene: dialogParentPanel_ doesn't set.");
				return false;
			}
			if (scrollView_ == null){
				Valdezo.Debug.Log.Debug("CostumeScene: scrollView_ doesn't set.");
				return false;
			}
			return true;
		}
		private void OnValidate()
		{
			// Runs the check only in the editor outside play mode, and only while this object is
			// active.
			if (Application.isPlaying || !NGUITools.GetActive(this)) return;
			Valid();
		}

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		/// <summary>
		/// Static, so costume displays share this data across scene changes.
		/// </summary>
		public static CostumeTargetData targetCostumeData = new CostumeTargetData();
	}
}
