using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Common;

namespace Valdezo.Parts.UIButtonTween
{
	/// <summary>
	/// UIボタン(タップアニメーション)
	/// @see ルール.txt 26
	/// </summary>
	[RequireComponent(typeof(UIWidget))]
	public class UIButtonTween : MonoBehaviour
	{
		/// <summary>
		/// Widget whose transform and colour are tweened; it can differ from the UIWidget on this
		/// object, which is only used for hit testing.
		/// </summary>
		[SerializeField]
		private UIWidget tweenTarget_; // タップアニメーション対象Sprite

		[SerializeField]
		private TweenSettingColor tweenSettingColorPrefab_; // 色変更参照

		[SerializeField]
		private TweenSettingScale tweenSettingScalePrefab_; // 拡大縮小参照

		/// <summary>
		/// Distance in screen pixels the pointer must move from its last recorded position before a
		/// drag counts as movement.
		/// </summary>
		[SerializeField]
		private float dragDistance_ = 5f;

		// initialize end flag.
		private bool isAwakeEnd_ = false;

		// 実行中の色と拡大縮小アクション
		private List<Tweener> currentTweeerList = new List<Tweener>();

		// 直前のマウス位置
		private Vector3 currentMousePosition_ = Vector3.zero;

		/// <summary>
		/// Set on an accepted press and cleared on release, so a release without a matching press
		/// plays no animation.
		/// </summary>
		private bool isPress_ = false;

		/// <summary>
		/// True once the pointer has dragged outside the widget during the current press; the
		/// release then snaps to Pull instead of tweening.
		/// </summary>
		private bool isDragOut_ = false;

		private bool isStartMovedMousePosition_ = false;

		private bool isMovedMousePosition_ = false;

		/// <summary>
		/// Exactly one button in a group becomes host and handles input; the others only mirror its
		/// animations.
		/// </summary>
		[ReadOnly]
		[SerializeField]
		private bool isButtonsHost_;

		/// <summary>
		/// Shared group of buttons. When null it is filled lazily with every UIButtonTween on this
		/// GameObject.
		/// </summary>
		private UIButtonTween[] otherButtons_;

		/// <summary>
		/// Setting the value writes it to every button in the group, this one included, so the
		/// group always shares one enable state.
		/// </summary>
		public bool IsButtonEnable_
		{
			get {
				return isButtonEnable_;
			}
			set {
				// Same value: nothing to propagate.
				if( value == isButtonEnable_ )
				{
					return;
				}

				if( FindButtons() == null )
				{
					return;
				}

				foreach( var button in FindButtons() )
				{
					if( button == null )
					{
						continue;
					}

					button.SetIsButtonEnable(value);
				}
			}
		}

		public bool IsAwakeEnd_
		{
			get { return isAwakeEnd_; }
		}

		public bool IsButtonsHost_
		{
			get {
				return isButtonsHost_;
			}
		}

		/// <summary>
		/// チェッククラス
		/// </summary>
		private void OnValidate()
		{
			if( Application.isPlaying == true )
			{
				return;
			}

			if( NGUITools.GetActive(this) != true )
			{
				return;
			}

			Valid();
		}

		/// <summary>
		/// Valid this instance.
		/// </summary>
		private bool Valid()
		{
			if (tweenTarget_ == null)
			{
				Valdezo.Debug.Log.WithStack("targetSprite_ is Null!");
				return false;
			}

			return true;
		}

		private bool isButtonEnable_ = true; // ButtonEnable状態(初期:True)

		
		#region スプライトイベントハンドラ
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Guards against a second initialisation if Start is called directly.
			if( isAwakeEnd_ == true )
			{
				return;
			}
			isAwakeEnd_ = true;

			// ボタンコンポーネント検索
			if( IsSearchButtonsHost( FindButtons() ) != true )
			{
				RegisterOtherButtonsToButtons( otherButtons_ );
				isButtonsHost_ = true;

				// 自分自身のCollider確認
				if (IsAnyColliderMySelf() == false)
				{
					// ScrollView使用時の対応
					if( RegisterScrollViewCellTapAction() == false )
					{
						RegistEventListenerParent();
					}
				}

				FindComponent();
			}
		}

		/// <summary>
		/// Sets the other buttons.
		/// </summary>
		/// <param name="buttons">Buttons.</param>
		public void SetOtherButtons( UIButtonTween[] buttons )
		{
			otherButtons_ = buttons;
		}

		/// <summary>
		/// Sets the is button enable.
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void SetIsButtonEnable( bool isActive )
		{
			isButtonEnable_ = isActive;
		}

		/// <summary>
		/// Finds the component.
		/// </summary>
		private void FindComponent()
		{
			if( CachedTransform_ == null )
			{}
			if( CachedWidget_ == null )
			{
				Valdezo.Debug.Log.WithStack("cachedWidget_ is null!");
			}
			parentCamera_ = Utility.Utility.FindSceneCamera();
		}


		/// <summary>
		/// 他にあるボタンを渡す
		/// </summary>
		/// <param name="buttons">Buttons.</param>
		private void RegisterOtherButtonsToButtons(UIButtonTween[] buttons)
		{
			if( buttons == null )
			{
				return;
			}

			foreach( var button in buttons)
			{
				// なければスルー
				if( button == null )
				{
					continue;
				}

				// 自分自身ならスルー
				if( button.Equals(this) )
				{
					continue;
				}

				// 他ボタンへそれぞれに相方さんを渡す
				button.SetOtherButtons( buttons );
			}
		}

		/// <summary>
		/// Determines whether this instance is search buttons host the specified buttons.
		/// </summary>
		/// <returns><c>true</c> if this instance is search buttons host the specified buttons; otherwise, <c>false</c>.</returns>
		/// <param name="buttons">Buttons.</param>
		private bool IsSearchButtonsHost(UIButtonTween[] buttons)
		{
			if (buttons == null || buttons.Length <= 0)
			{
				return false;
			}

			foreach (var button in buttons)
			{
				// 対象が存在しない
				if (button == null)
				{
					continue;
				}

				if (button.IsButtonsHost_ == true)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Finds the buttons.
		/// </summary>
		/// <returns>The buttons.</returns>
		private UIButtonTween[] FindButtons()
		{
			if (otherButtons_ == null)
			{
				// GetComponents on this transform's GameObject, so only buttons on the same object
				// are grouped.
				otherButtons_ = CachedTransform_.GetComponents<UIButtonTween>();
			}

			return otherButtons_;
		}

		#endregion
		#region メンバ関数
		/// <summary>
		/// Determines whether this instance is tap in widget the specified tapPoint.
		/// </summary>
		/// <returns><c>true</c> if this instance is tap in widget the specified tapPoint; otherwise, <c>false</c>.</returns>
		/// <param name="tapPoint">Tap point.</param>
		bool IsTapInWidget(Vector3 tapPoint)
		{
			// カメラがない
			if (parentCamera_ == null)
			{
				// A non-host never resolves the camera, so a hit test on it always reports a miss.
				return false;
			}

			// スクリーン座標変換
			Vector3 inWorldPos = parentCamera_.ScreenToWorldPoint(tapPoint);
			Vector3[] corners = CachedWidget_.worldCorners;

			// Corners run bottom-left, top-left, top-right, bottom-right, so [0] and [2] give the
			// min and max of an axis-aligned box.
			if (corners[0].x <= inWorldPos.x && corners[2].x >= inWorldPos.x &&
				corners[0].y <= inWorldPos.y && corners[2].y >= inWorldPos.y)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether this instance is move mouse position the specified vec.
		/// </summary>
		/// <returns><c>true</c> if this instance is move mouse position the specified vec; otherwise, <c>false</c>.</returns>
		/// <param name="vec">Vec.</param>
		/// <param name="onceAction">If set to <c>true</c> once action.</param>
		private bool IsMoveMousePosition(Vector3 vec, bool onceAction = false)
		{
			// 始めての動き
			if( isStartMovedMousePosition_ == false )
			{
				currentMousePosition_ = vec;
				isStartMovedMousePosition_ = true;

				return false;
			}

			// 開始点以外が初めて動いたら、ボタンの演出を終了させる
			if( isMovedMousePosition_ == true )
			{
				// 終了済み
				return true;
			}

			// 直前の位置より、指示間距離移動したら死亡
			if( Vector3.Distance( currentMousePosition_, vec ) >= dragDistance_ )
			{
				currentMousePosition_ = vec;

				// 一度だけ通す
				if( onceAction == true )
				{
					isMovedMousePosition_ = true;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Resets the is move position.
		/// </summary>
		private void ResetIsMovePosition()
		{
			isStartMovedMousePosition_ = false;

			isMovedMousePosition_ = false;

			currentMousePosition_ = Vector3.zero;
		}

		/// <summary>
		/// Determines whether this instance is any collider my self.
		/// </summary>
		/// <returns><c>true</c> if this instance is any collider my self; otherwise, <c>false</c>.</returns>
		private bool IsAnyColliderMySelf()
		{
			if (CachedTransform_.GetComponent<Collider>() != null ||
				CachedTransform_.GetComponent<Collider2D>() != null)
			{
				return true;
			}

			return false;
		}

		#region ScrollView 専用処理
		/// <summary>
		/// Registers the scroll view cell tap action.
		/// </summary>
		private bool RegisterScrollViewCellTapAction()
		{
			var cell = FindScrollViewCell();
			if(cell == null)
			{
				return false;
			}

			// Replaces any handlers already set on the cell rather than adding to them.
			cell.OnPressInCell_ = OnPress;
			cell.OnDragInCell_ = OnDrag;

			return true;
		}

		/// <summary>
		///	ScrollViewCell 取得
		/// </summary>
		/// <returns>The scroll view cell.</returns>
		private Valdezo.ScrollView.AbstractValdezoCell FindScrollViewCell()
		{
			return GetComponent<Valdezo.ScrollView.AbstractValdezoCell>();	
		}

		/// <summary>
		/// Registers the event listener parent.
		/// </summary>
		private bool RegistEventListenerParent()
		{
			GameObject obj = FindColliderOnjectInParent();
			if(obj == null)
			{
				return false;
			}

			UIEventListener listener = UIEventListener.Get( obj );
			listener.onPress += OnPress_EventListener;
			listener.onDrag += OnDrag_EventListener;

			return true;
		}

		/// <summary>
		/// Finds the collider onject in parent.
		/// </summary>
		/// <returns>The collider onject in parent.</returns>
		private GameObject FindColliderOnjectInParent()
		{
			var collider = NGUITools.FindInParents<Collider>( gameObject );
			if (collider != null)
			{
				return collider.gameObject;
			}

			var collider2D = NGUITools.FindInParents<Collider2D>(gameObject); 
			if (collider2D != null)
			{
				return collider2D.gameObject;
			}

			Debug.Log.Error("コライダーがみつからない…");
			return null;
		}
		#endregion // ScrollView 専用処理

		#region アニメーション
		/// <summary>
		/// Gotoes the state.
		/// </summary>
		/// <param name="state">State.</param>
		public void PlayTween( ButtonAnimeState state )
		{
			// Running tweens are killed without completing first, so a new state starts from the
			// current mid-tween scale and colour.
			StopTween(false);

			SetTweenScele( state );

			SetTweenColor( state );

			PlayTweenChild( state );
		}
		
		/// <summary>
		/// Stops the tween.
		/// </summary>
		/// <param name="goComplete">If set to <c>true</c> go complete.</param>
		public void StopTween(bool goComplete)
		{
			foreach(Tweener tweeer in currentTweeerList)
			{
				if (tweeer == null)
				{
					continue;
				}

				tweeer.Kill( goComplete );
			}

			currentTweeerList.Clear();

			StopTweenChild( goComplete );
		}

		/// <summary>
		/// Goes the state.
		/// </summary>
		/// <param name="state">State.</param>
		public void GoState( ButtonAnimeState state )
		{
			// GoState applies the target values instantly, with no tween.
			StopTween( false ); // タップアニメ終了

			SetScele( state ); // 拡縮

			SetColor( state ); // 色変えを即時反映

			GoStateChild( state ); // 相方も変えちゃう
		}

		#region アニメーション 子要素
		/// <summary>
		/// Plaies the tween child.
		/// </summary>
		/// <param name="state">State.</param>
		private void PlayTweenChild( ButtonAnimeState state )
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			if (otherButtons_ == null || otherButtons_.Length <= 0)
			{
				return;
			}

			foreach( var button in otherButtons_)
			{
				// なければスルー
				if( button == null )
				{
					continue;
				}

				// ホスト自身
				if( button.IsButtonsHost_ == true )
				{
					continue;
				}

				// 自分自身
				if( button.Equals(this) )
				{
					continue;
				}

				button.PlayTween( state );
			}
		}
		
		/// <summary>
		/// Stops the tween child.
		/// </summary>
		/// <param name="goComplete">If set to <c>true</c> go complete.</param>
		private void StopTweenChild(bool goComplete)
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			if (otherButtons_ == null || otherButtons_.Length <= 0)
			{
				return;
			}

			foreach( var button in otherButtons_)
			{
				// なければスルー
				if( button == null )
				{
					continue;
				}

				// ホスト自身
				if( button.IsButtonsHost_ == true )
				{
					continue;
				}

				// 自分自身
				if( button.Equals(this) )
				{
					continue;
				}

				button.StopTween( goComplete );
			}
		}
		
		/// <summary>
		/// Goes the state child.
		/// </summary>
		/// <param name="state">State.</param>
		private void GoStateChild( ButtonAnimeState state )
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			if (otherButtons_ == null || otherButtons_.Length <= 0)
			{
				return;
			}

			foreach( var button in otherButtons_)
			{
				// なければスルー
				if( button == null )
				{
					continue;
				}

				// ホスト自身
				if( button.IsButtonsHost_ == true )
				{
					continue;
				}

				// 自分自身
				if( button.Equals(this) )
				{
					continue;
				}

				button.GoState( state );
			}
		}
		#endregion // アニメーション 子要素

		#region TweenSetting
		/// <summary>
		/// 拡大縮小
		/// </summary>
		/// <param name="state">State.</param>
		private void SetTweenScele( ButtonAnimeState state )
		{
			// 参照が無いので、拡縮変更を行わない
			if( tweenSettingScalePrefab_ == null)
			{
				return;
			}

			Vector3 setScale;
			setScale = new Vector3();

			// A state other than Push or Pull, such as Default, tweens to a zero scale over zero
			// seconds.
			Ease easeType = Ease.Unset;
			float duration = 0f;
			switch( state )
			{
			case ButtonAnimeState.Push:
				setScale = tweenSettingScalePrefab_.PushScale_;
				easeType = DoTweenEaseTypeConverter.ConvertEase(tweenSettingScalePrefab_.PushEaseType_);
				duration = tweenSettingScalePrefab_.PushDuration_;
				break;
			case ButtonAnimeState.Pull:
				setScale = tweenSettingScalePrefab_.PullScale_;
				easeType = DoTweenEaseTypeConverter.ConvertEase(tweenSettingScalePrefab_.PullEaseType_);
				duration = tweenSettingScalePrefab_.PullDuration_;
				break;
			}

			currentTweeerList.Add(
				tweenTarget_.cachedTransform.DOScale( setScale, duration )
				.SetEase( easeType )
			);
		}
		
		/// <summary>
		/// 拡大縮小
		/// </summary>
		/// <param name="state">State.</param>
		private void SetScele( ButtonAnimeState state )
		{
			// 参照が無いので、拡縮変更を行わない
			if( tweenSettingScalePrefab_ == null)
			{
				return;
			}

			Vector3 setScale;
			setScale = new Vector3();
			
			// Default leaves setScale at zero, so the target collapses.
			switch( state )
			{
			case ButtonAnimeState.Push:
				setScale = tweenSettingScalePrefab_.PushScale_;
				break;
			case ButtonAnimeState.Pull:
				setScale = tweenSettingScalePrefab_.PullScale_;
				break;
			}

			// スケール情報を渡してフェーズを変更させる
			tweenTarget_.cachedTransform.localScale = setScale;
		}
		
		/// <summary>
		/// 色変え
		/// </summary>
		/// <param name="state">State.</param>
		private void SetTweenColor( ButtonAnimeState state )
		{
			// 参照が無いので、色変更を行わない
			if( tweenSettingColorPrefab_ == null)
			{
				return;
			}
			
			Color color;
			// new Color() is transparent black, so Default fades the target out.
			color = new Color();
			
			Ease easeType = Ease.Unset;
			float duration = 0f;
			switch( state )
			{
			case ButtonAnimeState.Push:
				color = tweenSettingColorPrefab_.PushColor_;
				easeType = DoTweenEaseTypeConverter.ConvertEase(tweenSettingColorPrefab_.PushEaseType_);
				duration = tweenSettingColorPrefab_.PushDuration_;
				break;
			case ButtonAnimeState.Pull:
				color = tweenSettingColorPrefab_.PullColor_;
				easeType = DoTweenEaseTypeConverter.ConvertEase(tweenSettingColorPrefab_.PullEaseType_);
				duration = tweenSettingColorPrefab_.PullDuration_;
				break;
			}

			currentTweeerList.Add(
			    DOTween.To(()=>tweenTarget_.color, x=> tweenTarget_.color = x, color, duration)
			        .SetEase( easeType )
            );
		}
		
		/// <summary>
		/// 色変え
		/// </summary>
		/// <param name="state">State.</param>
		private void SetColor( ButtonAnimeState state )
		{
			// 参照が無いので、色変更を行わない
			if( tweenSettingColorPrefab_ == null)
			{
				return;
			}
			
			Color color;
			// Default leaves colour at transparent black.
			color = new Color();
			
			switch( state )
			{
			case ButtonAnimeState.Push:
				color = tweenSettingColorPrefab_.PushColor_;
				break;
			case ButtonAnimeState.Pull:
				color = tweenSettingColorPrefab_.PullColor_;
				break;
			}
			
			// 色情報を渡してフェーズを変更させる
			tweenTarget_.color = color;
		}
		#endregion // TweenSetting
		#endregion // アニメーション

		#region Event
		/// <summary>
		/// Raises the press event.
		/// </summary>
		/// <param name="isDown">If set to <c>true</c> is down.</param>
		private void OnPress(bool isDown)
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			// An accepted press records the start position for drag detection and then tweens to
			// Push.
			if( isDown == true )
			{
				// Button無効
				if( IsButtonEnable_ == false )
				{
					return;
				}

				isPress_ = isDown;

				IsMoveMousePosition( Input.mousePosition );

				PlayTween( ButtonAnimeState.Push );
			}
			else
			{
				// A release with no accepted press, for example while disabled, is ignored.
				if( isPress_ == false )
				{
					return;
				}
				isPress_ = isDown;

				// After a drag-out the graphic is already at Pull, so the release just re-applies
				// it instantly.
				if (isDragOut_ == false)
				{
					PlayTween( ButtonAnimeState.Pull );
				}
				else
				{
					GoState( ButtonAnimeState.Pull );
				}

				// Per-press state is cleared so the next press starts fresh.
				isDragOut_ = false;

				ResetIsMovePosition();
			}
		}

		/// <summary>
		/// Raises the drag event.
		/// </summary>
		/// <param name="delta">Delta.</param>
		private void OnDrag( Vector2 delta )
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			// Button無効
			if( IsButtonEnable_ == false )
			{
				return;
			}

			if( isPress_ != true )
			{
				return;
			}

			// dragDistance_以上離れなければ処理しない
			if( IsMoveMousePosition( Input.mousePosition, true ) != true )
			{
				return;
			}

			if( isDragOut_ != true )
			{
				if( IsTapInWidget( Input.mousePosition ) != true )
				{
					GoState( ButtonAnimeState.Pull );

					isDragOut_ = true;
				}
			}
		}

		/// <summary>
		/// Raises the press event listener event.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="isDown">If set to <c>true</c> is down.</param>
		private void OnPress_EventListener(GameObject obj, bool isDown)
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			if( isDown == true )
			{
				// Button無効
				if( IsButtonEnable_ == false )
				{
					return;
				}

				// Cleared first so the press counts only if it lands inside the widget. A press
				// outside leaves isPress_ false, and its release is then ignored.
				isPress_ = false;

				if( IsTapInWidget( Input.mousePosition ) == true )
				{
					OnPress( isDown );
				}
			}
			else
			{
				if( isPress_ == true )
				{
					OnPress( isDown );
				}
			}
		}

		/// <summary>
		/// Raises the drag event listener event.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="delta">Delta.</param>
		private void OnDrag_EventListener(GameObject obj, Vector2 delta)
		{
			// ボタンを持っているオブジェクトじゃないので弾く
			if( IsButtonsHost_ != true )
			{
				return;
			}

			// Button無効
			if( IsButtonEnable_ == false )
			{
				return;
			}

			OnDrag( delta );
		}
		#endregion // Event
		#endregion
		
		#region Property
		/// <summary>
		/// Lazily cached so repeated access avoids the transform lookup.
		/// </summary>
		public UnityEngine.Transform CachedTransform_
		{
			get
			{
				if( transform_ == null)
				{
					transform_ = this.transform;
				}
				return transform_;
			}
		}
		
		public UIWidget CachedWidget_
		{
			get
			{
				if( cachedWidget_ == null)
				{
					cachedWidget_ = GetComponent<UIWidget>();
				}
				return cachedWidget_;
			}
		}
		#endregion
		
		#region Enum
		/// <summary>
		/// Button anime state.
		/// @see ルール.txt 10.6
		/// </summary>
		public enum ButtonAnimeState
		{
			/// <summary>
			/// Not handled by the tween setters, which fall back to zero values for it.
			/// </summary>
			Default, // 初期
			Push, // 拡大系
			Pull, // 縮小系
		}
		#endregion // Enum
		
		#region メンバ変数
		private UnityEngine.Transform transform_; // キャッシュ対策
		
		private UIWidget cachedWidget_;
		private UnityEngine.Camera parentCamera_;
		#endregion
	}
}
