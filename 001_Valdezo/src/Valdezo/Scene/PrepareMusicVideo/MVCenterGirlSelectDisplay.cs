/*
 * The centre-girl selection step of music-video preparation. On activation it opens a scroll view
 * of the player's avatars, sorted by the server's avatar list. Tapping an avatar stores its id in
 * the shared preparation data, plays that avatar's voice and slides to costume selection. On
 * deactivation the cells animate out, and the panel is deactivated in the final callback. The
 * header shows a title and a back transition to BeforeDisplay_ with a black fade, and the hardware
 * back key triggers the header's back button event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using Valdezo.Utility;

namespace Valdezo.Scene.PrepareMusicVideo
{
	/// <summary>
	/// プレミュビ画面 - センターガール選択画面
	/// </summary>
	public class MVCenterGirlSelectDisplay : AbstractPrepareMVDisplay
	{
		#region プロパティ

		/// <summary>
		/// 画面の識別子.
		/// </summary>
		/// <value>The displays.</value>
		protected override GameManager.Displays Displays_
		{
			get { return GameManager.Displays.MVCenterGirlSelect; }
		}

		#endregion

		#region フィールド

		/// <summary>
		/// センターガールスクロールビュー.
		/// </summary>
		[SerializeField]
		[HeaderAttribute("センターガールScrollView")]
		private Scene.PrepareInGame.ScrollView.ScrollViewSelectCenterGirlList centerGirlScrollView_;

		#endregion


		#region ライフサイクル関連

		/// <summary>
		/// ライフサイクル：「OnActivateStart」後に呼ばれる.
		/// </summary>
		/// <returns></returns>
		protected override void OnActivateStartDerived()
		{
		}

		/// <summary>
		/// ライフサイクル：「OnActivateStart」後に呼ばれる.
		/// </summary>
		/// <returns></returns>
		protected override IEnumerator OnActivateCompleteDerived()
		{
			// パネル開く処理.
			yield return this.StartCoroutine(this.centerGirlScrollView_.PanelActivateFromMV(Data.DataManager.PlayerData.AvatarList, this.SortDataCallBackMethod, this.NormalTapCallBackMethod));
		}

		/// <summary>
		/// ライフサイクル：「OnDeactivateStart」で呼ばれる.
		/// </summary>
		/// <returns></returns>
		protected override IEnumerator OnDeactivateStartDerived()
		{
			// パネル閉じる処理.
			yield return this.StartCoroutine(this.centerGirlScrollView_.AllCellAnimation(Scene.Common.UI.ScrollView.AllCellAnimationType.FromAbove, Scene.Common.UI.ScrollView.CellState.Deactive, false, null, () => this.centerGirlScrollView_.PanelDeactivate()));
		}

		/// <summary>
		/// Finishes at once; all closing work happens in OnDeactivateStartDerived.
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		#endregion


		#region Coroutine

		/// <summary>
		/// データのソート
		/// </summary>
		/// <returns></returns>
		/// <param name="originalCppyList">Original cppy list.</param>
		private List<PlayerAvatarInfo> SortDataCallBackMethod(List<PlayerAvatarInfo> originalCppyList)
		{
			// Pairs each avatar with its master Sort and its server sort number. The last OrderBy
			// sets the order by sortNum; because LINQ's OrderBy is stable, ties keep the
			// masterSort order. Example: A (master 2, server 1), B (1, 1) and C (0, 0) come out as
			// C, B, A.
			var output = new List<PlayerAvatarInfo>();
			var sortedData = originalCppyList.Select(data_ => new
													 {
														 data_,
														 masterSort = data_.MasterAvatar.Sort,
													 })
											 .Select(a => new
													 {
														 a,
														 sortNum = this.GetSortOrderBySortedList(a.data_.AvatarInfo.PlayerAvatarId),
													 })
											 .OrderBy(a => a.a.masterSort)
											 .OrderBy(a => a.sortNum)
											 .Select(a => a.a.data_);

			// Enumerating here runs the query, which calls GetSortOrderBySortedList once per
			// avatar.
			foreach (var elem in sortedData)
			{
				output.Add(elem);
			}

			return output;
		}

		/// <summary>
		/// Returns the server Sort value for the avatar id. A null list logs a fatal error and
		/// returns 0. An id that is not found logs an error and returns Count + 10, so with 5
		/// listed avatars it returns 15.
		/// </summary>
		private int GetSortOrderBySortedList(string playerAvatarId)
		{
			var avatarSortedList = this.Manager_.ResponseMusicVideoTop_.AvatarList;

			if (avatarSortedList == null)
			{
				this.DisplayFatalError("GetSortOrderBySortedList() AvatarList is null. called api?");
				return 0;
			}

			var target = avatarSortedList.Find(a => a.PlayerAvatarId.Equals(playerAvatarId));

			if (target == null)
			{
				this.DisplayFatalError("GetSortOrderBySortedList() avatarSortedList not found! (playerAvatarId: " + playerAvatarId + ")");

				return avatarSortedList.Count + 10; // 一番最後にくるように.
			}

			return target.Sort;
		}


		/// <summary>
		/// タップした時のコールバック
		/// </summary>
		/// <param name="cell">MusicList data.</param>
		private void NormalTapCallBackMethod(Scene.PrepareInGame.ScrollView.CenterGirlCellParts cell)
		{
			// A null cell logs an error and stops before any sound or state change.
			if (cell == null)
			{
				this.DisplayFatalError("NormalTapCallBackMethod() cell is null.");
				return;
			}
			
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

			// Stores the chosen avatar id in the shared preparation data before leaving the
			// screen.
			this.Manager_.PrepareMvData_.PlayerAvatarId_ = cell.PlayerAvatarInfo_.AvatarInfo.PlayerAvatarId;
			// ボイス再生
			if (cell.PlayerAvatarInfo_ != null)
			{
				// Stops the current voice before the new one starts, so the two do not overlap.
				MainSoundManager.Instance_.StopVoice(true);
				MainSoundManager.Instance_.PlayVoice(FileUtility.GetPlayVoiceName(Format.VoiceCenterGirls,
				                                                                  cell.PlayerAvatarInfo_.AvatarInfo.AvatarId.ToString(), "105", "1", "0"),
				                                     null);
			}

			// Moves on to costume selection with a slide transition.
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.MVCostumeSelect, null);
		}

		#endregion

		#region ヘッダー関連

		/// <summary>
		/// 各画面が持つべきDisplayHeaderSettingを返す.
		/// </summary>
		/// <returns>The header setting data.</returns>
		protected override CommonUI.DisplayHeaderSetting GetHeaderSettingData()
		{
			// The back transition returns to the display recorded in BeforeDisplay_, using a fade
			// to black.
			return new CommonUI.DisplayHeaderSetting(CommonUI.DisplayHeader.State.Show,
			                                         label_title_Name: "   センターガール選択",
			                                         discriptionSpriteName: null,
			                                         backTransitionData: new CommonUI.BackTransitionData(this.Manager_.PrepareMvData_.BeforeDisplay_,
			                                                                                             GameManager.TransitionType.Fade, Color.black));
		}

		/// <summary>
		/// キー入力が「ハード入力」の場合
		/// 呼ばれた先で、各画面固有の処理を記載するのに使う.
		/// </summary>
		public override void TouchBackButtonOnHard(GameManager.Displays Display)
		{
			// Sends the hardware back key through the header's back button event, so both routes
			// behave the same.
			this.Manager_.MvDisplayHeader_.CallBackButtonEvent();
		}

		#endregion
	}
}
