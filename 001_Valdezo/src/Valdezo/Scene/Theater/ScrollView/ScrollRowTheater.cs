/*
 * Lays out one theater scroll row: at most one of three content containers (show, hidden, title)
 * is visible, alongside a shared badge group and a blue frame. SetUp stores the type and mode,
 * calls SetUpContainer to switch container visibility and hide every badge, then resets the badge
 * labels and clears SHOW/SIMPLE or TITLE text. Callers must therefore fill in labels and turn
 * badges on only after SetUp. Each nested container is a serializable group of NGUI widgets with
 * its own Valid check, and OnValidate runs these checks in edit mode to log the first widget
 * reference that is not set.
 */
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Theater.ScrollView {
	public class ScrollRowTheater : ScrollRowBase {
		[SerializeField]
		private UISprite blueFrame;

		[SerializeField]
		public BadgeContainer badgeContainer;

		[SerializeField]
		public ShowContainer showContainer;

		[SerializeField]
		public HiddenContainer hiddenContainer;

		[SerializeField]
		public TitleContainer titleContainer;

		/// <summary>
		/// Picks which content container SetUpContainer shows; NONE, or any value not listed in its
		/// branches, hides all three containers and the blue frame.
		/// </summary>
		public enum ContainerType {
			NONE,
			SHOW,
			HIDDEN,
			TITLE
		}

		/// <summary>
		/// Only read for SHOW rows: SIMPLE activates leftContainerSimple and makes SetUp clear both
		/// show labels, while INVALID hides that container.
		/// </summary>
		public enum Mode {
			INVALID,
			SIMPLE
		}

		public ContainerType containerType = ContainerType.NONE;

		public Mode mode = Mode.INVALID;
		
		/// <summary>
		/// Checks the containers in a fixed order (show, hidden, badge, title) and stops at the
		/// first one that fails. Only that container's own error and one summary line are logged,
		/// and later containers are not checked until the earlier one passes.
		/// </summary>
		private bool Valid()
		{
			if(!showContainer.Valid())
			{
				Debug.Log.Error("showContainer is not valid.");
				return false;
			}
			if(!hiddenContainer.Valid())
			{
				Debug.Log.Error("hiddenContainer is not valid.");
				return false;
			}
			if(!badgeContainer.Valid())
			{
				Debug.Log.Error("badgeContainer is not valid.");
				return false;
			}
			if(!titleContainer.Valid())
			{
				Debug.Log.Error("titleContainer is not vlaid.");
				return false;
			}
			return true;
		}

		private void OnValidate()
		{
			// OnValidate also runs in the editor when inspector values change; the guard keeps the
			// check to edit mode and to rows NGUITools reports as active.
			if(!Application.isPlaying && NGUITools.GetActive(this))
			{
				Valid();
			}
		}

		[System.Serializable]
		public class BadgeContainer {
			[SerializeField]
			private UIWidget badgeContainerBase;

			[SerializeField]
			private UIWidget levelBase;

			[SerializeField]
			private UILabel levelLabel;
			
			[SerializeField]
			private UIWidget getStoneBase;

			[SerializeField]
			private UILabel getStoneLabel;

			[SerializeField]
			private UISprite newIcon;

			[SerializeField]
			private UISprite commingSoonIcon;

			/// <summary>
			/// Returns false at the first null widget and logs its name; the setters below use
			/// these widgets directly with no null checks of their own.
			/// </summary>
			public bool Valid()
			{
				if(badgeContainerBase == null)
				{
					Debug.Log.Error("badgeContainerBase is not set.");
					return false;
				}
				if(levelBase == null)
				{
					Debug.Log.Error("levelBasef is not set.");
					return false;
				}
				if(levelLabel == null)
				{
					Debug.Log.Error("levelLabel is not set.");
					return false;
				}
				if(getStoneBase == null)
				{
					Debug.Log.Error("getStoneBase is not set.");
					return false;
				}
				if(getStoneLabel == null)
				{
					Debug.Log.Error("getStoneLabel is not set.");
					return false;
				}
				if(newIcon == null)
				{
					Debug.Log.Error("newIcon is not set.");
					return false;
				}
				if(commingSoonIcon == null)
				{
					Debug.Log.Error("commingSoonIcon is not set.");
					return false;
				}
				return true;
			}

			/// <summary>
			/// Toggles the whole badge group only; each badge keeps its own active state
			/// underneath, so showing the group again restores whichever badges were last enabled.
			/// </summary>
			public void SetVisible(bool isEnable)
			{
				badgeContainerBase.cachedGameObject.SetActive(isEnable);
			}
			
			/// <summary>
			///  全てのbadge要素の表示非表示を切り替える。
			/// </summary>
			public void SetAllBadgeVisiblity(bool isVisbile)
			{
				SetLevelBadgeEnable(isVisbile);
				SetStoneBadgeEnable(isVisbile);
				SetNewBadgeEnable(isVisbile);
				SetCommingSoonIconEnable(isVisbile);
			}

			/// <summary>
			///  レベルバッジ(infoの中に入ってるアイコンをバッジと呼んでいる)の表示非表示を切り替える。
			/// </summary>
			public void SetLevelBadgeEnable(bool isEnable)
			{
				levelBase.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// レベルバッジのラベル文字列を指定する。
			/// </summary>
			/// <param name="levelNum">Level number.</param>
			public void SetLevelLabel(int levelNum)
			{
				NGUIExtendTools.NguiMisc.LocalizeTextByFormat(levelLabel, levelNum);
			}

			/// <summary>
			///  かけらバッジ(infoの中に入ってるアイコンをバッジと呼んでいる)の表示非表示を切り替える。
			/// </summary>
			public void SetStoneBadgeEnable(bool isEnable)
			{
				getStoneBase.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// かけらバッジのラベル文字列を指定する。
			/// </summary>
			/// <param name="stoneNum">Stone number.</param>
			public void SetStoneLabel(int stoneNum)
			{
				NGUIExtendTools.NguiMisc.LocalizeTextByFormat(getStoneLabel, stoneNum);
			}

			/// <summary>
			///  newアイコン(infoの中に入ってるアイコンをバッジと呼んでいる)の表示非表示を切り替える。
			/// </summary>
			public void SetNewBadgeEnable(bool isEnable)
			{
				newIcon.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// 近日公開アイコンの表示非表示を切り替える。
			/// </summary>
			public void SetCommingSoonIconEnable(bool isEnable)
			{
				commingSoonIcon.cachedGameObject.SetActive(isEnable);
			}
		}

		[System.Serializable]
		public class ShowContainer {
			[SerializeField]
			private UIWidget containerShow;

			[SerializeField]
			private UIWidget leftContainerSimple;

			[SerializeField]
			private UILabel containerShowLeftLabel;

			[SerializeField]
			private UILabel containerShowRightLabel;

			/// <summary>
			/// Same pattern as the other containers: the first unset widget is logged and the
			/// result is false.
			/// </summary>
			public bool Valid()
			{
				if(containerShow == null)
				{
					Debug.Log.Error("containerShow is not set.");
					return false;
				}
				if(leftContainerSimple == null)
				{
					Debug.Log.Error("leftContainerSimple is not set.");
					return false;
				}
				if(containerShowLeftLabel == null)
				{
					Debug.Log.Error("containerShowLeftLabel is not set.");
					return false;
				}
				if(containerShowRightLabel == null)
				{
					Debug.Log.Error("containerShowRightLabel is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerShow.cachedGameObject.SetActive(isEnable);
			}

			public void SetMode(Mode mode)
			{
				// Any mode other than SIMPLE, INVALID included, hides the simple left container.
				if (mode == Mode.SIMPLE) {
					leftContainerSimple.cachedGameObject.SetActive(true);
				} else {
					leftContainerSimple.cachedGameObject.SetActive(false);
				}
			}

			/// <summary>
			/// 一番左上にあるラベルのテキスト文字列を指定する.
			/// </summary>
			/// <param name="label">Label.</param>
			public void SetContainerShowLeftLabel(string label)
			{
				containerShowLeftLabel.text = label;
			}

			/// <summary>
			/// ストーリータイトルを指定する.
			/// </summary>
			/// <param name="label">Label.</param>
			public void SetContainerShowRightLabel(string label)
			{
				containerShowRightLabel.text = label;
			}

			/// <summary>
			/// ラベルを灰色表示する。その行が未開放や読み済みの場合に使う
			/// </summary>
			public void SetContainerShowLabelColor(bool isGrayout)
			{
				// Both labels always change together; white is the normal state, and
				// SetTheContents resets it with false before styling a row.
				if(isGrayout)
				{
					containerShowLeftLabel.color = Color.gray;
					containerShowRightLabel.color = Color.gray;
				}else{
					containerShowLeftLabel.color = Color.white;
					containerShowRightLabel.color = Color.white;
				}
			}
		}

		[System.Serializable]
		public class HiddenContainer {
			[SerializeField]
			private UIWidget containerHidden;

			[SerializeField]
			private UILabel containerHiddenCenterLabel;
			public bool Valid()
			{
				if(containerHidden == null)
				{
					Debug.Log.Error("containerHidden is not set.");
					return false;
				}
				if(containerHiddenCenterLabel == null)
				{
					Debug.Log.Error("containerHiddenCenterLabel is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerHidden.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// セルのラベル文字列を指定する。
			/// </summary>
			/// <param name="label">Label.</param>
			public void SetContainerHiddenCenterLabel(string label)
			{
				containerHiddenCenterLabel.text = label;
			}
		}

		[System.Serializable]
		public class TitleContainer {
			[SerializeField]
			private UIWidget containerTitle;

			[SerializeField]
			private UILabel titleLable;
		
			public bool Valid()
			{
				if(containerTitle == null)
				{
					Debug.Log.Error("containerTitle is not set.");
					return false;
				}
				if(titleLable == null)
				{
					Debug.Log.Error("titleLable is not set.");
					return false;
				}
				return true;
			}

			public void SetVisible(bool isEnable)
			{
				containerTitle.cachedGameObject.SetActive(isEnable);
			}

			/// <summary>
			/// セルのラベル文字列を指定する。
			/// </summary>
			/// <param name="label">Label.</param>
			public void SetTitleLable(string label)
			{
				// タイトル名 + 調整中を表示する
				var title = label + Localization.Get ("Theater_Row_Stage_Title_Editing");

				// The suffix is always appended, so the empty string that SetUp passes still
				// leaves the suffix text showing in a TITLE row until a real title is set.
				titleLable.text = title;
			}
		}

		protected override void Start()
		{
			base.Start();
		}

		private void SetBlueFrameVisible(bool isVisible)
		{
			// SetUpContainer shows the frame for SHOW and HIDDEN rows and hides it for TITLE and
			// NONE.
			blueFrame.cachedGameObject.SetActive(isVisible);
		}

		/// <summary>
		/// Only the color changes here; visibility comes from SetUpContainer, so a TITLE row stays
		/// without a frame whatever color is set.
		/// </summary>
		public void SetBlueFrameColor(bool isGrayout)
		{
			if(isGrayout)
			{
				blueFrame.color = Color.gray;
			}else
			{
				blueFrame.color = Color.white;
			}
		}

		/// <summary>
		/// Resets the row to a known state. Afterwards every badge is hidden, the level label is
		/// formatted from 1 and the stone label from 0, and SHOW/SIMPLE or TITLE text is cleared.
		/// Label colors and the frame color are not reset here.
		/// </summary>
		public void SetUp(ContainerType type, Mode mode)
		{
			containerType = type;
			this.mode = mode;

			SetUpContainer(type);
			// SetUpContainer has already shown the group and hidden every badge; these calls
			// repeat part of that and also reset the level and stone labels.
			badgeContainer.SetVisible(true);

			badgeContainer.SetLevelBadgeEnable(false);
			badgeContainer.SetLevelLabel(1);

			// NEWアイコンのバグ対応
			badgeContainer.SetNewBadgeEnable(false);

			// ストーン獲得バッジのバグ対応
			badgeContainer.SetStoneBadgeEnable(false);
			badgeContainer.SetStoneLabel(0);

			// HIDDEN rows keep their center label text; only SHOW/SIMPLE labels and the TITLE
			// label are cleared.
			if (type == ContainerType.SHOW) {
				showContainer.SetMode(mode);
				if (mode == Mode.SIMPLE) {
					showContainer.SetContainerShowLeftLabel(string.Empty);
					showContainer.SetContainerShowRightLabel(string.Empty);
				}

			} else if (type == ContainerType.TITLE) {
				titleContainer.SetTitleLable(string.Empty);
			}

		}

		/// <summary>
		/// Exactly one content container is visible for SHOW, HIDDEN or TITLE, and none otherwise;
		/// in every case the badge group ends up visible with all four badges hidden.
		/// </summary>
		protected void SetUpContainer(ContainerType type)
		{
			if (type == ContainerType.SHOW) {
				SetBlueFrameVisible(true);
				showContainer.SetVisible(true);
				hiddenContainer.SetVisible(false);
				titleContainer.SetVisible(false);
			} else if (type == ContainerType.HIDDEN) {
				SetBlueFrameVisible(true);
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(true);
				titleContainer.SetVisible(false);
			} else if(type == ContainerType.TITLE) {
				SetBlueFrameVisible(false);
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(false);
				titleContainer.SetVisible(true);
			} else {
				SetBlueFrameVisible(false);
				showContainer.SetVisible(false);
				hiddenContainer.SetVisible(false);
				titleContainer.SetVisible(false);
			}
			badgeContainer.SetVisible(true);
			badgeContainer.SetAllBadgeVisiblity(false);

		}

	}
}
