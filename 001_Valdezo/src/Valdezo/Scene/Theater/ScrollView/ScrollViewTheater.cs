/*
 * Builds the theater story list from master data. It adds a title row whenever the tournament
 * changes, one row per story, and optionally a trailing coming-soon row. Each row's type is fixed
 * when its Data is built, by comparing the story's Player_level with the player's level.
 * SetTheContents maps that type onto ScrollRowTheater: it calls SetUp first, then sets labels,
 * colors and badges. PanelActivate also chooses the starting scroll index, and taps on readable
 * rows pass the story and any LuckStone reward to the registered callback.
 */
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.Theater.ScrollView {
	public class ScrollViewTheater : ScrollViewWrapper<ScrollRowTheater, ScrollViewTheater.Data> {

		public class Data
		{
			/// <summary>
			/// ALL_COMPLETE marks the coming-soon row, not a story; CAN_READ and CAN_NOT_READ come
			/// from the level comparison in CellTypeSetUp.
			/// </summary>
			public enum CellType
			{
				TITLE,
				ALL_COMPLETE,
				CAN_READ,
				CAN_NOT_READ,
			}

			public CellType MyCellType;
			public MasterStory masterStory;
			public MasterTournament masterTournament;
			public List<MasterStoryReward> masterStoryRewardList;
			public bool isCommingSoon;

			// レベル到達条件表示時
			public bool isNextIconLabelEnable;

			// 近日公開行の表示時
			public Data(bool isCommingSoon)
			{
				// Valid is not called here, and with no story set CellTypeSetUp takes the
				// isCommingSoon branch; passing false would produce a TITLE row with no
				// tournament.
				this.isCommingSoon = isCommingSoon;
				CellTypeSetUp();
			}

			// タイトル行　表示時
			public Data(MasterTournament masterTournament)
			{
				this.masterTournament = masterTournament;
				// Valid only logs; construction continues whatever it returns.
				Valid();
				CellTypeSetUp();
			}

			public Data(MasterTournament masterTournament, MasterStory masterStory, List<MasterStoryReward> masterStoryRewardList)
			{
				this.masterStoryRewardList = masterStoryRewardList;
				this.masterStory = masterStory;
				this.masterTournament = masterTournament;
				Valid();
				CellTypeSetUp();
			}

			private bool Valid()
			{
				// In both branches, a null masterTournament is the only condition that fails.
				if(masterStory == null)
				{
					if(masterTournament == null)
					{
						Log.Error("masterTournament is not set.");
						return false;
					}
				}else
				{
					if(masterTournament == null)
					{
						Log.Error("masterTournament is not set.");
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// The order of checks matters: the coming-soon flag comes first, then a missing story
			/// means a title row, then the level check. Example: a story with Player_level 10 is
			/// CAN_READ at player level 10 and CAN_NOT_READ at level 9.
			/// </summary>
			private void CellTypeSetUp()
			{
				// 全ての行の表示完了
				if(isCommingSoon)
				{
					MyCellType = CellType.ALL_COMPLETE;
				// タイトル行の表示
				}else if(masterStory == null)
				{
					MyCellType = CellType.TITLE;
				// 読めるストーリー行の表示
				}else if(masterStory.Player_level <= DataManager.PlayerData.PlayerInfo.Level)
				{
					MyCellType = CellType.CAN_READ;

					// Building a readable story's Data has a side effect: if BrowseUtility reports
					// the story as new, it is added to StoryView browse history now, while the
					// list is built rather than when the row is tapped.
					if(BrowseUtility.IsNew(masterStory.Story_id, Browse.StoryView))
					{
						BrowseUtility.AddHistory(masterStory.Story_id, Browse.StoryView);
					}

				}else
				{
					MyCellType = CellType.CAN_NOT_READ;
				}
			}
		}

		public delegate void OnClickCellDelegate(MasterStory masterStory, MasterStoryReward masterStoryReward);
		OnClickCellDelegate onClickCell;

		/// <summary>
		/// Used as a string.Format pattern, with the story number as its only argument.
		/// </summary>
		private static readonly string LOCALIZATION_THEATER_STAGE_FORMAT_KEY = "Theater_Stage";
		private static readonly string LOCALIZATION_THEATER_STAGE_UNKNOWN_KEY = "Theater_Stage_Unknown";
		private static readonly string LOCALIZATION_THEATER_NONE_TITLE_KEY = "Theater_None_Title";

		protected override void OnStart()
		{
			base.OnStart();

			NormalTapAction_ = OnNormalTapAction;
		}

		/// <summary>
		/// Returns the list unchanged, so rows keep the order PanelActivate built them in.
		/// </summary>
		protected override List<Data> SortData(List<Data> dataOriginalCopyList)
		{
			return dataOriginalCopyList;
		}

		protected override void SetTheContents(ScrollRowTheater cell, int index, Data data)
		{
			// HIDDEN is only the starting value; every branch below replaces it, so no data
			// produces a HIDDEN row.
			ScrollRowTheater.ContainerType containerType = ScrollRowTheater.ContainerType.HIDDEN;

			// 前処理
			cell.SetBlueFrameColor(false);
			// SetUp does not touch colors, and the TITLE and CAN_READ branches never set them, so
			// these resets stop gray from an earlier styling of the same cell carrying over.
			cell.showContainer.SetContainerShowLabelColor(false);

			// タイトル表示
			if(data.MyCellType == Data.CellType.TITLE)
			{
				containerType = ScrollRowTheater.ContainerType.TITLE;
				cell.SetUp(containerType, ScrollRowTheater.Mode.SIMPLE);
				// Must come after SetUp, which clears the title text.
				cell.titleContainer.SetTitleLable(data.masterTournament.Tournament_name);
			}
			// 近日公開表示
			else if(data.MyCellType == Data.CellType.ALL_COMPLETE)
			{
				containerType = ScrollRowTheater.ContainerType.SHOW;
				cell.SetUp(containerType, ScrollRowTheater.Mode.SIMPLE);

				// 各セルのレイアウトを近日公開アイコンの出現条件に合致するように設定する
				cell.badgeContainer.SetCommingSoonIconEnable(true);
				var unknown = Localization.Get(LOCALIZATION_THEATER_STAGE_UNKNOWN_KEY);
				cell.showContainer.SetContainerShowLeftLabel( unknown );
				cell.showContainer.SetContainerShowRightLabel(Localization.Get(LOCALIZATION_THEATER_NONE_TITLE_KEY));

				// 各配色を灰色表示、選ぶことが出来ない状態を作る
				cell.showContainer.SetContainerShowLabelColor(true);
				cell.SetBlueFrameColor(true);
			}
			// アンロック行表示
			else if(data.MyCellType == Data.CellType.CAN_READ)
			{
				containerType = ScrollRowTheater.ContainerType.SHOW;
				cell.SetUp(containerType, ScrollRowTheater.Mode.SIMPLE);

				string storyNumber = data.masterStory.Story_number;
				string storyNumberText = string.Format(Localization.Get(LOCALIZATION_THEATER_STAGE_FORMAT_KEY), storyNumber);
				cell.showContainer.SetContainerShowLeftLabel(storyNumberText);
				cell.showContainer.SetContainerShowRightLabel(data.masterStory.Story_name);

				// True when the story is not Checked, i.e. still unread; in this branch only
				// unread stories get the NEW and stone badges.
				bool readableState = !(FindData.DidCheckStory( data.masterStory.Story_id ) == StoryReadState.Checked);
				cell.badgeContainer.SetNewBadgeEnable(readableState);

				// 獲得ストーンがある場合はストーンバッジに表示する
				bool stoneActivate = false;
				// Each LuckStone reward overwrites the label, so the last one wins. Example:
				// rewards LuckStone 5 then LuckStone 3 show 3.
				if (readableState && data.masterStoryRewardList.Count >= 0) {
					foreach (var reward in data.masterStoryRewardList) {
						if (reward.Type == (int)GiftItemType.LuckStone) {
							stoneActivate = true;
							cell.badgeContainer.SetStoneLabel(reward.Count);
						}
					}
				}
				cell.badgeContainer.SetStoneBadgeEnable(stoneActivate);

			}else
			{
				containerType = ScrollRowTheater.ContainerType.SHOW;
				cell.SetUp(containerType, ScrollRowTheater.Mode.SIMPLE);

				string storyNumber = data.masterStory.Story_number;
				string storyNumberText = string.Format(Localization.Get(LOCALIZATION_THEATER_STAGE_FORMAT_KEY), storyNumber);
				cell.showContainer.SetContainerShowLeftLabel(storyNumberText);
				cell.showContainer.SetContainerShowRightLabel(Localization.Get(LOCALIZATION_THEATER_NONE_TITLE_KEY));

				// 各配色を灰色表示、選ぶことが出来ない状態を作る
				cell.showContainer.SetContainerShowLabelColor(true);
				cell.SetBlueFrameColor(true);

				// 獲得ストーンがある場合はストーンバッジに表示する
				bool stoneActivate = false;
				// Unlike the readable branch, locked stories show the stone badge whatever their
				// read state.
				if (data.masterStoryRewardList.Count >= 0) {
					foreach (var reward in data.masterStoryRewardList) {
						if (reward.Type == (int)GiftItemType.LuckStone) {
							stoneActivate = true;
							cell.badgeContainer.SetStoneLabel(reward.Count);
						}
					}
				}
				cell.badgeContainer.SetStoneBadgeEnable(stoneActivate);

				// レベル到達条件を表示する
				if( data.isNextIconLabelEnable )
				{
					// PanelActivate sets this flag on the first locked story only, so later locked
					// rows keep the level badge hidden as SetUp left it.
					cell.badgeContainer.SetLevelBadgeEnable(true);
					cell.badgeContainer.SetLevelLabel(data.masterStory.Player_level);
				}
			}
		}

		/// <summary>
		/// Works on a copy of MasterData.MasterStory in stored order. It builds the rows, flags the
		/// first locked story, optionally appends the coming-soon row, and then picks the starting
		/// scroll index.
		/// </summary>
		public void PanelActivate(OnClickCellDelegate onClickCellDelegate)
		{
			onClickCell = onClickCellDelegate;

			List<MasterStory> masterStoryList = new List<MasterStory>(DataManager.MasterData.MasterStory);

			List<Data> dataList = new List<Data>();

			MasterStory masterStoryLast = null;
			int currentTournamentId = -1;
			foreach (MasterStory row in masterStoryList) {
				masterStoryLast = row;

				var masterTournament = DataManager.MasterData.MasterTournament.Find(obj => obj.Tournament_id == row.Tournament_id);

				var masterStoryRewardList = DataManager.MasterData.MasterStoryReward.FindAll(obj => obj.Story_id == row.Story_id);

				// instantiate title row
				if( currentTournamentId != row.Tournament_id )
				{
					// A title row goes in whenever the tournament id differs from the previous
					// story's. The first story always gets one unless its id is -1, and a
					// tournament whose stories are split apart gets a title row for each run.
					dataList.Add( new Data(masterTournament) );
				}

				// create data list
				dataList.Add( new Data(masterTournament, row, masterStoryRewardList) );

				// set cuttent tournament id
				currentTournamentId = row.Tournament_id;
			}

			// An empty list means no story was seen; returning here also ensures masterStoryLast
			// is non-null below.
			if( dataList.Count <= 0 ){
				PanelActivate(dataList, 0);
				return;
			}

			// 近日公開行を表示するためのフラグ
			bool isComingSoon = true;

			// Stops at the first story above the player's level; finding one both flags it for the
			// level badge and suppresses the coming-soon row.
			foreach (var data in dataList)
			{
				// 最初の未開放ストーリーにレベル到達条件を表示する
				if(data.masterStory != null)
				{
					if(data.masterStory.Player_level > DataManager.PlayerData.PlayerInfo.Level)
					{
						isComingSoon = false;
						data.isNextIconLabelEnable = true;
						break;
					}
				}
			}

			// 近日公開条件が満たされていれば近日公開行を作る
			if(isComingSoon && masterStoryLast.Coming_soon == 1)
			{
				// Added only when every story is readable and the last story in master order has
				// Coming_soon equal to 1.
				dataList.Add(new Data(true));
			}

			// 最初に出現させる位置を決めるために検索処理を行う
			int index = 0;
			int movePostion = 0;		//移動先の位置
			// index counts title rows too, so it matches positions in dataList. The search stops
			// at the first unread readable story or the first locked story, whichever comes first,
			// and leaves the position at 0 if neither exists.
			foreach (var data in dataList)
			{
				if(data.MyCellType == Data.CellType.CAN_READ)
				{
					// 未読"読めるストーリー"行を検索する
					bool readableState = !(FindData.DidCheckStory( data.masterStory.Story_id ) == StoryReadState.Checked);

					// 未読となるストーリーが見つかれば、そこへ移動する指示を変数に入れておく。
					if( readableState )
					{
						movePostion = index;
						break;
					}
				}
				// 未開放のストーリーが見つかれば、そこへ移動する。
				else if(data.MyCellType == Data.CellType.CAN_NOT_READ)
				{
					movePostion = index;
					break;
				}

				// インデックスを増やしていく
				index++;
			}

			// 最後に、移動先の３行前からスクロールを始める位置を変数に入れる。
			movePostion = movePostion - 4 + 1;
			// Example: a target at index 7 starts the scroll at 4, three rows above it; targets at
			// index 0 to 3 give 0 or less and are clamped to 0.
			if( movePostion <= 0 )
			{
				movePostion = 0;
			}

			PanelActivate(dataList, movePostion);
		}

		/// <summary>
		/// Only CAN_READ rows react; title, coming-soon and locked rows are ignored, as is every
		/// tap when no callback is registered.
		/// </summary>
		private void OnNormalTapAction(ScrollRowTheater row)
		{
			if( onClickCell != null )
			{
				Data data = GetDataByCell(row);
				if (data != null && data.MyCellType == Data.CellType.CAN_READ)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok);

					// ストーンが取れるものは取れるかどうか判定する
					bool readableState = !(FindData.DidCheckStory( data.masterStory.Story_id ) == StoryReadState.Checked);

					if(readableState)
					{
						// ストーンが取れるかどうか判定する
						MasterStoryReward stoneReward = null;
						// If several LuckStone rewards exist, the last one is passed; a story
						// already read always passes null for the reward.
						foreach(MasterStoryReward reward in data.masterStoryRewardList)
						{
							if(reward.Type == (int)GiftItemType.LuckStone)
							{
								stoneReward = reward;
							}
						}
						onClickCell(data.masterStory, stoneReward);
					}else
					{
						onClickCell(data.masterStory, null);
					}
				}
			}
		}

	}
}
