/*
 * Debug button that can be dragged around the screen or tapped. A press shows it in ShowColor_ and
 * records the pointer position. Once the pointer has moved more than 10 pixels from the press
 * point, the drag counts as movement and the button follows the pointer. Releasing sets HideColor_
 * and, if no movement happened, runs the action given to Initialize. Movement needs both a scene
 * camera and a parent UIPanel, which the cached properties look up lazily.
 */
using UnityEngine;

using Valdezo.Scene;
using Valdezo.Utility;



namespace Valdezo.Debug
{
	public class MoveButtonObject : MonoBehaviour
	{
		#region 属性
		[SerializeField]
		Color HideColor_ = new Color(1.0f, 0.0f, 0.0f, 0.3f);
		[SerializeField]
		Color ShowColor_ = new Color(1.0f, 0.0f, 0.0f, 1.0f);
		UISprite cachedMySprite_;
		Camera cachedCamera_; 
		Transform cachedTransform_;
		UIPanel cachedParentPanel_;

		/// <summary>
		/// Both hold screen positions from Input.mousePosition; tapEndPos is updated on every drag
		/// event.
		/// </summary>
		Vector3 tapStartPos = Vector2.zero;
		Vector3 tapEndPos = Vector2.zero;
		/// <summary>
		/// Stays true from the first drag past the threshold until release, so a small wobble
		/// afterwards does not stop the button from following.
		/// </summary>
		bool isMovement = false;
		System.Action tapCompleteAction_;
		
		public Transform CachedTransform_
		{
			get
			{
				// Unity's null check also treats a destroyed object as null, so the lookup runs
				// again in that case; a lookup that finds nothing is retried on the next access.
				if(cachedTransform_ == null)
					cachedTransform_ = this.transform;

				return cachedTransform_;
			}
		}


		public UIPanel CachedParentPanel_
		{
			get
			{
				if(cachedParentPanel_ == null)
					cachedParentPanel_ = NGUITools.FindInParents<UIPanel>(CachedTransform_);

				return cachedParentPanel_;
			}
		}

		public Camera CachedCamera_
		{
			get
			{
				if(cachedCamera_ == null)
					cachedCamera_ = FindSceneCamera();

				return cachedCamera_;
			}
		}
		#endregion
		
		#region Monoビヘイビア
		void Awake()
		{
			if(CachedTransform_ == null)
				Log.Error("CachedTransform_ is not found.");
			if(CachedParentPanel_ == null)
				Log.Error("CachedParentPanel is not found.");

			cachedMySprite_ = GetComponent<UISprite>();
			UpdateSpriteColor(true);
		}
		#endregion
		#region 公開
		public void Initialize(System.Action tapAction)
		{
			tapCompleteAction_ = tapAction;
		}
		#endregion
		#region 非公開
		void MovePosition(Vector3 pos)
		{
			// Without a camera or a panel the drag is ignored. Otherwise tapEndPos is converted
			// from screen to world space and then into the panel's local space.
			if(CachedCamera_ == null || CachedParentPanel_ == null)
				return;

			// 回転している可能性を考慮してWorld座標に変換、
			// カメラからの割合みたいな感じで行けるんじゃないかと思います。
			CachedTransform_.localPosition = CachedParentPanel_.cachedTransform.InverseTransformPoint(CachedCamera_.ScreenToWorldPoint(tapEndPos));
		}

		/// <summary>
		/// Returns the first camera that has an ValdezoSceneManagerBase in its parents, or null when
		/// none does.
		/// </summary>
		Camera FindSceneCamera()
		{
			foreach(var camera in Camera.allCameras)
			{
				if(camera == null)
					continue;
				// Only cameras with a ValdezoSceneManagerBase above them count; the order of
				// Camera.allCameras decides which of them is returned.
				if(NGUITools.FindInParents<ValdezoSceneManagerBase>(camera.transform) == null)
					continue;

				return camera;
			}
			return null;
		}


		void UpdateSpriteColor(bool hideOrShow)
		{
			if(cachedMySprite_ == null)
				return;
			cachedMySprite_.color = hideOrShow == true ? ShowColor_ : HideColor_;
		}
		#endregion
		
		#region NGUIイベント
		void OnPress(bool isDown)
		{
			if(isDown == true)
			{
				UpdateSpriteColor(true);
				tapStartPos = Input.mousePosition;
				tapEndPos = Input.mousePosition;
			}
			else
			{
				UpdateSpriteColor(false);
				if(isMovement == false)
				{
					tapCompleteAction_.ExecuteAction(false);
				}
				// Reset so that the next press starts as a possible tap.
				isMovement = false;
			}
		}

		void OnDrag(Vector2 delta)
		{
			tapEndPos = Input.mousePosition;

			if(isMovement == false)
			{
				float dis = Vector3.Distance(tapStartPos, tapEndPos);
				// Example: after a press at (100,100), a drag to (106,108) is exactly 10 away and
				// does not count, while (107,108) is about 10.6 away and starts movement.
				if( dis > 10.0f )
				{
					isMovement = true;
				}
			}

			if(isMovement == true)
			{
				MovePosition(tapEndPos);
			}


		}



		#endregion
	}


    
}
