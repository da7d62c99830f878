/*
 * Lists the voice library entries of the avatar currently targeted in the avatar scene and plays a
 * chosen one through the script engine. PanelActivate builds one Data per displayed master library
 * row. Each Data looks up its menu row and whether the player already has that voice, and this
 * decides whether the row is shown with a title or hidden with a hint and a level badge. A tap on
 * a shown row starts or stops playback. targetData, voiceTime and voiceCurrentTime hold the single
 * playback in progress, and OnUpdate advances its gauge every frame until the time runs out or the
 * script ends. Each path that ends playback goes through StopVoice, which restores the row, stops
 * the voice, turns the avatar effect off and clears the state through Reset.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript.Command;
using Valdezo.Scene.Common.UI.ScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// アバターボイスライブラリのスクロールビューです.
	/// </summary>
	public class ScrollViewAvatarVoiceLibrary
		: ScrollViewWrapper<ScrollRowAvatarSimple, ScrollViewAvatarVoiceLibrary.Data>
	{
		/// <summary>
		/// アバターの演出を切り替える通知です.
		/// </summary>
		/// <param name="isEnable">演出を有効にするなら、true.</param>
		public delegate void AvatarEffectDelegate(bool isEnable);

		/// <summary>
		/// Called with false on every StopVoice, including the one StartVoice makes first, and then
		/// with true when the new voice starts; nothing happens while it is unassigned.
		/// </summary>
		public AvatarEffectDelegate avatarEffect = null;

		/// <summary>
		/// 再生したボイスのデータです.
		/// </summary>
		[Serializable]
		public class Data
		{
			/// <summary>
			/// ボイスのマスタデータです.
			/// </summary>
			[SerializeField] public MasterAvatarLibrary masterAvatarLibrary = null;
			/// <summary>
			/// ボイスを操作するためのマスタデータです.
			/// </summary>
			[SerializeField] public MasterAvatarLibraryMenu masterAvatarLibraryMenu = null;
			/// <summary>
			/// プレイヤーがこのボイスを読んだかどうかです.
			/// </summary>
			[SerializeField] private bool isReaded = false;
			/// <summary>
			/// リストの添字です.
			/// </summary>
			[SerializeField] public int Index = -1;

			/// <summary>
			/// データを生成します.
			/// </summary>
			/// <param name="masterAvatarLibrary">ボイスのマスタデータです.</param>
			public Data(MasterAvatarLibrary masterAvatarLibrary)
			{
				// On a null row the error is logged and the object keeps its defaults, so both
				// master fields stay null and IsReaded stays false.
				if (masterAvatarLibrary == null)
				{
					Log.Error("masterAvatarLibrary is null.");
					return;
				}

				this.masterAvatarLibrary = masterAvatarLibrary;

				// The menu row is matched by script id, not by library id; List.Find gives null
				// when no row matches.
				masterAvatarLibraryMenu =
					DataManager.MasterData.MasterAvatarLibraryMenu.Find(
					(obj) => { return obj.Script_id == masterAvatarLibrary.Script_id; });

				if (masterAvatarLibraryMenu == null)
				{
					Log.Error("masterAvatarLibraryMenu is null");
					return;
				}

				// The voice counts as read only when the player's voice list has an entry for the
				// avatar now targeted in the scene whose library list contains this row's library
				// id; this flag picks SHOW or HIDDEN in SetTheContents.
				PlayerAvatarVoiceInfo playerAvatarVoiceInfo = DataManager.PlayerData.AvatarVoiceList.Find(obj =>
					obj.AvatarVoiceInfo.AvatarId == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId
					&& obj.MasterAvatarLibrary.Find(mas => 
						mas.Avatar_library_id == masterAvatarLibrary.Avatar_library_id
					) != null
				);
				if (playerAvatarVoiceInfo != null)
				{
					isReaded = true;
				}
			}

			/// <summary>
			/// プレイヤーがこのボイスをすでに読んだかどうかです.
			/// </summary>
			public bool IsReaded { get { return isReaded; } }
		}

		#region SerializeField

		/// <summary>
		/// ボイスの再生時間です.
		/// </summary>
		[SerializeField, Header("Play Voice property")] private float voiceTime = 0f;
		/// <summary>
		/// ボイスの再生経過時間です.
		/// </summary>
		[SerializeField] private float voiceCurrentTime = 0f;

		#endregion

		/// <summary>
		/// 再生しているデータです.
		/// </summary>
		private Data targetData = null;

		/// <summary>
		/// ハンドラを擁する基底クラスの、Start.Action×1
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			NormalTapAction_ = OnNormalTapAction;
		}
		
		/// <summary>
		/// スクロールビューの管理するデータリストをソートします.
		/// </summary>
		/// <param name="dataOriginalCopyList">元データのコピーリスト.</param>
		/// <returns>ソート済みのリスト/returns>
		protected override List<Data> SortData(List<Data> dataOriginalCopyList)
		{
			// Index records each entry's position in the list, and getVoiceCell and IsPlayingCell
			// match cells to targetData by it; the order is left unchanged, so three entries get
			// 0, 1 and 2.
			int index = 0;
			foreach (Data data in dataOriginalCopyList)
			{
				data.Index = index;
				index++;
			}
			return dataOriginalCopyList;
		}

		/// <summary>
		/// 指定したCellにデータを割り当てて、中身を設定します.
		/// </summary>
		/// <param name="cell">対象Cell.</param>
		/// <param name="index">Cellのindex.</param>
		/// <param name="data">データ.</param>
		protected override void SetTheContents(ScrollRowAvatarSimple cell, int index, Data data)
		{
			// Unread voices default to HIDDEN, and only a read one is shown with its title.
			ScrollRowAvatarSimple.ContainerType key = ScrollRowAvatarSimple.ContainerType.HIDDEN;
			if (data.IsReaded)
			{
				key = ScrollRowAvatarSimple.ContainerType.SHOW;
			}

			cell.SetUp(key, ScrollRowAvatarSimple.Mode.VOICE);

			if (key == ScrollRowAvatarSimple.ContainerType.SHOW)
			{
				cell.showContainer.SetContainerShowRightLabel(data.masterAvatarLibrary.Title);
				if (targetData == null)
				{
					// 再生しているデータがない場合、アイコンを表示 #観察中
					cell.showContainer.SetVoiceIcon(true);
				}
				else
				{
					// 再生しているデータがある場合と、同じものなら非表示 #再生中
					cell.showContainer.SetVoiceIcon(!(cell.Index_ == targetData.Index));
				}
				// The gauge starts empty each time a cell is filled, because cells are reused;
				// OnUpdateVoice redraws the playing cell's gauge on the next frame while that cell
				// is built.
				cell.showContainer.SetPlayingGage(0f, 0f);
			}
			else if (key == ScrollRowAvatarSimple.ContainerType.HIDDEN)
			{
				// The hint is set only when a menu row exists and its hint is non-empty; the
				// condition container starts closed and a tap toggles it.
				if (data.masterAvatarLibraryMenu != null && data.masterAvatarLibraryMenu.Hint != null && !data.masterAvatarLibraryMenu.Hint.Equals(string.Empty))
				{
					cell.badgeContainer.SetTapIconEnable(true);
					cell.badgeContainer.SetConditionContainerEnable(false);
					cell.badgeContainer.SetConditionLabel(data.masterAvatarLibraryMenu.Hint);
				}

				// The level badge is set up only when a menu entry was found.
				if (data.masterAvatarLibraryMenu != null && data.masterAvatarLibraryMenu.Avatar_level > 0)
				{
					cell.badgeContainer.SetGoodFriendLevelBadgeEnable(true);
					cell.badgeContainer.SetGoodFriendLevelLabel(data.masterAvatarLibraryMenu.Avatar_level);
				}
			}
		}

		/// <summary>
		/// パネルをアクティブにします.
		/// </summary>
		public void PanelActivate()
		{
			// Reset drops any playback state before the list is rebuilt, so targetData no longer
			// refers to an entry of the old list.
			Reset();

			// The tap handler is assigned here as well as in OnStart, so taps reach
			// OnNormalTapAction whichever of the two runs first.
			NormalTapAction_ = OnNormalTapAction;
			// Only rows for the targeted avatar with Disp_flg equal to 1 are listed, in master
			// order.
			List<MasterAvatarLibrary> tmpList = DataManager.MasterData.MasterAvatarLibrary.FindAll(
				(obj) => { return obj.Avatar_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id && obj.Disp_flg == 1; }
			);

			List<Data> datas = new List<Data>();
			foreach (MasterAvatarLibrary _data in tmpList)
			{
				datas.Add(new Data(_data));
			}
			base.PanelActivate(datas, 0, false);
		}

		/// <summary>
		///Ria通常タップアクションのコールバック処理.
		/// </summary>
		/// <param name="row">タップされたアイテム.</param>
		private void OnNormalTapAction(ScrollRowAvatarSimple row)
		{
			// On a shown row a tap toggles: the playing row stops, and any other row starts its
			// own voice, which stops the current one first.
			if (row.containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
			{
				if (IsPlayingCell(row))
				{
					StopVoice();
				}
				else
				{
					Data data = GetDataByCell(row);
					if (data != null)
					{
						// Ten seconds is only the starting duration; OnUpdateVoice replaces it
						// with PlayVoice.VoiceTime once that becomes nonzero.
						StartVoice(10f, row, data);
					}
					else
					{
						Log.Error("data is null.");
					}
				}
			}
			else if (row.containerType == ScrollRowAvatarSimple.ContainerType.HIDDEN)
			{
				// A hidden row only plays the selection sound and opens or closes its hint.
				MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
				row.badgeContainer.ToggeleConditionContainerEnable();
			}
		}

		/// <summary>
		/// スクリプトを実行します.
		/// </summary>
		/// <param name="scriptId">スクリプトのId.</param>
		private void StartScriptEngine(int scriptId)
		{
			// OnScriptEnded is passed as the completion callback, so the end of the script also
			// ends the playback state.
			GameManager.Instance_.ScriptEngineCall(scriptId, OnScriptEnded);
		}

		/// <summary>
		/// 再生終了.
		/// </summary>
		private void OnScriptEnded()
		{
			// The avatar's script handle is stopped and the avatar returns to waiting mode before
			// the list state is cleared.
			CommonUI.CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
			CommonUI.CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();

			StopVoice();
		}

		/// <summary>
		/// ボイスを再生しているセルを返します.
		/// </summary>
		/// <returns>ボイスを再生しているセル.</returns>
		private ScrollRowAvatarSimple getVoiceCell()
		{
			if (targetData == null) { return null; }
			// Only cells that are currently built are searched; null means the playing entry is
			// out of view, and callers then skip the cell update.
			foreach (List<ScrollRowAvatarSimple> row in CellGroupList_)
			{
				foreach (ScrollRowAvatarSimple scroll in row)
				{
					if (scroll.Index_ == targetData.Index)
					{
						return scroll;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// セルがボイスを再生しているセルなら、trueを返す
		/// セルがボイスを再生しているセルでないなら、falseを返します.
		/// </summary>
		/// <param name="cell">対象のセル.</param>
		/// <returns>再生中かどうか.</returns>
		private bool IsPlayingCell(ScrollRowAvatarSimple cell)
		{
			// False when nothing plays, when the entry has no list position (-1) or when no cell
			// is given; otherwise the cell matches by list position.
			if (targetData == null || targetData.Index < 0 || cell == null) { return false; }

			if (cell.Index_ == targetData.Index)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// ボイスを再生しているかを問い合わせます.
		/// </summary>
		/// <returns>再生中ならtrue.それ以外は false.</returns>
		private bool IsPlayingVoice()
		{
			if (targetData.Index < 0) { return false; }
			return true;
		}

		/// <summary>
		/// 対象のセルの再生を開始します.
		/// </summary>
		/// <param name="voiceTime">再生時間.</param>
		/// <param name="cell">再生対象のセル.</param>
		/// <param name="targetData">再生対象のセルのデータ.</param>
		private void StartVoice(float voiceTime, ScrollRowAvatarSimple cell, Data targetData)
		{
			// Stopping first restores the previous row and calls avatarEffect(false) before the
			// new voice is set up.
			StopVoice();

			// Zeroing VoiceTime makes OnUpdateVoice hold the gauge at zero until a nonzero time
			// appears.
			PlayVoice.VoiceTime = 0;
			StartScriptEngine(targetData.masterAvatarLibrary.Script_id);

			if (avatarEffect != null)
			{
				avatarEffect(true);
			}

			// targetData is set after the script starts, and getVoiceCell then finds the new row
			// by its index to fill its gauge and hide its icon.
			this.targetData = targetData;
			this.voiceTime = voiceTime;

			if (getVoiceCell() != null)
			{
				getVoiceCell().showContainer.SetPlayingGage(voiceCurrentTime, voiceTime);
				getVoiceCell().showContainer.SetVoiceIcon(false);
			}
		}

		/// <summary>
		/// ボイスの再生を停止します.
		/// </summary>
		public void StopVoice()
		{
			// The playing cell's gauge and icon are reset only when it is on screen.
			if (getVoiceCell() != null)
			{
				getVoiceCell().showContainer.SetPlayingGage(0f, 0f);
				getVoiceCell().showContainer.SetVoiceIcon(true);
			}
			// The voice is stopped only when an entry was playing.
			if (targetData != null)
			{
				MainSoundManager.Instance_.StopVoice(true);
			}

			if (avatarEffect != null)
			{
				avatarEffect(false);
			}

			// Reset comes last because the getVoiceCell calls above need targetData.
			Reset();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Reset()
		{
			voiceTime = 0;
			voiceCurrentTime = 0;
			targetData = null;
		}

		/// <summary>
		/// セルで再生されているボイスの時間を更新します.
		/// </summary>
		private void OnUpdateVoice()
		{
			if (targetData == null || targetData.Index < 0) { return; }

			// While VoiceTime is 0 the row shows no icon and an empty gauge, and elapsed time does
			// not advance.
			if (PlayVoice.VoiceTime == 0)
			{
				if (getVoiceCell() != null)
				{
					getVoiceCell().showContainer.SetVoiceIcon(false);
					getVoiceCell().showContainer.SetPlayingGage(0f, 0f);
				}
				return;
			}

			voiceCurrentTime += UnityEngine.Time.deltaTime;
			if (PlayVoice.VoiceTime == 0)
			{
				voiceTime = 10;
			}
			else
			{
				// VoiceTime is divided by 1000 to compare with the summed deltaTime; for example,
				// 2500 gives 2.5, so playback stops on the first frame where the elapsed time
				// reaches 2.5.
				voiceTime = PlayVoice.VoiceTime / 1000f;
			}

			if (voiceCurrentTime >= voiceTime)
			{
				StopVoice();
			}
			else
			{
				if (getVoiceCell() != null)
				{
					getVoiceCell().showContainer.SetVoiceIcon(false);
					getVoiceCell().showContainer.SetPlayingGage(voiceCurrentTime, voiceTime);
				}
			}
		}

		/// <summary>
		/// ハンドラを擁する基底クラスの、Update.Action×1
		/// </summary>
		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Voice progress advances once per frame, after the base update.
			OnUpdateVoice();
		}

		/// <summary>
		/// 表示中のセルをリフレッシュします.
		/// </summary>
		public void Reflesh()
		{
			AllCellReflesh();
		}
	}
}
