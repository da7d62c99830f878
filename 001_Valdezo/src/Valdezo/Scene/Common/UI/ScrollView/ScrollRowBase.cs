/*
 * Base cell for NGUI scroll views that caches its UIWidget, GameObject and Transform. It tests
 * taps against a dictionary of colliders using the mouse position, and hides itself by scale
 * rather than by deactivation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;
using Valdezo.ScrollView;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	/// <summary>
	/// 右に行くにつれて小さく表示するような演出のついた、UIScrollViewの途中使用用ベースクラス
	/// </summary>
	[RequireComponent(typeof(UIWidget))]
	public class ScrollRowBase : AbstractValdezoCell
	{
		#region GetterSettter

		private GameObject mGo_;
		private Transform mTrans_;
		private UIWidget mWidget_;
		public UIWidget CachedUIWidget_
		{
			get
			{
				if (mWidget_ == null) mWidget_ = GetComponent<UIWidget>();
				return mWidget_;
			}
		}

		private Camera cachedCamera;

		protected Dictionary<UIWidgetCollider, Action<UIWidgetCollider>> tapCheckColliderDictionary;

		/// <summary>
		/// 疑似アクティブフラグ
		/// </summary>
		[Header("疑似アクティブフラグ")]
		[SerializeField] private bool isFakeActive = true;


		#endregion GetterSetter

		#region 生成などの初期化繰り

		protected virtual void Awake()
		{
			// Caches are filled in Awake. The getters refill them lazily when empty, as Unity's
			// null check also treats destroyed objects as missing.
			mWidget_ = GetComponent<UIWidget>();
			mGo_ = CachedUIWidget_.cachedGameObject;
			mTrans_ = CachedUIWidget_.cachedTransform;
		}


		// Use this for initialization
		protected virtual void Start()
		{
		}


		public Camera CachedCamera
		{
			get
			{
				if (!cachedCamera)
				{
					// Found once by the GameObject's layer and reused afterwards.
					cachedCamera = NGUITools.FindCameraForLayer(CachedGameObject_.layer);
				}
				return cachedCamera;
			}
		}



		/// <summary>
		/// キャッシュしたGameObject
		/// </summary>
		public override GameObject CachedGameObject_
		{
			get
			{
				if (!mGo_)
				{
					mGo_ = CachedUIWidget_.cachedGameObject;
				}
				return mGo_;
			}
		}

		/// <summary>
		/// キャッシュしたTransform
		/// </summary>
		public override Transform CachedTransform_
		{
			get
			{
				if (!mTrans_)
					mTrans_ = CachedUIWidget_.cachedTransform;
				return mTrans_;
			}
		}



		/// <summary>
		/// Size_(サイズ)
		/// </summary>
		public override Vector2 Size_
		{
			get
			{
				return new Vector2(CachedUIWidget_.width, CachedUIWidget_.height);
			}
		}

		#endregion

		#region touchCheck処理

		/// <summary>
		/// タップされたかの判定
		/// </summary>
		public bool TapCheck()
		{
			// Returns false when the dictionary is missing or empty. The mouse position goes to
			// world space through this cell's camera, then into each collider's local space.
			if (TapCheckColliderDictionary == null || TapCheckColliderDictionary.Count <= 0) return false;

			Vector3 mousePosition = CachedCamera.ScreenToWorldPoint(Input.mousePosition);

			foreach (var item in TapCheckColliderDictionary)
			{
				if (!item.Key.enabled) continue;
				if (!item.Key.CachedUIWidget_.cachedGameObject.activeSelf) continue;
				// Skips disabled colliders, inactive widgets and widgets with alpha under 0.01.
				if (item.Key.CachedUIWidget_.alpha < 0.01f) continue;

				var POS = item.Key.transform.InverseTransformPoint(mousePosition);

				if (item.Key.ContainPoint(POS))
				{
					// The first hit collider that has a callback runs it and ends the check. A hit
					// with a null callback falls through to the next entry.
					if (item.Value != null)
					{
						item.Value(item.Key);
						return true;
					}
				}
			}

			return false;
		}

		protected virtual Dictionary<UIWidgetCollider, Action<UIWidgetCollider>> TapCheckColliderDictionary
		{
			get { return tapCheckColliderDictionary; }
			set { tapCheckColliderDictionary = value; }
		}

		#endregion picking処理注意！



		/// <summary>
		/// IsFakeActive_(疑似アクティブフラグ)
		/// </summary>
		public bool IsFakeActive
		{
			get { return isFakeActive; }

			// Hiding sets scale to zero instead of calling SetActive(false), so the cell stays
			// active; showing restores scale one.
			set
			{
				isFakeActive = value;

				// アクティブの場合
				if (isFakeActive)
				{
					// 補正値を元に戻す
					CachedTransform_.localScale = Vector3.one;
				}
				// 非アクティブの場合
				else
				{
					// 補正値を0にする
					CachedTransform_.localScale = Vector3.zero;
				}
			}
		}
	}
}
