/*
 * Lists the current event's story episodes in an avatar-style scroll view. PanelActivate copies
 * the master story table, keeps entries whose event id matches the player's current event, sorts
 * them by required score and activates the panel from index 0. SetTheContents marks an episode
 * unlocked when the player's total event points reach its score, with a New badge from browse
 * history. Otherwise it marks the episode locked, with a localized unlock-points label that
 * depends on the event type. Tapping an unlocked row records it as browsed, plays a sound and
 * starts the episode script in the display for the event type.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.EventScene
{
	/// <summary>
	/// アバターリストのイベントストーリーのスクロールビュー.
	/// </summary>
	public class ScrollViewEventStory : ScrollViewAvatarSimple<ScrollViewEventStory.Data>
	{
		/// <summary>
		/// ローカライズキー.
		/// </summary>
		private static readonly string LOCALIZATINO_EVENTSTORY_FORMAT_KEY = "Event_StoryNumberText";

        /// <summary>
        /// スクロールビューデータ.
        /// </summary>
        [Serializable]
		public class Data
		{
			/// <summary>
			/// MasterEventStory.
			/// </summary>
			public MasterEventStory masterEventStory;

			/// <summary>
			/// 次アイコンが表示されるかどうか.
			/// </summary>
			public bool isNextIconLabelEnable;

			/// <summary>
			/// コンストラクタ.
			/// </summary>
			public Data(MasterEventStory masterEventStory)
			{
				this.masterEventStory = masterEventStory;
			}
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			// タップ時の処理のセット.
			NormalTapAction_ = OnNormalTapAction;
		}

		/// <summary>
		/// アクティベート.
		/// </summary>
		public void PanelActivate()
		{
			// データのセットアップ.
			List<Data> scrollData = new List<Data>();
			// A new list is built so that FindAll and Sort below work on a copy rather than
			// reordering the master data itself.
			List<MasterEventStory> allData = new List<MasterEventStory>(DataManager.MasterData.MasterEventStory);

			// イベントの種類で絞り込み.
			List<MasterEventStory> dataFilterByEvent = allData.FindAll(obj =>
			{
				return obj.Event_id == DataManager.PlayerData.EventInfo.EventId;
			});

			// 必要ポイント順でソート.
			dataFilterByEvent.Sort((x, y) =>
			{
				// Ascending by score: scores 300 and 100 give 200, so 100 sorts first, and a
				// prologue with score 0 comes before all positive scores.
				return x.Event_score - y.Event_score;
			});

			foreach (MasterEventStory masterEventStory in dataFilterByEvent)
			{
				scrollData.Add(new Data(masterEventStory));
			}

			// Calls the base overload with the built list and start index 0.
			PanelActivate(scrollData, 0);
		}

		/// <summary>
		///  データの並び変え.
		/// </summary>
		protected override List<Data> SortData(
			List<Data> dataOriginalCopyList)
		{
			// Returns the list unchanged, so the score order built in PanelActivate is not altered
			// here.
			return dataOriginalCopyList;
		}

		/// <summary>
		/// スクロールビューの中身のSetUp.
		/// </summary>
		/// <param name="cell">ScrollRowSimpleAssist1行分のパーツ.</param>
		/// <param name="index">インデックス.</param>
		/// <param name="data">データ.</param>
		protected override void SetTheContents(
			ScrollRowAvatarSimple cell,
			int index,
			Data data)
		{
			// スクロールアイテムのどのコンテナを表示するかを決める
			ScrollRowAvatarSimple.ContainerType containerType = ScrollRowAvatarSimple.ContainerType.SHOW;
			// A row is locked only when its score is strictly above the total, so a score of 500
			// with a total of 500 is unlocked.
			if (data.masterEventStory.Event_score > DataManager.PlayerData.EventInfo.TotalEventPoint)
			{
				containerType = ScrollRowAvatarSimple.ContainerType.HIDDEN;
			}

			// 表示コンテナをセットする
			cell.SetUp(containerType, ScrollRowAvatarSimple.Mode.SIMPLE);

			// エピソードが選択されている場合.
			if (containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
			{
                // Newバッジイネーブル.
                bool newBadgeEnable = BrowseUtility.IsNew(data.masterEventStory.Event_story_id, Browse.EventStory);

			    // プロローグ.
				if (data.masterEventStory.Event_score == 0)
				{
					// A score of 0 marks the prologue. The number label is left empty, and the
					// title is fixed text instead of the master name.
					cell.showContainer.SetContainerShowLeftLabel(string.Empty);
					cell.showContainer.SetContainerShowRightLabel("プロローグ");
                    cell.badgeContainer.SetNewBadgeEnable(newBadgeEnable);
                }
                else
                {
					// Other episodes show the story number through the localized format, with the
					// master story name as the title.
					string leftStr = string.Format(Localization.Get(LOCALIZATINO_EVENTSTORY_FORMAT_KEY), data.masterEventStory.Event_story_number);
					cell.showContainer.SetContainerShowLeftLabel(leftStr);
					cell.showContainer.SetContainerShowRightLabel(data.masterEventStory.Event_story_name);
                    cell.badgeContainer.SetNewBadgeEnable(newBadgeEnable);
                }
            }

			// エピソードが未選択の場合.
			else if (containerType == ScrollRowAvatarSimple.ContainerType.HIDDEN)
			{
				// 好感度バッジイネーブル.
				cell.badgeContainer.SetGoodFriendLevelBadgeEnable(true);

				// 表示する文字列を変えるための変数.
				string goodFriendLevelLabelStr = string.Empty;

				// イベントタイプ.
				EventUtility.EventType eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;

				// イベントの種類で表示分け.
				switch (eventType)
				{
					// Unknown event types log with a stack trace and fall back to the marathon
					// text key. The badge size is left unchanged for them and for marathon.
					default:
						Log.WithStack("eventType is out range. setup case! (" + eventType + ")");
						goodFriendLevelLabelStr = "Event_Story_Release";
						break;
					case EventUtility.EventType.Marathon:
						goodFriendLevelLabelStr = "Event_Story_Release";
						break;
					case EventUtility.EventType.Ghost:
						goodFriendLevelLabelStr = "Ghost_Event_Story_Release";
						// Ghost and soul texts use wider badges, 400 and 420 wide respectively,
						// both 58 high.
						cell.badgeContainer.SetGoodFriendLevelBadgeSize(400, 58);
						break;
					case EventUtility.EventType.Soul:
						goodFriendLevelLabelStr = "Soul_Event_Story_Release";
						cell.badgeContainer.SetGoodFriendLevelBadgeSize(420, 58);
						break;
				}

				// ローカライズ 「{0}Pt 好感度解放」.
				string goodFriendLevelLabel = string.Format(Localization.Get(goodFriendLevelLabelStr), data.masterEventStory.Event_score);

				// 好感度ラベルのセット.
				cell.badgeContainer.SetGoodFriendLevelLabel(goodFriendLevelLabel);
			}
		}

		/// <summary>
		/// コンテナタップ時の処理.
		/// </summary>
		private void OnNormalTapAction(ScrollRowAvatarSimple row)
		{
			// 未選択エピソードをタップしてもなにも起こさせない
			if (row.containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
			{
				// ScrollRowAvatarSimpleから該当データを探す（indexは使用しない）
				Data selectedData = GetDataByCell(row);
				// If the tapped row maps to no data, nothing happens.
				if (selectedData == null)
				{
					return;
				}

				// NEWかどうかのブラウズ履歴を登録
				BrowseUtility.AddHistory(selectedData.masterEventStory.Event_story_id, Browse.EventStory);

				// 押下音.
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

				// ストーリーの再生.
				int scriptNumber = 0;
				// An empty story number plays script 0. Any other value is parsed as an int, and a
				// non-numeric one makes int.Parse throw.
				if (selectedData.masterEventStory.Event_story_number == string.Empty)
				{
					scriptNumber = 0;
				}
				else
				{
					scriptNumber = int.Parse(selectedData.masterEventStory.Event_story_number);
				}

				GameManager.Displays display;
				// The event type selects the story display; unknown types log and use the marathon
				// display.
				switch (DataManager.PlayerData.EventInfo.EventType)
				{
					// イベントタイプデフォルト.
					default:
						Log.WithStack("EventType is out range. SetUp case! (Type: " + DataManager.PlayerData.EventInfo.EventType + ")");
						display = GameManager.Displays.EventStory;
						break;

					// メインイベント.
					case (int)EventUtility.EventType.Marathon:
						display = GameManager.Displays.EventStory;
						break;

					// 幽霊イベント.
					case (int)EventUtility.EventType.Ghost:
						display = GameManager.Displays.EventGhostStory;
						break;

					// 魂イベント.
					case (int)EventUtility.EventType.Soul:
						display = GameManager.Displays.EventSoulStory;
						break;
				}

				// The parsed script number and current event id are passed along with the chosen
				// display.
				Singleton<EventManager2>.Instance.StartScript(
						EventManager2.EventType.Event,
						0,
						scriptNumber,
						DataManager.PlayerData.EventInfo.EventId,
						null,
						display);
			}
		}
	}
}
