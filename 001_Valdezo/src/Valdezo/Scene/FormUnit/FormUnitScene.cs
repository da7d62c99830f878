/*
 * Scene manager for unit formation. It holds the serialized references its displays read, and on
 * awake it refills the static tempDeckData from player data. Because tempDeckData is static, every
 * display reaches the same instance as FormUnitScene.tempDeckData, and each awake discards
 * whatever that instance held before.
 */
using UnityEngine;
using Valdezo.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.FormUnit
{
	public class FormUnitScene : ValdezoSceneManagerBase
	{
		#region Serialize Fields

		[SerializeField]
		private Texture2D background_;

		[SerializeField]
		private ScrollViewManager scrollView_;

		[SerializeField]
		private UIPanel dialogParentPanel_;

		#endregion

		#region Static Fields

		/// <summary>
		/// One instance shared by every display, reached through the class name rather than through
		/// a scene reference.
		/// </summary>
		[SerializeField]
		public static FormUnitTemporaryDeckData tempDeckData = new FormUnitTemporaryDeckData();

		#endregion

		#region Properties

		public ScrollViewManager ScrollView_ {
			get {
				return scrollView_;
			}
		}
			
		public UIPanel DialogParentPanel_ {
			get {
				return dialogParentPanel_;
			}
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Logs only the first missing reference and returns false; nothing is assigned.
		/// </summary>
		private bool Valid()
		{
			if (dialogParentPanel_ == null) {
				Debug.Log.Debug("dialogParentPanel_ doesn't set.");
				return false;
			}

			if (scrollView_ == null) {
				Debug.Log.Debug("scrollView_ doesn't set.");
				return false;
			}

			return true;
		}

		void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this)) {
				Valid();
			}
		}


		/// <summary>
		/// Runs base setup first, then resets the shared temporary deck data, throwing away any
		/// unsaved edits and setting both target indices back to 0.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();

			// 編成とかコスチューム緒泣きはデータ保持用static
			FormUnitScene.tempDeckData.SetUp();
		}
		#endregion

	}
}
