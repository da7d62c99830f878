/*
 * Lists the player's enhancement materials on the left of the enhancement dialog and reports which
 * one is current. PanelActivate picks one of two sources by dialog type. The MIRACLE_SENSE types
 * use costume limit materials, each paired with a matching costume limit master row; the other
 * types use avatar level-up materials, each paired with the avatar's level-up entry for it.
 * Optional id filters choose which materials appear, and a category/rarity search chooses the
 * starting index. SortData resets change tracking and a 0.2 second warm-up timer that OnUpdate
 * advances; during the warm-up, filling the current cell re-applies its focus and changes are
 * reported as first changes. OnChangeCurrentNo passes each new current entry to the costume or
 * level-up callback by its icon type and then refreshes focus on every built cell.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.Avatar;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Scene.Common.UI.ScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// メンズハート強化の左のスクロールビューです.
	/// </summary>
	public class ScrollViewMensHeartLeft : ScrollViewWrapper<ScrollRowMensHeartLeft, ScrollViewMensHeartLeft.ScrollData>
	{
		/// <summary>
		/// スクロールのデータです.
		/// </summary>
		public class ScrollData
		{
			/// <summary>
			/// 強化マテリアルの所有データです.
			/// </summary>
			public PlayerAvatarLevelupMaterialInfo materialInfo = null;
			/// <summary>
			/// メス化マテリアルの所有データです.
			/// </summary>
			public PlayerCostumeLimitMaterialInfo costumeMaterialInfo = null;
			/// <summary>
			/// タイプです.
			/// </summary>
			public MensHeartIcon.IconType type = MensHeartIcon.IconType.DEFAULT;
			/// <summary>
			/// 強化マテリアル消化の情報です.
			/// </summary>
			public PlayerMasterAvatarLevelup levelupData = null;
			/// <summary>
			/// プレイヤー衣装の情報です.
			/// </summary>
			public PlayerCostumeInfo playerCostumeInfo = null;
			/// <summary>
			/// アイドル化マテリアルの強化の情報です.
			/// </summary>
			public MasterCostumeLimitLevelup masterCostumeLimitLevelup = null;

			/// <summary>
			/// 強化マテリアルの所有データ生成します.
			/// </summary>
			/// <param name="materialInfo">強化マテリアルの所有データ.</param>
			public ScrollData(MensHeartIcon.IconType type, PlayerAvatarLevelupMaterialInfo materialInfo, PlayerMasterAvatarLevelup levelupData)
			{
				// Used for level-up materials; the costume fields stay null.
				this.type = type;
				this.materialInfo = materialInfo;
				this.levelupData = levelupData;
			}

			/// <summary>
			/// アイドル化素材の生成.
			/// </summary>
			/// <param name="type"></param>
			/// <param name="materialInfo"></param>
			/// <param name="playerCostumeInfo"></param>
			/// <param name="masterCostumeLimitLevelup"></param>
			public ScrollData(MensHeartIcon.IconType type, PlayerCostumeLimitMaterialInfo materialInfo, PlayerCostumeInfo playerCostumeInfo, MasterCostumeLimitLevelup masterCostumeLimitLevelup)
			{
				// Used for costume materials; materialInfo and levelupData stay null, so readers
				// must use the fields that match type.
				this.type = type;
				this.costumeMaterialInfo = materialInfo;
				this.playerCostumeInfo = playerCostumeInfo;
				this.masterCostumeLimitLevelup = masterCostumeLimitLevelup;
			}
		}

		/// <summary>
		/// カレントが切り替わったタイミングを知らせる通知です.
		/// </summary>
		/// <param name="data">データ.</param>
		/// <param name="isFirstChange">初回のカレント切り替えなら、true.</param>
		public delegate void OnChangeCurrentNoDelegate(PlayerAvatarLevelupMaterialInfo data, bool isFirstChange);

		/// <summary>
		/// カレントが切り替わったタイミングを知らせる通知です.
		/// </summary>
		/// <param name="data">データ.</param>
		/// <param name="isFirstChange">初回のカレント切り替えなら、true.</param>
		public delegate void OnChangeCurrentNoCostumeDelegate(PlayerCostumeLimitMaterialInfo data, bool isFirstChange);

		/// <summary>
		/// Level-up callback for entries of non-MIRACLE_SENSE types; the costume callback below
		/// receives the MIRACLE_SENSE types. When neither is set, changes are only recorded.
		/// </summary>
		public OnChangeCurrentNoDelegate OnChangeCurrentNoFunction;
		public OnChangeCurrentNoCostumeDelegate OnChangeCurrentNoCostumeFunction;

		/// <summary>
		/// Kept from the last PanelActivate so SortData can tell LACK lists apart.
		/// </summary>
		AvatarMensHeartDetailDialog.DialogType scrollType;
		/// <summary>
		/// NonSerialized keeps these lists null unless code assigns them, and null means no filter;
		/// an empty list would instead filter out every material.
		/// </summary>
		[NonSerialized] public List<int> FilterMasterAvatarLevelUpIdList;
		[NonSerialized] public List<int> FilterMasterCostumeLimitIdList;
		
		/// <summary>
		/// 最後にカレント切り替えしたインデックス
		/// </summary>
		int lastChangeCurrentNo = -1;

		/// <summary>
		/// 始まってからの時間を測定します.
		/// </summary>
		float startedTimeTmp;
		/// <summary>
		/// Warm-up length in seconds; at 60 frames per second it lasts about 12 frames.
		/// </summary>
		static readonly float startedTime = 0.2f;

		/// <summary>
		/// 最初に表示したものが、少し表示してからサイズの変更が発生する様な場合がある準備時間待ちが完了したか
		/// </summary>
		bool isStartedWaitCompolete {
			// Becomes true once the accumulated time reaches 0.2 and stays true until SortData
			// zeroes the timer.
			get { return startedTime <= startedTimeTmp; }
		}

		/// <summary>
		/// ハンドラを擁する基底クラスの、Start.Action×1
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			NormalTapAction_ = OnNormalTap;
		}

		/// <summary>
		/// ハンドラを擁する基底クラスの、Update.Action×1
		/// </summary>
		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Time stops accumulating once it reaches the limit, so the value does not keep
			// growing.
			if (startedTimeTmp < startedTime)
			{
				startedTimeTmp += Time.deltaTime;
			}
		}

		/// <summary>
		/// スクロールビューを更新します.
		/// </summary>
		/// <param name="type">スクロールのタイプ.</param>
		/// <param name="playerAvatarInfo">自キャラの情報.</param>
		/// <param name="searchCategory">検索カテゴリ.</param>
		/// <param name="searchRarity">検索レア度.</param>
		public void PanelActivate(AvatarMensHeartDetailDialog.DialogType type, PlayerAvatarInfo playerAvatarInfo, int? searchCategory = null, int? searchRarity = null, PlayerCostumeInfo playerCostumeInfo = null, int targetCostumeLimitLevel = 0)
		{
			scrollType = type;
			List<ScrollData> scrollDatas = new List<ScrollData>();

			int index = 0;

			// Both MIRACLE_SENSE types build costume rows; the LACK variant needs a costume and
			// returns without activating the view when none is given.
			if (type == AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE || type == AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE_LACK)
			{
				MensHeartIcon.IconType itemType = MensHeartIcon.IconType.MIRACLE_SENSE;

				if (type == AvatarMensHeartDetailDialog.DialogType.MIRACLE_SENSE_LACK)
				{
					if (playerCostumeInfo == null)
					{
						Log.Error("PlayerCostumeInfo was not found.");
						return;
					}
					itemType = MensHeartIcon.IconType.MIRACLE_SENSE_LACK;
				}

				List<PlayerCostumeLimitMaterialInfo> playerCostumeLimitMaterialList = DataManager.PlayerData.CostumeLimitMaterialList;

				//  FilterMasterCostumeLimitIdList存在しなければスルー
				if (FilterMasterCostumeLimitIdList != null)
				{
					playerCostumeLimitMaterialList = playerCostumeLimitMaterialList.FindAll(obj => FilterMasterCostumeLimitIdList.Contains(obj.CostumeLimitMaterialId));
				}

				MasterCostumeLimitLevelup masterCostumeLimitLevelup = null;

				// For each owned material, the last master row that matches the costume id, the
				// target limit level and the material id is kept; with no costume or no match, the
				// row is paired with null.
				foreach (PlayerCostumeLimitMaterialInfo row in playerCostumeLimitMaterialList)
				{
					masterCostumeLimitLevelup = null;
					foreach (MasterCostumeLimitLevelup _mCostumeLimitLevelup in DataManager.MasterData.MasterCostumeLimitLevelup)
					{
						if (playerCostumeInfo != null &&
							(_mCostumeLimitLevelup.Costume_id == playerCostumeInfo.CostumeInfo.CostumeId
							&& _mCostumeLimitLevelup.Limit_level == targetCostumeLimitLevel
							&& _mCostumeLimitLevelup.Material_id == row.CostumeLimitMaterialId))
						{
							masterCostumeLimitLevelup = _mCostumeLimitLevelup;
						}
					}

					scrollDatas.Add(new ScrollData(itemType, row, playerCostumeInfo, masterCostumeLimitLevelup));
				}

				// The search needs both category and rarity; FindIndex gives -1 when no entry
				// matches, and that value is passed on as the starting index.
				if (searchCategory.HasValue && searchRarity.HasValue)
				{
					index = scrollDatas.FindIndex(
						x => x.costumeMaterialInfo.MasterCostumeLimitMaterial.Category == searchCategory.Value
								&& x.costumeMaterialInfo.MasterCostumeLimitMaterial.Rarity == searchRarity.Value
					);
				}
			}
			else
			{
				// Other dialog types build level-up rows, and only LACK changes the icon type.
				MensHeartIcon.IconType itemType = MensHeartIcon.IconType.DEFAULT;

				if (type == AvatarMensHeartDetailDialog.DialogType.LACK)
				{
					itemType = MensHeartIcon.IconType.LACK;
				}

				List<PlayerAvatarLevelupMaterialInfo> playerAvatarLevelupMaterialList = DataManager.PlayerData.AvatarLevelupMaterialList;

				//  FilterMasterAvatarLevelUpId存在しなければスルー
				if (FilterMasterAvatarLevelUpIdList != null)
				{
					playerAvatarLevelupMaterialList = playerAvatarLevelupMaterialList.FindAll(obj => FilterMasterAvatarLevelUpIdList.Contains(obj.AvatarLevelupMaterialId));
				}

				PlayerMasterAvatarLevelup masterAvatarLevelup;
				foreach (PlayerAvatarLevelupMaterialInfo row in playerAvatarLevelupMaterialList)
				{
					masterAvatarLevelup = null;
					// Without the avatar or its level-up list, each row gets null levelupData,
					// which SortData drops from LACK lists.
					if (playerAvatarInfo != null && playerAvatarInfo.MasterAvatarLevelupList != null)
					{
						masterAvatarLevelup = playerAvatarInfo.MasterAvatarLevelupList.Find(x => x.MasterAvatarLevelupMaterial.Avatar_levelup_material_id == row.AvatarLevelupMaterialInfo.Avatar_levelup_material_id);
					}

					scrollDatas.Add(new ScrollData(itemType, row, masterAvatarLevelup));
				}

				if (searchCategory.HasValue && searchRarity.HasValue)
				{
					index = scrollDatas.FindIndex(
						x => x.materialInfo.AvatarLevelupMaterialInfo.Category == searchCategory.Value
								&& x.materialInfo.AvatarLevelupMaterialInfo.Rarity == searchRarity.Value
					);
				}
			}

			// index stays 0 when no search was given.
			base.PanelActivate(scrollDatas, index, false);
		}

		/// <summary>
		/// スクロールビューの管理するデータリストをソートします.
		/// <para>初期化の意味も含む</para>
		/// </summary>
		/// <param name="dataOriginalCopyList">元データのコピーリスト.</param>
		/// <returns>ソート済みのリスト/returns>
		protected override List<ScrollData> SortData(List<ScrollData> dataOriginalCopyList)
		{
			// Each rebuild restarts change tracking and warm-up, so the new list's first current
			// entry is reported again with isFirstChange true.
			lastChangeCurrentNo = -1;
			startedTimeTmp = 0;

			if (scrollType == AvatarMensHeartDetailDialog.DialogType.LACK)
			{
				// LACK lists keep only materials that have a level-up entry for this avatar.
				return dataOriginalCopyList.FindAll(x => x.levelupData != null);
			}

			return dataOriginalCopyList;
		}

		/// <summary>
		/// 指定したCellにデータを割り当てて、中身を設定します.
		/// </summary>
		/// <param name="cell">対象Cell.</param>
		/// <param name="index">Cellのindex.</param>
		/// <param name="data">データ.</param>
		protected override void SetTheContents(ScrollRowMensHeartLeft cell, int index, ScrollData data)
		{
			// The touch position is cleared because cells are reused.
			cell.TouchPosOnCell_ = Vector3.zero;
			cell.SetUp(data, index);

			// During warm-up the current cell regains focus each time it is filled, because its
			// layout may still change; after that, focus changes only through OnChangeCurrentNo.
			if (!isStartedWaitCompolete)
			{
				if (index == currentNoGroup)
				{
					ChangeCurrentCell(currentNoGroup);
				}
			}
		}

		/// <summary>
		/// 現在選択されているセルが変化した時にコールバックされます.
		/// </summary>
		/// <param name="currentIndex">現在のカレントセルのインデックス</param>
		protected override void OnChangeCurrentNo(int currentNo)
		{
			if (OnChangeCurrentNoFunction != null || OnChangeCurrentNoCostumeFunction != null)
			{
				// A notification is sent only for an index that has data and differs from the last
				// one reported, so repeated calls for the same entry notify once.
				if (IsExistDataByIndex(currentNo) && lastChangeCurrentNo != currentNo)
				{
					// During warm-up every change counts as first; for example, an entry made
					// current 0.1 seconds after activation is reported with true.
					bool isFirstChange = currentNo == -1 || !isStartedWaitCompolete;
					lastChangeCurrentNo = currentNo;
					ScrollData status = GetDataByIndex(currentNo);
					// All three MIRACLE_SENSE types send costumeMaterialInfo and the others send
					// materialInfo, matching the constructor that filled each entry.
					if (status.type == MensHeartIcon.IconType.MIRACLE_SENSE || status.type == MensHeartIcon.IconType.MIRACLE_SENSE_LACK || status.type == MensHeartIcon.IconType.MIRACLE_SENSE_ONLY_TEXTURE)
					{
						if (OnChangeCurrentNoCostumeFunction != null)
						{
							OnChangeCurrentNoCostumeFunction(status.costumeMaterialInfo, isFirstChange);
						}
					}
					else
					{
						if (OnChangeCurrentNoFunction != null)
						{
							OnChangeCurrentNoFunction(status.materialInfo, isFirstChange);
						}
					}
				}
			}
			else if (IsExistDataByIndex(currentNo) && lastChangeCurrentNo != currentNo)
			{
				// With no callbacks the index is still recorded, so a listener set later is not
				// sent the same entry again.
				lastChangeCurrentNo = currentNo;
			}

			// Focus is refreshed on every call, even when no notification was sent.
			ChangeCurrentCell(currentNo);
		}

		/// <summary>
		/// カレントセルを切り替えます
		/// </summary>
		/// <param name="currentIndex">セルのインデックス</param>
		protected void ChangeCurrentCell(int currentIndex)
		{
			// Every built cell is visited so reused cells lose old focus; only the cell at
			// currentIndex is highlighted.
			foreach (List<ScrollRowMensHeartLeft> row in CellGroupList_)
			{
				foreach (ScrollRowMensHeartLeft scroll in row)
				{
					if (currentIndex == scroll.Index_)
					{
						scroll.SetFocusColor(true);
					}
					else
					{
						scroll.SetFocusColor(false);
					}
				}
			}
		}

		/// <summary>
		/// Ria通常タップアクションのコールバック処理.
		/// </summary>
		/// <param name="cell">タップされたアイテム.</param>
		public void OnNormalTap(ScrollRowMensHeartLeft cell)
		{
		}
	}
}
