/*
 * Drives an NGUI dialog panel through setup, open and close, animating its main contents widget
 * and an overlay background with DOTween. Awake, which Initialize also calls, registers with the
 * shared dialogs manager and builds a modal collider widget and an overlay sprite under the panel;
 * Initialize must then run once with a parent so the dialog is hidden and marked ready. OpenDialog
 * and CloseDialog set IsBeingProcessed while their tweens run and clear it in completion handlers,
 * and State_ reports that flag as BeingProcessed. Panel depths come from the manager on open and
 * are spread over child panels so the dialog's top depth can be read back.
 */
using UnityEngine;
using System;
using UniLinq; // 基礎で使用しているLinqがUnity非対応のためこちらを使用してください。
using System.Collections.Generic;
using System.Collections;

using DG.Tweening;

using Common = Valdezo.Common;

using Valdezo.Utility;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Dialog
{
	[RequireComponent(typeof(UIPanel))]
	public class BaseDialog : MonoBehaviour
	{
		[SerializeField] private UIWidget mainContentsParent_;
		/// <summary>
		/// Overwritten in Awake with every UIPanel found under this panel, so any inspector value
		/// is replaced.
		/// </summary>
		[SerializeField] private List<UIPanel> childPanelList_;

		/// <summary>
		/// Tweens of the running animation; StopDoTween kills them and sets this to null, and
		/// StartDoTween stores a new list.
		/// </summary>
		private List<Tweener>		nowMainContentsParentTween_ = new List<Tweener>();
		private UIPanel				cachedMyPanel_;
		private GameObject			currentParentObject_;

		private  UIPanel			parentPanel_;
		/// <summary>
		/// モーダルレイヤー用ウィジット
		/// </summary>
		private UIWidget			modalColliderWidget_;
		protected UISprite			overlayBGSprite_;

		/// <summary>
		/// overlayBGSprite_リソースPath
		/// </summary>
		public static readonly string OverlayBGPath = "Prefab/Dialog/Parts/OverlayBG";

		public	DialogAnimationParam DialogAnimationParam_ = DialogAnimationParam.Default_;

		/// <summary>
		/// Highest depth given to this dialog or its child panels by the last SetPanelDepth; null
		/// until then.
		/// </summary>
		private int?				maxPanelDepth_;

		protected UIWidget MainContentsParent_
		{
			get { return mainContentsParent_; }
		}
		public   UIPanel			CachedMyPanel_ {
			get {
				if(cachedMyPanel_==null) {
					cachedMyPanel_ = GetComponent<UIPanel>();
				}
				return cachedMyPanel_;
			}
		}
		public   UIWidget			ModalColliderWidget_ {
			get {
				if(modalColliderWidget_==null) {
					modalColliderWidget_ = CreateModalLayerWidget();
				}
				return modalColliderWidget_;
			}
		}
		public   UIPanel			ParentPanel_ {
			get {
				if(parentPanel_==null) {
					parentPanel_ = NGUITools.FindInParents<UIPanel>(gameObject);
				}
				return parentPanel_;
			}
		}
		public   GameObject			CurrentParentObject_ {
			get {
				// Derived lazily from the panel's transform parent when no parent is recorded; the
				// private setter lets Initialize record a new one.
				if( currentParentObject_ == null ) {
					currentParentObject_ = (CachedMyPanel_.cachedTransform.parent==null) ?	null :
												CachedMyPanel_.cachedTransform.parent.gameObject;
				}
				return currentParentObject_;
			}
			private set {
				currentParentObject_ = value;
			}
		}

		public   DialogState		State_  {
			get { 
				// A dialog that has not finished Initialize counts as busy, the same as one
				// mid-animation.
				if (isInitializeComplete == false) {
					return DialogState.BeingProcessed;
				}

				if (IsBeingProcessed == true) {
					return DialogState.BeingProcessed;
				} else {
					// Otherwise visibility follows the panel object's own active flag, which
					// HidePos and CloseDialogComplete turn off.
					var active = CachedMyPanel_.cachedGameObject.activeSelf;
					if (active == true) { 
						return DialogState.Show;
					} else {
						return DialogState.Hide;
					}
				}
			}
		}

		protected virtual void OnAwake () {}

		bool isRegisteredManager_ = false;

		void Awake ()
		{
			// Initialize calls Awake directly, so this guard keeps a later Unity Awake from
			// building a second modal layer and overlay.
			if(!isAwakeComplete) {

				isAwakeComplete = true;
				RegistDialogManager ();

				cachedMyPanel_ = GetComponent<UIPanel>();
				if(modalColliderWidget_==null) {
					modalColliderWidget_ = CreateModalLayerWidget();
				}
				if(overlayBGSprite_==null) {
					overlayBGSprite_ = CreateOverlayBG();
				}

				// Child panels are collected once here; call UpdateChildPanelList after adding
				// panels so SetPanelDepth reaches them.
				childPanelList_ = GetAllPanelInPanel (CachedMyPanel_);

				OnAwake ();
			}
		}

		protected virtual void OnStart () {}
		private bool isStarted_;

		public bool IsStarted_
		{
			get { return isStarted_; }
		}

		IEnumerator Start () {
			OnStart();
			// IsStarted_ becomes true only after the subclass's OnStarting coroutine has finished.
			yield return StartCoroutine(OnStarting());

			isStarted_ = true;
		}
		protected virtual IEnumerator OnStarting () { yield break; }

		void OnDestroy ()
		{
			var dialogMgr = CommonUIManager.DialogsManagerToUseInOnDestroy_;
			// Only when a manager is available is this dialog passed to its removal method and the
			// modal layer set up with false.
			if(dialogMgr) {
				dialogMgr.RemovedElementDialogList(this);
				dialogMgr.SetupModalLayer(false);
			}
		}

		/// <summary>
		/// Dialogマネージャにこのダイアログを登録します。既に登録済みの場合は何もしません
		/// </summary>
		public void RegistDialogManager () {
			if(isRegisteredManager_) {
				return;
			}

			// The flag is set only when a manager exists, so a call made before one is available
			// is retried on the next call.
			if(CommonUIManager.DialogsManagerToUseInOnDestroy_!=null) {
				CommonUIManager.DialogsManagerToUseInOnDestroy_.RegisterDialogManager(this);
				isRegisteredManager_ = true;
			}
		}

		private bool closedAutoDestroyFlg_;


		/// <summary>
		/// 閉じる（↖ボタンが押されたりと）時に自動で削除するかのフラグ
		/// ポップアップメニューを生成しっぱなしのような物以外は true推奨
		/// </summary>
		/// <value><c>true</c> if closed auto destroy flg; otherwise, <c>false</c>.</value>
		public bool ClosedAutoDestroyFlg_ {
			get {
				return closedAutoDestroyFlg_;
			}
			set {
				// Once initialized the value is frozen and later assignments are ignored, so set
				// it before Initialize.
				if (isInitializeComplete == true) {
					return;
				}

				closedAutoDestroyFlg_ = value;
			}
		}
		/// <summary>
		/// 処理中フラグ
		/// </summary>
		private bool IsBeingProcessed;

		/// <summary>
		/// Awakeが完了したかどうか
		/// </summary>
		private bool isAwakeComplete;

		/// <summary>
		/// 初期化が完了したかどうか。このスクリプトの
		/// Initialize(UnityEngine.GameObject parentObject)
		/// を最初一回は呼び出す必要がある
		/// </summary>
		private bool isInitializeComplete;

		/// <summary>
		/// Initialize with the specified animetionSetting.
		/// </summary>
		public void Initialize()
		{
			Initialize(null, DialogAnimationParam_);
		}
		public void Initialize(GameObject parentObject)
		{
			Initialize(parentObject, DialogAnimationParam_);
		}
		public void Initialize(DialogAnimationParam animetionSetting)
		{
			Initialize(null, animetionSetting);
		}
		/// <summary>
		/// Every other overload ends here, passing null for the parent or the current
		/// DialogAnimationParam_ where omitted.
		/// </summary>
		public void Initialize(GameObject parentObject, DialogAnimationParam animetionSetting)
		{
			DialogAnimationParam_ = animetionSetting;
			// Runs Awake's setup now, since Unity does not call Awake on an object that has never
			// been active.
			Awake();

			// Reparents only when a different parent is given; the panel is then reset to zero
			// position and unit scale.
			if(parentObject!=null && CurrentParentObject_ != parentObject ) {
				CachedMyPanel_.cachedTransform.parent = parentObject.transform;
				CurrentParentObject_ = parentObject;
			}
			CachedMyPanel_.cachedTransform.localPosition = Vector3.zero;
			CachedMyPanel_.cachedTransform.localScale = Vector3.one;

			if(parentObject != null	&&
				CurrentParentObject_ != parentObject &&
				ParentPanel_ != null ) {
				Utility.Utility.SetPanelAnchor(CachedMyPanel_, ParentPanel_, 0, 0, 0, 0);
			}

			// Without a parent the method returns before setting isInitializeComplete, so State_
			// keeps reporting BeingProcessed.
			if(CurrentParentObject_==null) {
				Debug.Log.Error("Initialize : Not Setting ParentObject!");
				return;
			}

			// Repeat calls can still reparent and reset the transform, but skip HidePos, so a
			// shown dialog stays shown.
			if(isInitializeComplete==true) {
				return;
			}
			// Starts hidden: main contents snapped to the hide pose, overlay clear and the panel
			// deactivated.
			HidePos();
			isInitializeComplete = true;
		}

		/// <summary>
		/// ダイアログを開きます
		/// </summary>
		/// <param name="complete">Complete.</param>
		/// <param name="beforeAnimation">Before animation.</param>
		/// <param name="isPlayOpenSe">isPlockOpenSe(deault = false), defoultに対して諸々の制御は入っています.</param>
		public virtual void OpenDialog(Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false)
		{
			//効果音
			if (isPlayOpenSe) {
				MainSoundManager.Instance_.PlaySE (SeConst.PopupOpen);
			}
			
			// Stays busy until OpenDialogComplete runs from the tween's end callback, or at once
			// when there is no main contents widget.
			IsBeingProcessed = true;
			// isOpeningDialog_ is true only for the duration of this SetupModalLayer call.
			CommonUIManager.Instance_.DialogsManager_.isOpeningDialog_ = true;
			CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(true);
			CommonUIManager.Instance_.DialogsManager_.isOpeningDialog_ = false;

			// Stops any running tween and snaps to the hide pose, so the open animation always
			// starts from the same state.
			HidePos();
			SetPanelDepth(CommonUIManager.Instance_.DialogsManager_.GetDialogPanelDepthThanTop(this));
			SetActiveParent(true);

			Utility.Utility.ExecuteAction(beforeAnimation);

			// Tweens contents from the hide values to the show position, scale and color, and the
			// overlay from clear to white; both the end and the no-contents callbacks finish
			// through OpenDialogComplete.
			StartDoTween(	DialogAnimationParam_.ShowPosition_,
				DialogAnimationParam_.ShowScale_,
				DialogAnimationParam_.ShowAlpha_,
				Color.clear,
				Color.white,
				DialogAnimationParam_.Delay_,
				DialogAnimationParam_.Duration_,
				Ease.InOutQuad,
				() => {
					CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(false);
				},
				() => {
					OpenDialogComplete(complete);
				} ,
				() => {
					OpenDialogComplete(complete);
				}
			);
		}
		
		

		private void OpenDialogComplete(Action complete)
		{
			IsBeingProcessed = false;
			CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(false);
			Utility.Utility.ExecuteAction(complete);
		}

		[Obsolete("isDelete can not be used. It is determined by automatic or delete")]
		public virtual void CloseDialog(Action complete, bool isDelete, Action beforeHide = null){
			CloseDialog(complete, beforeHide);
		}

		/// <summary>
		/// ダイアログを閉じます
		/// </summary>
		/// <param name="complete">閉じ終わった後の処理 Completeメソッド</param>
		/// <param name="befereHide">消える前の処理</param>
		/// <param name="isPlayCloseSe">isPlockOpenSe(deault = false), defoultに対して諸々の制御は入っています.</param>
		public virtual void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false) {
			//効果音
			if (isPlayCloseSe) {
				MainSoundManager.Instance_.PlaySE (SeConst.PopupClose);
			}

			IsBeingProcessed = true;
			CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(true);

			// Snapping to the show pose first means a close started mid-open still animates from
			// the fully shown state.
			ShowPos();
			StartDoTween( 	DialogAnimationParam_.HidePosition_,
							DialogAnimationParam_.HideScale_,
							DialogAnimationParam_.HideAlpha_,
							Color.white,
							Color.clear,
							DialogAnimationParam_.Delay_,
							DialogAnimationParam_.Duration_,
							Ease.InOutQuad,
							() => {
								CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(false);

							},
							() => {
								// beforeHide runs after the close tween, just before
								// CloseDialogComplete deactivates the panel.
								Utility.Utility.ExecuteAction( beforeHide );
								CloseDialogComplete( complete );
							} ,
							() => {
								Utility.Utility.ExecuteAction( beforeHide );
								CloseDialogComplete( complete );
							}
						);

			// Runs as soon as the tweens are started, not when they finish.
			CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(false);
		}

		/// <summary>
		/// Here、ハードウェアの仕様上の戻るを押したときにこのメソッドを上書きしてください
		/// ダイアログの画面消失の場合は UIControlObject_.CloseDialog(); を呼び出せばよいと思います
		/// </summary>
		public virtual void TouchBackButtonOnHard()
		{
			// Default back-button handling: close with the close sound and no callbacks.
			CloseDialog(null, null, true);
		}

		private void CloseDialogComplete(Action complete)
		{
			// Deactivates and clears the busy flag before running complete, so the callback sees
			// State_ as Hide.
			SetActiveParent(false);
			IsBeingProcessed = false;

			CommonUIManager.Instance_.DialogsManager_.SetupModalLayer(false);
			Utility.Utility.ExecuteAction(complete);

			// Destroy is called after complete has run, and Unity defers the destruction to the
			// end of the frame.
			if(ClosedAutoDestroyFlg_==true) {
				DeleteSelf(0.0f);
			}
		}

		public void DeleteSelf (float delay = 0.0f) {
			// Destroys the whole panel GameObject, not only this component.
			UnityEngine.Object.Destroy(CachedMyPanel_.cachedGameObject, delay);
		}

		#region Panel Position & Panel On/Off & DOTween

		private void SetActiveParent(bool isActive) {
			if( CachedMyPanel_.cachedGameObject.activeSelf != isActive ) {
				CachedMyPanel_.cachedGameObject.SetActive(isActive);
			}
		}

		private void HidePos()
		{
			StopDoTween();
			SetTransformParams( DialogAnimationParam_.HidePosition_, DialogAnimationParam_.HideScale_,
				DialogAnimationParam_.HideAlpha_, Color.clear );
			SetActiveParent(false);
		}

		private void ShowPos()
		{
			StopDoTween();
			SetActiveParent(true);
			SetTransformParams( DialogAnimationParam_.ShowPosition_, DialogAnimationParam_.ShowScale_,
				DialogAnimationParam_.ShowAlpha_, Color.white );
		}

		private void SetTransformParams( Vector3 pos, Vector3 scale, Color alpha, Color overlayAlpha)
		{
			// With no main contents widget nothing changes, the overlay included.
			if (mainContentsParent_ != null) {
				mainContentsParent_.cachedTransform.localPosition = pos;
				mainContentsParent_.cachedTransform.localScale = scale;
				mainContentsParent_.color = alpha;
				overlayBGSprite_.color = overlayAlpha;
			}
		}

		private void StartDoTween( Vector3 pos, Vector3 scale, Color color, Color startBGColor, Color endBGColor,
			float delay, float duration, Ease easing,
			Action animationStart, Action animationEnd, Action animationFeild)
		{
			// Killing without completing means the old tweens' OnComplete never fires, so an
			// interrupted open or close does not run its completion.
			StopDoTween();
			
			if(mainContentsParent_!=null) {		// Backgroundなしのためnullになる場合の安全策
				IsBeingProcessed = true;
				Utility.Utility.ExecuteAction(animationStart);

				List<Tweener> tweens = new List<Tweener>();
				tweens.Add( mainContentsParent_.cachedTransform.DOLocalMove( pos, duration).SetEase(easing).SetDelay(delay));
				// SetOptions(true) limits the color tween to the alpha channel, keeping the
				// widget's tint.
				tweens.Add( DOTween.To(() => mainContentsParent_.color,
					(x) => mainContentsParent_.color = x, color, duration).SetOptions(true).SetEase(easing).SetDelay(delay));
				// Only the scale tween carries OnComplete; all four tweens share duration and
				// delay, so it marks the end of the whole animation.
				tweens.Add( mainContentsParent_.cachedTransform.DOScale(scale, duration).SetEase(easing).SetDelay(delay).
					OnComplete( () => {
						IsBeingProcessed = false;
						Utility.Utility.ExecuteAction(animationEnd);
					} ) );
				// The getter returns the fixed start color, not the sprite's current one, so the
				// overlay always starts from startBGColor; it eases linearly.
				tweens.Add( DOTween.To(() => startBGColor,
					(x) => overlayBGSprite_.color = x, endBGColor, duration).SetOptions(true).SetEase(Ease.Linear).SetDelay(delay));
				nowMainContentsParentTween_ = tweens;
			} else {
				// Without a main contents widget the fallback action runs at once and no tween is
				// made.
				Utility.Utility.ExecuteAction(animationFeild);
			}
		}

		private void StopDoTween(bool isComplete = false)
		{
			if(nowMainContentsParentTween_!=null) {
				foreach(Tweener tween in nowMainContentsParentTween_) {
					if(tween!=null) {
						tween.Kill(isComplete);
					}
				}
			}
			// Null marks that no tweens are running; the null check above handles a second call.
			nowMainContentsParentTween_ = null;
		}
		#endregion

		#region Depth 操作
		/// <summary>
		/// Renumbers child panels directly above the dialog's depth, keeping their order and ties
		/// but closing gaps, and returns the highest depth used. Example: dialog depth 10 with
		/// children at 3, 3 and 5 gives 11, 11 and 12, returning 12.
		/// </summary>
		private int SetChildrenPanelDepth(int buttomParentPanelDepth)
		{
			// With no child panels the dialog's own depth is the top.
			int	parentPanelDepth = buttomParentPanelDepth;// chileもないのにループに突入するケースを防ぐため

			if(childPanelList_!=null && childPanelList_.Count > 0) {
				childPanelList_.Sort( (UIPanel a, UIPanel b)=>{ return a.depth - b.depth; } );

				// Holds the original depth of the previous child, so children with equal original
				// depths get equal new depths.
				int dummyCount       = childPanelList_[0].depth;
				int panelZeroDepth   = buttomParentPanelDepth + 1;
				childPanelList_[0].depth    = panelZeroDepth;

				parentPanelDepth = buttomParentPanelDepth + 1;

				for(int i = 1; i < childPanelList_.Count; i++) {
					if(dummyCount < childPanelList_[i].depth) {
						/**
						 * 検査予定だったDepthよりDepthが大きい時
						 *  -> Depthをひとつだけ大きい値にする
						 */
						dummyCount = childPanelList_[i].depth;
						int thisDepth = childPanelList_[i-1].depth + 1;
						childPanelList_[i].depth = thisDepth;
						parentPanelDepth = thisDepth;
					} else if(dummyCount == childPanelList_[i].depth) {
						/**
						 * 検査予定だったDepthと同じ時
						 */
						dummyCount = childPanelList_[i].depth;
						int thisDepth = childPanelList_[i-1].depth;
						childPanelList_[i].depth = thisDepth;
						parentPanelDepth = thisDepth;
					}
				}
			}
			return parentPanelDepth;
		}

		public void SetPanelDepth(int depthNum)
		{
			CachedMyPanel_.depth = depthNum;
			// Stores the top depth for GetPanelTopDepth.
			maxPanelDepth_ = SetChildrenPanelDepth(depthNum);
		}

		public int GetPanelTopDepth()
		{
			// Before any SetPanelDepth, the panel's own depth is cached and returned.
			if(maxPanelDepth_==null) {
				maxPanelDepth_ = CachedMyPanel_.depth;
				return CachedMyPanel_.depth;
			}
			return (int)maxPanelDepth_;
		}

		#endregion

		/// <summary>
		/// 指定したUIPanelの子の全てのUIPanelを取得
		/// </summary>
		/// <returns>The all panel in panel.</returns>
		/// <param name="self">Self.</param>
		private List<UIPanel> GetAllPanelInPanel(UIPanel self)
		{
			// GetComponentsInChildren also returns the component on self, hence the filter; by
			// default it skips inactive objects.
			List<UIPanel> allPanelList = self.GetComponentsInChildren<UIPanel>().Where(c => c != self).ToList();
			return allPanelList;
		}

		public void UpdateChildPanelList()
		{
			childPanelList_ = GetAllPanelInPanel (CachedMyPanel_);
		}

		/// <summary>
		/// ModalColliderWidgetを作成して返す
		/// 作成と同時にこのマイパネルの子にセットもおこなています
		/// </summary>
		/// <returns>The modal layer widget.</returns>
		private UIWidget CreateModalLayerWidget () {
			GameObject newModalColliderGameObject = new GameObject("ModalLayer");
			newModalColliderGameObject.transform.parent = CachedMyPanel_.cachedTransform;
			newModalColliderGameObject.layer = CachedMyPanel_.cachedGameObject.layer;

			newModalColliderGameObject.transform.localPosition = Vector3.zero;
			newModalColliderGameObject.transform.localScale = Vector3.one;

			UIWidget modalColliderWidget = newModalColliderGameObject.AddComponent<UIWidget>();
			// Depth -1 places it under the panel's other widgets; its BoxCollider, resized with
			// the widget and anchored to the panel with zero offsets, spans the panel.
			modalColliderWidget.depth = -1;
			newModalColliderGameObject.AddComponent<BoxCollider>();

			modalColliderWidget.autoResizeBoxCollider = true;

			Utility.Utility.SetWidgetAnchor(modalColliderWidget, CachedMyPanel_, 0, 0, 0, 0);
			return modalColliderWidget;
		}

		/// <summary>
		/// オーバーレイ背景のスプライトを生成して返す
		/// </summary>
		/// <returns>The over lay bg.</returns>
		private UISprite CreateOverlayBG () {
			// Returns null when the instance is not a GameObject or has no UISprite; in the second
			// case the instance stays parented to the panel.
			var prefab = Instantiate (Resources.Load (OverlayBGPath), Vector3.zero, Quaternion.identity) as GameObject;
			if (prefab == null) {
				return null;
			}

			prefab.transform.parent = CachedMyPanel_.cachedTransform;
			prefab.layer = CachedMyPanel_.cachedGameObject.layer;

			prefab.transform.localPosition = Vector3.zero;
			prefab.transform.localScale = Vector3.one;

			UISprite sprite = prefab.GetComponent<UISprite>();
			if (sprite == null) {
				return null;
			}

			sprite.depth = -1;

			// Anchored with offsets of -10 and 10, unlike the zero offsets of the modal layer.
			const int SPRITE_OFFSET = 10;
			Utility.Utility.SetWidgetAnchor(sprite, CachedMyPanel_, -SPRITE_OFFSET, SPRITE_OFFSET, -SPRITE_OFFSET, SPRITE_OFFSET);

			return sprite;
		}
	}
}
