/*
 * Shows short notifications one at a time through two animators: the plain one for Displays.None
 * and the linked one for any other display. SendNotification plays a message at once when the
 * queue is empty and neither animator runs; otherwise it appends the message to a first-in,
 * first-out list. Each animator gets OnAnimationComplete as its completion callback. That callback
 * schedules playStackdNotification 0.1 seconds later to start the oldest queued entry, so the list
 * drains one entry per finished animation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.CommonUI
{
	/// <summary>
	/// Common notification.
	/// アニメーションは施設設備とは1つしか流れない
	/// LinkedとNoLinkが存在し、どちらサイドを呼ぶかは判断基準は引数のdisplayで行う
	/// </summary>
    public class CommonNotification : MonoBehaviour
    {
		[SerializeField] private LinkedNotifier linkAnimator_ = null;
		[SerializeField] private Notifier noLinkAnimator_ = null;
		private List<CommonNotificationData> commonNotificationDataList = new List<CommonNotificationData>();

		#region Cycle
		bool Valid()
		{
			if (linkAnimator_ == null) {
				Debug.Log.WithStack ("linkAnimator_ have not been set");
				return false;
			}

			if (noLinkAnimator_ == null) {
				Debug.Log.WithStack ("noLinkAnimator_ have not been set");
				return false;
			}

			return true;
		}

		void OnValidate()
		{
			if (!Application.isPlaying &&
				NGUITools.GetActive (this))
			{
				Valid ();
			}
		}

		void Awake()
		{
		}
		#endregion

		private bool setStackdNotification(string message, Notifier.NotifyIconType iconType, GameManager.Displays display)
		{
			// Returns false only when nothing is queued and neither animator is running, which
			// tells SendNotification to play directly. While any entry waits, new messages go
			// behind it so their order is kept.
			if (commonNotificationDataList.Count <= 0 && !IsAnimationg())
			{
				return false;
			}

			CommonNotificationData stackData = new CommonNotificationData ();
			stackData.message_ = message;
			stackData.iconType_ = iconType;
			stackData.display_ = display;
			commonNotificationDataList.Add (stackData);

			return true;
		}

		private bool IsAnimationg()
		{
			return linkAnimator_.IsAnimating || noLinkAnimator_.IsAnimating;
		}

		private void playStackdNotification()
		{
			if(commonNotificationDataList.Count >= 1)
			{
				var stacData_ = commonNotificationDataList[0];
				if (stacData_.display_ == GameManager.Displays.None) {
					noLinkAnimator_.SetUp (OnAnimationComplete, stacData_.message_, stacData_.iconType_);
				} else {
					linkAnimator_.SetUp (OnAnimationComplete, stacData_.message_, stacData_.iconType_, stacData_.display_);
				}
				// The front entry is removed once handed to its animator; on an empty list nothing
				// starts and the chain ends until the next SendNotification.
				commonNotificationDataList.RemoveAt (0);
			}
		}

		/// <summary>
		/// Sends the notification.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="iconType">Icon type.</param>
		/// <param name="display">Display.</param>
		public void SendNotification(string message, Notifier.NotifyIconType iconType = Notifier.NotifyIconType.Info, GameManager.Displays display = GameManager.Displays.None)
		{
			// 現在、アニメーション中または配列にストックがあれば、ストックする
			if (!setStackdNotification (message, iconType, display)) {
				if (display == GameManager.Displays.None) {
					noLinkAnimator_.SetUp (OnAnimationComplete, message, iconType);
				} else {
					linkAnimator_.SetUp (OnAnimationComplete, message, iconType, display);
				}
			}
		}
		#region Callback
		/// <summary>
		/// スタックされた配列の参照/SetUpをして、配列から削除するために呼ぶ
		/// </summary>
		private void OnAnimationComplete()
		{
			Debug.Log.Debug ("共通Notificationのアニメーションが完了した");
			// Invoke finds the method by name, so renaming playStackdNotification needs this
			// string changed too.
			Invoke ("playStackdNotification", 0.1f);
			return;
		}
		#endregion

		/// <summary>
		/// Clears waiting entries only; an animation already running still finishes, and its
		/// callback then finds the list empty.
		/// </summary>
		public void ForceStackClear()
		{
			commonNotificationDataList.Clear ();
		}
	}

	public class CommonNotificationData
	{
		public string message_;
		public Notifier.NotifyIconType iconType_;
		public GameManager.Displays display_;
	}
}
