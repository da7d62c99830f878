/*
 * A scroll-view cell holding a character image and two tappable areas, invitation and profile. The
 * owning view forwards touch events as a method name and optional value. TouchCheck stores these,
 * then the base TapCheck routes the tap to TapCallback through the collider dictionary that
 * TapSetUp builds. TapCallback re-sends the stored message to the widget of whichever collider was
 * hit. SetButtonStateNormal resets the visual state of every button on both areas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Gacha.InvitationCenter {
	/// <summary>
	///  UIScrollViewで使用するセンターガールのセル
	/// </summary>
	public class ScrollRowCenterGirl : ScrollRowBase {
		[Serializable]
		private class ButtonSet {
			[SerializeField]
			internal UIWidgetCollider widgetCollider;

			internal UIButton[] buttons;
			internal UIButton[] Buttons {
				get {
					// The buttons are fetched lazily on first access and cached. The array stays
					// null while no collider is assigned.
					if(buttons == null && widgetCollider != null) {
						buttons = widgetCollider.GetComponents<UIButton>();
					}
					return buttons;
				}
			}
		}

		/// <summary>
		/// 固定
		/// </summary>
		[SerializeField]
		public CenterGirlImageObject centerGirlImageObject;

		/// <summary>
		/// 招待する
		/// </summary>
		[SerializeField]
		private ButtonSet invitationButton;

		/// <summary>
		/// プロフィール
		/// </summary>
		[SerializeField]
		private ButtonSet profileButton;

		/// <summary>
		/// 固定
		/// </summary>
		public void SetUp() {
		}

		/// <summary>
		/// タップ設定
		/// </summary>
		public void TapSetUp() {
			//	タップ制作
			if(TapCheckColliderDictionary == null) {
				// The dictionary is created lazily here if the base class has not created it yet.
				TapCheckColliderDictionary = new Dictionary<UIWidgetCollider, Action<UIWidgetCollider>>();
			}
			// Clearing first lets TapSetUp run repeatedly, because Dictionary.Add would throw on a
			// key that is already present.
			TapCheckColliderDictionary.Clear();

			// Both colliders share one callback. TapCallback tells them apart by comparing the
			// collider it receives.
			TapCheckColliderDictionary.Add(invitationButton.widgetCollider, TapCallback);
			TapCheckColliderDictionary.Add(profileButton.widgetCollider, TapCallback);

		}

		/// <summary>
		/// タップ結果を取る
		/// </summary>
		/// <param name="obj">Object.</param>
		private void TapCallback(UIWidgetCollider obj) {
			// Does nothing until TouchCheck has stored a method name.
			if (string.IsNullOrEmpty(tapMethodName)) {
				return;
			}

			ButtonSet buttons = null;

			if(obj == invitationButton.widgetCollider) {
				buttons = invitationButton;
			} else if (obj == profileButton.widgetCollider) {
				buttons = profileButton;
			}

			if (buttons != null) {
				// A null value sends the message without an argument. A boxed value, even a false
				// passed from OnPress, sends it as the argument.
				if (tapValue != null) {
					buttons.widgetCollider.CachedUIWidget_.SendMessage(tapMethodName, tapValue, SendMessageOptions.DontRequireReceiver);
				} else {
					buttons.widgetCollider.CachedUIWidget_.SendMessage(tapMethodName, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		/// <summary>
		/// タップ使用
		/// </summary>
		private object tapValue;

		/// <summary>
		/// タップ使用
		/// </summary>
		private string tapMethodName = string.Empty;

		/// <summary>
		/// タッチ処理
		/// </summary>
		/// <returns><c>true</c>, if check was touched, <c>false</c> otherwise.</returns>
		/// <param name="methodName">Method name.</param>
		/// <param name="value">Value.</param>
		public bool TouchCheck(string methodName, object value = null) {

			if (string.IsNullOrEmpty(methodName)) {
				return false;
			}

			// The name and value are kept in fields because TapCallback receives only the
			// collider. They are not cleared afterwards.
			tapMethodName = methodName;
			tapValue = value;

			// The result comes from the base TapCheck. A false return lets the caller try the next
			// cell.
			return TapCheck();
		}

		/// <summary>
		///  ボタンを通常にする
		/// </summary>
		public void SetButtonStateNormal() {
			// Each button returns to Normal immediately. NguiTweenButtonEx buttons also get their
			// extended state reset.
			foreach (UIButton button in invitationButton.Buttons) {
				button.SetState (UIButtonColor.State.Normal, true);
				NguiTweenButtonEx tweenButton = button as NguiTweenButtonEx;
				if (tweenButton != null) {
					tweenButton.SetStateEx (NguiTweenButtonEx.StateEx.Normal);
				}
			}
			foreach (UIButton button in profileButton.Buttons) {
				button.SetState (UIButtonColor.State.Normal, true);
				NguiTweenButtonEx tweenButton = button as NguiTweenButtonEx;
				if (tweenButton != null) {
					tweenButton.SetStateEx (NguiTweenButtonEx.StateEx.Normal);
				}
			}
		}

	}
}
