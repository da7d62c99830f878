/*
 * Drives a screen where the player previews head, body and leg costumes on an avatar and picks
 * them for the deck being edited. On activation it splits the owned costumes into three position
 * lists and seeds per-position target data from the temporary deck. It then renders the avatar in
 * the deck's current costumes and opens the first tab that has costumes. Tapping an icon in the
 * shared drag panel changes the open tab's pick and rebuilds the avatar in a coroutine, which
 * blocks input behind a modal until the avatar is ready. Deciding writes the three picks back to
 * the temporary deck, and leaving with unsaved picks first asks for confirmation.
 */
using Valdezo.Data;
using Valdezo.ScrollView;
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using System.Collections;

namespace Valdezo.Scene.FormUnit
{
	public class FormUnitChangeCostumeDisplay : FormUnitDisplayBase
	{


		#region 演出用の定数

		/// <summary>
		/// 制服着せ替え画面でのアバターの横の位置をずらすためにカメラに加えるオフセットのx座標を表す定数です
		/// </summary>
		private const int FormUnitChangeCostumeDisplayAvatarHorizontalOffset = -620;

		#endregion

		[SerializeField]
		private CostumeDisplayTabSelector tabSelector_;
		[SerializeField]
		private GameObject costumeBonus_;
		[SerializeField]
		private UILabel avatarNameLabel_;
		[SerializeField]
		private UILabel costumeBonusLabel_;
		[SerializeField]
		private UILabel ownCostumeNumLabel_;

		[SerializeField]
		private GameObject noCostume_;
		[SerializeField]
		private GameObject noSortedCostume_;

		[SerializeField]
		private UIButton dressUpSchoolButton_;

		[SerializeField]
		private GameObject leftArrow_;
		[SerializeField]
		private GameObject rightArrow_;

		[SerializeField]
		private UIButton clearButton_;
		[SerializeField]
		private UIButton decideButton_;

		/// <summary>
		/// Shared icon panel, assigned in Start from the display manager; nearly every method below
		/// reads it, so it must be set before activation runs.
		/// </summary>
		private AllCostumeIconCellDragPanel dragPanel_;

		/// <summary>
		/// Set by a cell tap or the reset button, and cleared by clear, decide and the dialog's
		/// confirm; while true, CheckBeforeTransition holds any navigation.
		/// </summary>
		private bool edited_ = false;
		/// <summary>
		/// Destination stored while the unsaved-changes dialog is open; CloseHaventSaveDialogAction
		/// fades to it.
		/// </summary>
		private GameManager.Displays reserveTransitionDisplay_;

		/// <summary>
		/// Owned costumes split by master position (1, 2, 3), rebuilt by CreateCostumeList on each
		/// activation.
		/// </summary>
		private List<PlayerCostumeInfo> headCostumeList_;
		private List<PlayerCostumeInfo> bodyCostumeList_;
		private List<PlayerCostumeInfo> footCostumeList_;

		/// <summary>
		/// Per position: TargetCostumeId_ is the current pick, DefaultCostumeId_ is the deck's
		/// value at activation, and ScrollOffset_ is the tab's saved drag amount.
		/// </summary>
		private ChangeCostumeTargetData headTargetData_;
		private ChangeCostumeTargetData bodyTargetData_;
		private ChangeCostumeTargetData footTargetData_;

		/// <summary>
		/// 現在開いているタブの制服のポジションを示す変数です
		/// </summary>
		private CostumePosition currentOpenTab_;

		/// <summary>
		/// 現在設定されている(プレビューに表示されている)アバターに設定されている制服情報です
		/// </summary>
		private PlayerAvatarInfo currentAvatarInfo_;

		/// <summary>
		/// アバターを変更中か否かを表します
		/// </summary>
		private bool nowChangingAvatar_;



		protected override void Start()
		{
			dragPanel_ = displayManager_.ScrollView_.AllCostumeIconDragPanel_;

			edited_ = false;

			// Tab presses are routed here so the scroll offset is saved and the panel is rebuilt
			// for the new tab.
			tabSelector_.TabChangedAction_ = ChangeCostumeTabChangedAction;
		}

		protected override GameManager.Displays Displays_
		{
			get { return GameManager.Displays.FormUnitChangeCostume; }
		}


		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			dragPanel_.PanelDeactivate();

			// The empty-list marker is hidden on leaving, because ShowNoCostumeLeedMessage may
			// have turned it on.
			noCostume_.SetActive(false);

			// Frees the avatar held by the render-texture parent manager, the same call made
			// before each new avatar is built.
			AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);

			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// Each activation starts from the standard avatar, not from the last one cycled to.
			currentAvatarInfo_ = Singleton<Valdezo.Avatar.AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoStandard();
			nowChangingAvatar_ = false;

			// The order matters: the lists and target data must exist before ShowAvatar reads the
			// defaults, CheckAndSetTab reads the lists, and ChangeTab reads the tab it chose.
			CreateCostumeList();

			InitTargetData();

			ShowAvatar(headTargetData_.GetDefaultCostumeId(), bodyTargetData_.GetDefaultCostumeId(), footTargetData_.GetDefaultCostumeId());

			// Sound is turned off only while the initial tab is selected, so opening the screen
			// plays no tab sound.
			tabSelector_.IsPlaySe = false;
			CheckAndSetTab();
			tabSelector_.IsPlaySe = true;

			CheckDressUpCostumeButtonEnable();

			ChangeTab(currentOpenTab_);

			SetOwnCostumeNumLabel();

			yield break;
		}

        public override IEnumerator OnActivateComplete()
        {
            // 表示の際にコスチュームボーナスを非表示にしておきます
            costumeBonus_.SetActive(false);

            SetArrowButtonVisible();
            
			yield break;
		}

		/// <summary>
		/// Returns false to hold the transition while picks are unsaved, and remembers the
		/// destination so the dialog's confirm callback can resume it.
		/// </summary>
		public override bool CheckBeforeTransition(GameManager.Displays display)
		{
			if(edited_)
			{
				OpenDialog<Valdezo.Dialog.FormUnit.FormUnitHaventSaveChangeCostumeDialog>(Valdezo.Dialog.FormUnit.FormUnitHaventSaveChangeCostumeDialog.PREFAB_PATH,
					CloseHaventSaveDialogAction);
				reserveTransitionDisplay_ = display;

				return false;
			}

			return true;
		}


		/// <summary>
		/// Per-cell refresh callback: the cell whose id equals the open tab's pick is drawn
		/// unselectable (the picked look), and every other cell has its select sprite cleared.
		/// </summary>
		private void FormUnitChangeCostumeUpdateCell(AllCostumeIconCell cell)
		{
			ChangeCostumeTargetData targetData = GetTargetData(currentOpenTab_);

			if (targetData != null && cell.PlayerCostumeInfo_ != null && cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == targetData.TargetCostumeId_)
			{
				cell.SetUnSelectable();
			}
			else
			{
				cell.SetSelectSpriteActive(false);
			}
		}

		private void FormUnitChangeCostumeUpdatePanel()
		{
			SetOwnCostumeNumLabel();
		}

		#region データ取得系

		/// <summary>
		/// Returns null for any position other than HEAD, BODY and LEG; callers such as
		/// UpdateAvatarCostume and CostumeCellNormalTapAction check for that.
		/// </summary>
		private ChangeCostumeTargetData GetTargetData(CostumePosition position)
		{
			ChangeCostumeTargetData targetData = null;

			switch (position)
			{
			case CostumePosition.HEAD:
				targetData = headTargetData_;
				break;
			case CostumePosition.BODY:
				targetData = bodyTargetData_;
				break;
			case CostumePosition.LEG:
				targetData = footTargetData_;
				break;
			}

			return targetData;
		}

		#endregion

		#region 描画系

        private void SetArrowButtonVisible()
        {           
            // With one avatar or none there is nothing to cycle to, so both arrows are hidden.
            if (DataManager.PlayerData.AvatarList.Count <= 1)
            {
                rightArrow_.gameObject.SetActive(false);
                leftArrow_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 制服に着替えられるか判断して制服に着替えるボタンのタップを有効/無効にします
        /// </summary>
        private void CheckDressUpCostumeButtonEnable()
		{
			// The button is disabled only when all three deck defaults are empty; a single
			// non-empty default keeps it enabled.
			bool enable = true;

			// ModelCostumeIdがNullかEmptyの場合、現在装着中の制服が不正(制服を複数選択している、または何も付けていない）なので、
			// SetUpSchoolボタンをDisableにする
			if (String.IsNullOrEmpty(GetTargetData(CostumePosition.HEAD).DefaultCostumeId_) &&
			   String.IsNullOrEmpty(GetTargetData(CostumePosition.BODY).DefaultCostumeId_) &&
			   String.IsNullOrEmpty(GetTargetData(CostumePosition.LEG).DefaultCostumeId_))
			{
				enable = false;
			}
			
			SetDressUpCostumeButtonEnable(enable);
		}

		/// <summary>
		/// 制服着替えボタンの有効/無効を切り替えます
		/// </summary>
		private void SetDressUpCostumeButtonEnable(bool enable)
		{
			dressUpSchoolButton_.isEnabled = enable;
		}

        private void CheckAndSetTab()
		{
			// Tabs are tried in the order head, body, leg. When all three lists are empty, HEAD is
			// kept and the no-costume message disables the decide and clear buttons.
			if (headCostumeList_.Count > 0)
			{
				currentOpenTab_ = CostumePosition.HEAD;
				tabSelector_.SelectHeadTab();
			}
			else if (bodyCostumeList_.Count > 0)
			{
				currentOpenTab_ = CostumePosition.BODY;
				tabSelector_.SelectBodyTab();
			}
			else if (footCostumeList_.Count > 0)
			{
				currentOpenTab_ = CostumePosition.LEG;
				tabSelector_.SelectFootTab();
			}
			else
			{
				currentOpenTab_ = CostumePosition.HEAD;
				ShowNoCostumeLeedMessage();
			}
		}

		private void ChangeTab(CostumePosition position)
		{
			// The callbacks are reattached on every tab change, before the panel is rebuilt.
			dragPanel_.SetActions(FormUnitChangeCostumeUpdateCell, FormUnitChangeCostumeUpdatePanel);

			List<PlayerCostumeInfo> costumeList;
			if (position == CostumePosition.HEAD)
			{
				costumeList = headCostumeList_;
			}
			else if (position == CostumePosition.BODY)
			{
				costumeList = bodyCostumeList_;
			}
			else if (position == CostumePosition.LEG)
			{
				costumeList = footCostumeList_;
			}
			else
			{
				// An unknown position falls back to the head list and logs a stack trace instead
				// of failing.
				costumeList = headCostumeList_;
				Debug.Log.WithStack("Unknown tab positionType is selected");
			}

			// Rebuilds the panel with the chosen list, this screen's tap and long-tap handlers,
			// and its sort setting.
			dragPanel_.PanelActivate(160f, costumeList, CostumeCellNormalTapAction,
				 CostumeCellLongTapAction, Utility.SortDisplay.FormUnitChangeCostume, false,
				new Vector4(1325f, 310f,
				1175f, 620f),
				ScrollViewConst.ScrollBarShowCostumeMinUnitEditCostumeSelect, AllCostumeIconCell.IconMode.Normal);

			// Called after the rebuild, so the panel's sorted list already reflects the new tab.
			SetOwnCostumeNumLabel();
		}

		private void InitTargetData()
		{
			headTargetData_ = new ChangeCostumeTargetData();
			bodyTargetData_ = new ChangeCostumeTargetData();
			footTargetData_ = new ChangeCostumeTargetData();

			// Target and default start equal, so nothing counts as changed until a tap, and each
			// tab's scroll offset resets to zero.
			headTargetData_.TargetCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.HeadPlayerCostumeId;
			headTargetData_.DefaultCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.HeadPlayerCostumeId;
			headTargetData_.ScrollOffset_ = 0;
			bodyTargetData_.TargetCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.BodyPlayerCostumeId;
			bodyTargetData_.DefaultCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.BodyPlayerCostumeId;
			bodyTargetData_.ScrollOffset_ = 0;
			footTargetData_.TargetCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.FootPlayerCostumeId;
			footTargetData_.DefaultCostumeId_ = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.FootPlayerCostumeId;
			footTargetData_.ScrollOffset_ = 0;
		}

		/// <summary>
		/// プレイヤーが持ってる制服のIDからマスター制服情報を取得しリストを作成し、ポジションで振り分けます
		/// </summary>
		private void CreateCostumeList()
		{
			List<PlayerCostumeInfo> costumeList = DataManager.PlayerData.CostumeList; // 全ての所持制服から各ポジションでSortしてリストを作る

			// A costume whose master position is not 1, 2 or 3 lands in none of the lists, though
			// it still counts in the owned total shown by SetOwnCostumeNumLabel.
			IEnumerable<PlayerCostumeInfo> head = costumeList.Where(cos => cos.MasterCostume.Position == 1);
			IEnumerable<PlayerCostumeInfo> body = costumeList.Where(cos => cos.MasterCostume.Position == 2);
			IEnumerable<PlayerCostumeInfo> foot = costumeList.Where(cos => cos.MasterCostume.Position == 3);

			headCostumeList_ = new List<PlayerCostumeInfo>(head.ToArray());
			bodyCostumeList_ = new List<PlayerCostumeInfo>(body.ToArray());
			footCostumeList_ = new List<PlayerCostumeInfo>(foot.ToArray());
		}
		#endregion

		#region タブ操作関係

		/// <summary>
		/// 制服を変更するタブでタブを変更した際に呼ばれます
		/// 現在のタブとスクロール情報を記録しタブを切り替えを行います
		/// </summary>
		public void ChangeCostumeTabChangedAction(CostumePosition position)
		{
			// Saves the horizontal drag amount of the tab being left before switching. This uses
			// currentOpenTab_, which is still the old tab at this point.
			GetTargetData(currentOpenTab_).ScrollOffset_ = dragPanel_.GetScrollBarDragAmount().x;
			currentOpenTab_ = position;

			ChangeTab(currentOpenTab_);
		}

		private void SetTargetIndexSelectSpriteActive(string id, bool active)
		{
			// Searches every cell group for the first cell showing this id. If that costume has no
			// cell in the panel, nothing changes.
			AllCostumeIconCell targetCell = (from cellGroup in dragPanel_.CellGroupList_
									   from cell in cellGroup
									   where cell.PlayerCostumeInfo_ != null
									   where cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == id
									   select cell).FirstOrDefault();

			if (targetCell != null)
			{
				if (active)
				{
					targetCell.SetUnSelectable();
				}
				else
				{
					targetCell.SetSelectSpriteActive(false);
				}
			}
		}

		#endregion

		#region アバター演出系

		/// <summary>
		/// アバターの切替完了時に呼ばれます
		/// 待機演出を再生します
		/// </summary>
		private void CompleteChangeAvatar()
		{
			// Clearing the flag lets ChangeAvatar accept the next arrow press.
			nowChangingAvatar_ = false;

			Valdezo.Debug.Log.DebugFJ("アバターチェンジ完了 アバター名 = " + currentAvatarInfo_.MasterAvatar.Name);

			// Sets the full-body camera and shifts the avatar texture by the horizontal offset
			// constant before the wait motion starts, then refreshes the bonus and name.
			Singleton<EventScript.ScriptCharacter>.Instance.CmrType = EventScript.ScriptCharacter.CameraType.AllBody;
			Singleton<EventScript.ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset(FormUnitChangeCostumeDisplayAvatarHorizontalOffset);
			EventScript.ScriptExecute.setupStopVoiceIgnore_ = true;
			// 待機演出を再生します
			Scene.CommonUI.CommonUIManager.Instance_.AvatarManager_.WaitModeStart(Valdezo.Avatar.AvatarWaitMotionManager.WaitType.FormUnitChangeCostume);

			UpdateAvatarParts();
		}

		/// <summary>
		/// 指定ユニットのアバターを表示する(初期化、タップ時、左右ボタン、制服変更)
		/// </summary>
		private void ShowAvatar(int headCostumeId, int bodyCostumeId, int footCostumeId)
		{
			// Returns at once; the avatar is rebuilt over later frames by the coroutine.
			StartCoroutine(ShowAvatarCoroutine(headCostumeId, bodyCostumeId, footCostumeId));
		}

		/// <summary>
		/// ユニットのアバターを表示します
		/// </summary>
		private IEnumerator ShowAvatarCoroutine(int headCostumeId, int bodyCostumeId, int footCostumeId)
		{
			// The modal blocks input from here until the avatar's completion callback has been
			// handled.
			Scene.CommonUI.CommonUIManager.Instance_.Modal_.Activate();

			// アバター演出を開始する前にコスチュームボーナスを非表示にします
			costumeBonus_.SetActive(false);

			// The previous avatar is freed before the new one is requested.
			AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);

			bool isAvatarChange = false;
			Scene.CommonUI.CommonUIManager.Instance_.AvatarManager_.ChangeAvatar(
												currentAvatarInfo_.MasterAvatar.Avatar_id, headCostumeId, bodyCostumeId, footCostumeId,
												() => { isAvatarChange = true; }); // アバターが生成された時にアバター変更演出完了と同時に呼ばれるアクションです。ここで操作を許可しています。

			// The do-while always yields at least one frame, even if the callback already ran
			// inside ChangeAvatar.
			do
			{
				yield return null;
			}
			while (!isAvatarChange);

			CompleteChangeAvatar();

			Scene.CommonUI.CommonUIManager.Instance_.Modal_.Deactivate();
		}

		/// <summary>
		/// 現在のユニットのアバターを表示します(制服チェンジ、左右ボタン)
		/// </summary>
		private void ShowAvatar()
		{
			// Uses the current picks of all three positions, so the cycled avatar wears the same
			// selection.
			ShowAvatar(GetTargetData(CostumePosition.HEAD).GetTargetCostumeId(),
				GetTargetData(CostumePosition.BODY).GetTargetCostumeId(),
				GetTargetData(CostumePosition.LEG).GetTargetCostumeId());
		}

		/// <summary>
		/// 現在設定(プレビュー上)されているアバターのコスチュームボーナスと名前を設定します
		/// </summary>
		private void UpdateAvatarParts()
		{
			// ユニットのコスチュームボーナスを設定する
			if (currentAvatarInfo_.MasterAvatarLevel.Costume_revise == 0)
			{
				costumeBonus_.SetActive(false);
			}
			else
			{
				costumeBonus_.SetActive(true);
				costumeBonusLabel_.text = (currentAvatarInfo_.MasterAvatarLevel.Costume_revise / 100f).ToString() + "%";
			}
			avatarNameLabel_.text = currentAvatarInfo_.MasterAvatar.Name;
		}

		/// <summary>
		/// プレビューに表示されている制服情報を更新し今操作している制服情報をプレビューの制服情報に設定します
		/// </summary>
		private void UpdateAvatarCostume()
		{
			ChangeCostumeTargetData head = GetTargetData(CostumePosition.HEAD);
			ChangeCostumeTargetData body = GetTargetData(CostumePosition.BODY);
			ChangeCostumeTargetData foot = GetTargetData(CostumePosition.LEG);

			// A position with no target data is sent as id 0.
			int headId = 0;
			int bodyId = 0;
			int footId = 0;
			if (head != null)
			{
				headId = head.GetTargetCostumeId();
			}
			if (body != null)
			{
				bodyId = body.GetTargetCostumeId();
			}
			if (foot != null)
			{
				footId = foot.GetTargetCostumeId();
			}

			ShowAvatar(headId, bodyId, footId);
		}

		/// <summary>
		/// 選択中のアバターをひとつ進める
		/// </summary>
		/// <param name="isLeft">左方向への動作ならtrue,右方向ならfalse</param>
		private void ChangeAvatar(bool isLeft)
		{
			// Presses during a rebuild are ignored; the flag is cleared in CompleteChangeAvatar.
			if (nowChangingAvatar_)
			{
				return;
			}

			// コスチュームボーナスを非表示にする
			costumeBonus_.SetActive(false);

			// アバターを変更開始します
			nowChangingAvatar_ = true;

			// AvatarInfo配列からindexを取ってくる
			int index = DataManager.PlayerData.AvatarList.FindIndex(delegate(PlayerAvatarInfo x) {
				// Matches on PlayerAvatarId. If no avatar matches, FindIndex gives -1, so left
				// wraps to the last avatar and right goes to index 0.
				if (x.AvatarInfo.PlayerAvatarId == currentAvatarInfo_.AvatarInfo.PlayerAvatarId)
					return true;
				else
					return false;
			});

            // 最大のindex
			int lastIndex = DataManager.PlayerData.AvatarList.Count - 1;

			// Wraps around at both ends: with 3 avatars, left from 0 gives -1 and becomes 2, and
			// right from 2 gives 3 and becomes 0.
			if (isLeft)
			{
				// 左方向への遷移なので
				if ((--index) < 0)
				{
					index = lastIndex;
				}
			}
			else
			{
				// 右方向への遷移なので
				if ((++index) > lastIndex)
				{
					index = 0;
				}
			}

			Debug.Log.DebugFJ("Current Avatar Index = " + index);

			// currentIndexを書き換える
			currentAvatarInfo_ = DataManager.PlayerData.AvatarList[index];

			ShowAvatar();
		}

		#endregion

		#region イベントハンドラー

		/// <summary>
		/// CostumeIconCellが選択された時に呼ばれます。
		/// 制服デッキで使用している制服なら何もせず終了します。
		/// そうでなければ制服デッキを編集して保存します。
		/// </summary>
		private void CostumeCellNormalTapAction(AllCostumeIconCell cell)
		{
			// タップリストの誤作動バグ対処（タップ無効になっているcellのタップが反応する）
			if(cell.CachedGameObject_.activeSelf == false)
			{
				return;
			}
			ChangeCostumeTargetData targetData = GetTargetData(currentOpenTab_);
			if (targetData == null)
			{
				return;
			}

			// Tapping the current pick again returns with no sound and no edit; otherwise the
			// previous pick's cell loses its picked look.
			if (!String.IsNullOrEmpty(targetData.TargetCostumeId_))
			{
				if (targetData.TargetCostumeId_ == cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId)
				{
					return;
				}
				SetTargetIndexSelectSpriteActive(targetData.TargetCostumeId_, false);
			}
			MainSoundManager.Instance_.PlaySE(SeConst.Selection);

			edited_ = true;

			// Records the pick, rebuilds the avatar, marks the tapped cell, and re-enables the
			// dress-up button that reset or the initial check may have disabled.
			targetData.TargetCostumeId_ = cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId;
			UpdateAvatarCostume();

			cell.SetUnSelectable();

			SetDressUpCostumeButtonEnable(true);
		}

		/// <summary>
		/// CostumeIconCellが長押しされた時に呼ばれます。
		/// 制服詳細ポップアップを表示します
		/// </summary>
		private void CostumeCellLongTapAction(AllCostumeIconCell cell)
		{
			// タップリストの誤作動バグ対処（タップ無効になっているcellのタップが反応する）
			if(cell.CachedGameObject_.activeSelf == false)
			{
				return;
			}

            // The panel is refreshed from the popup's close callback, so any change made in the
            // popup shows in the icons.
            Scene.CommonUI.CommonUIManager.Instance_.DetailPopUp_.OpenCostumeDetailPopup(cell.PlayerCostumeInfo_, () =>
            {
                dragPanel_.UpdatePanel();
            }, true);
		}

		/// <summary>
		/// クリアボタンが押された時に呼ばれます。
		/// </summary>
		public void OnClearSelectionButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Cancel);
			// Clearing the flag first lets the slide to the top screen pass CheckBeforeTransition
			// without the dialog. The picks are not written back.
			edited_ = false;

			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitTop, null);
		}

		/// <summary>
		/// 決定ボタンが押された時に呼ばれます。
		/// </summary>
		public void OnDecisionButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// All three picks are written, changed or not.
			FormUnitScene.tempDeckData.SetTargetHeadCostumeId(headTargetData_.TargetCostumeId_);
			FormUnitScene.tempDeckData.SetTargetBodyCostumeId(bodyTargetData_.TargetCostumeId_);
			FormUnitScene.tempDeckData.SetTargetFootCostumeId(footTargetData_.TargetCostumeId_);

			// Cleared before the fade so CheckBeforeTransition lets this transition through.
			edited_ = false;
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FormUnitTop, Color.black, true);
		}

		/// <summary>
		/// 制服デッキの制服を制服に戻します(ガールズDecisionにて）
		/// </summary>
		public void OnResetCostumeButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.Selection);
			Debug.Log.DebugFJ("制服へ戻す");
			edited_ = true;

			// Only the open tab's cell is cleared here; the other tabs rebuild their cells on
			// ChangeTab through the update callback.
			ChangeCostumeTargetData target = GetTargetData(currentOpenTab_);
			if (!String.IsNullOrEmpty(target.TargetCostumeId_))
			{
				SetTargetIndexSelectSpriteActive(target.TargetCostumeId_, false);
			}

			// SetSchool runs on all three positions, and then the avatar is rebuilt with the
			// result.
			GetTargetData(CostumePosition.HEAD).SetSchool();
			GetTargetData(CostumePosition.BODY).SetSchool();
			GetTargetData(CostumePosition.LEG).SetSchool();

			UpdateAvatarCostume();

			SetDressUpCostumeButtonEnable(false);
		}

		/// <summary>
		/// アバター変更ボタン、右を押したときに呼ばれます
		/// </summary>
		public void OnRightArrowButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
			ChangeAvatar(false);
		}

		/// <summary>
		/// アバター変更ボタン、左を押したときに呼ばれます
		/// </summary>
		public void OnLeftArrowButton()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
			ChangeAvatar(true);
		}

		/// <summary>
		/// 変更を保存しないで次画面に遷移するか、を聞くダイアログで
		/// 「はい」を押したときに呼ばれる
		/// </summary>
		private void CloseHaventSaveDialogAction()
		{
			// Clearing the flag lets the stored transition pass CheckBeforeTransition this time.
			edited_ = false;
			GameManager.Instance_.FadeTransitionDisplay(reserveTransitionDisplay_, Color.black, true);
		}

		#endregion

		private void SetOwnCostumeNumLabel()
		{
			// "have" counts the panel's sorted and filtered list, while "tabAll" counts the open
			// tab's list. This tells "none in this tab" apart from "filter matched none".
			int have = dragPanel_.CostumeSortedList_.Count();
			// The owned total counts every position, not just the open tab.
			int all = DataManager.PlayerData.CostumeList.Count();
			int tabAll = (currentOpenTab_ == CostumePosition.BODY ? bodyCostumeList_ : currentOpenTab_ == CostumePosition.LEG ? footCostumeList_ : headCostumeList_).Count;
			int limit = DataManager.PlayerData.PlayerInfo.CostumeLimit;

			// The label shows the total owned count against the player's costume limit.
			ownCostumeNumLabel_.text = String.Format(Localization.Get("Costume_OwnNum"), all, limit);

			// An empty panel means either the tab owns nothing (tabAll is 0) or the sort and
			// filter matched nothing. For example, 4 costumes in the tab with 0 shown displays the
			// no-sorted marker.
			if (have == 0)
			{
                // フィルター、ソートの結果制服が一枚もない
				if (tabAll == 0)
				{
					// 所持制服０
					noCostume_.SetActive(true);
					noSortedCostume_.SetActive(false);
				}
				else
				{
					// ソートの結果、制服が１枚もない
					noCostume_.SetActive(false);
					noSortedCostume_.SetActive(true);
				}
			}
			else
			{
				noCostume_.SetActive(false);
				noSortedCostume_.SetActive(false);
			}
		}

		/// <summary>
		/// 所持制服が0のため、制服がないことを示す表示を出して
		/// 決定ボタン（押しても制服が選択できず先に進めない）と、クリアボタンを無効化する
		/// </summary>
		private void ShowNoCostumeLeedMessage()
		{
			// Only the marker and the two buttons change here; nothing in this class re-enables
			// the decide or clear buttons.
			noCostume_.SetActive(true);
			decideButton_.isEnabled = false;
			clearButton_.isEnabled = false;
		}
	}
}
