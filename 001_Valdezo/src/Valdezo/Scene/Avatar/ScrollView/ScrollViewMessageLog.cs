/*
 * Keeps a log of script messages and shows them in a scroll view whose rows size to their text.
 * AddData appends entries and stores each speaker name once in a cache. When a message's speaker
 * matches the previous one, its name is blanked. Reload hands the whole log to the base with the
 * last entry as the starting index. Row measuring and row filling both resolve the cached name by
 * index.
 */
using Valdezo.Debug;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.Common.UI.ScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// メッセージログのスクロールビューです.
	/// </summary>
	public class ScrollViewMessageLog
		: ScrollViewVariableSize<ScrollRowMessageLog, ScrollViewMessageLog.Data>
	{
		/// <summary>
		/// Returned by GetMinCellHeight as the smallest row height.
		/// </summary>
		private const float MinCellHeight_ = 52f;

		/// <summary>
		///	メッセージログのデータです.
		/// </summary>
		[Serializable]
		public class Data
		{
			/// <summary>
			/// 話している生徒の名前のキャッシュの添字です.
			/// </summary>
			public int nameCacheIndex = -1;
			/// <summary>
			/// 生徒のメッセージです.
			/// </summary>
			[TextArea] public string message = string.Empty;

			public Data(int nameCacheIndex, string message)
			{
				this.nameCacheIndex = nameCacheIndex;
				this.message = message;
			}
		}

		#region SerializeField

		/// <summary>
		/// データです.
		/// </summary>
		[SerializeField] private List<Data> dataList = new List<Data>();

		/// <summary>
		/// 名前のリストです.
		/// </summary>
		[SerializeField] private List<string> nameListCache = new List<string>();

		#endregion

		private string nowStudent = string.Empty;

		/// <summary>
		/// スクロールビューの管理するデータリストをソートします.
		/// </summary>
		/// <param name="dataOriginalCopyList">元データのコピーリスト.</param>
		/// <returns>ソート済みのリスト/returns>
		protected override List<Data> SortData(List<Data> dataOriginalCopyList)
		{
			return dataOriginalCopyList;
		}

		/// <summary>
		/// 指定したCellにデータを割り当てて、中身を設定します.
		/// </summary>
		/// <param name="cell">対象Cell.</param>
		/// <param name="index">Cellのindex.</param>
		/// <param name="data">データ.</param>
		protected override void SetTheContents(ScrollRowMessageLog cell, int index, Data data)
		{
			cell.CachedGameObject_.SetActive(true);
			cell.SetUp(GetCachedNameByIndex(data.nameCacheIndex), data.message);
		}

		/// <summary>
		/// Cellの最小サイズを取得.
		/// </summary>
		/// <returns></returns>
		protected override float GetMinCellHeight()
		{
			return MinCellHeight_;
		}

		/// <summary>
		/// データの大きさ取得用のセル情報とデータを渡し、中身を書き換えた上での1セルの大きさを取得
		/// </summary>
		/// <returns>1セルの大きさ</returns>
		/// <param name="cell">データを変更予定のセル情報.</param>
		/// <param name="data">変更予定のデータ.</param>
		protected override float GetOneCellHeight(ScrollRowMessageLog cell, Data data)
		{
			// The cell gets the same setup as on display, so the measured height matches the text
			// that will be shown.
			cell.SetUp(GetCachedNameByIndex(data.nameCacheIndex), data.message);
			return cell.GetCellHeight();
		}

		/// <summary>
		/// Ria通常タップアクションのコールバック処理.
		/// </summary>
		/// <param name="cell">タップされたアイテム.</param>
		private void OnNormalTap(ScrollRowMessageLog cell)
		{
		}

		/// <summary>
		/// ハンドラを擁する基底クラスの、Awake.Action×1
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();

			NormalTapAction_ = OnNormalTap;

			SetUp();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void SetUp()
		{
			// The log and name cache start empty on Awake; nowStudent is not cleared here.
			dataList.Clear();
			nameListCache.Clear();
		}

		/// <summary>
		/// データを追加します.
		/// </summary>
		/// <param name="data">追加するデータ.</param>
		public void AddData(MessageData data)
		{
			// Consecutive messages by one speaker show the name only on the first. For example, A,
			// A, B is stored with names "A", "" and "B", which the cache holds at 0, 1 and 2. The
			// name is blanked on the MessageData that was passed in.
			if (nowStudent == data.name)
			{
				data.name = string.Empty;
				dataList.Add(new Data(GetNameCacheIndex(data.name), data.message));
			}
			else
			{
				dataList.Add(new Data(GetNameCacheIndex(data.name), data.message));
				nowStudent = data.name;
			}
		}

		/// <summary>
		/// ScrollViewを再更新.
		/// </summary>
		public void Reload()
		{
			// The start index is the last entry, or -1 for an empty log.
			PanelActivate(dataList, dataList.Count - 1, true);
		}
		
		private int GetNameCacheIndex(string nameString)
		{
			// Returns the first equal entry; a new name is appended, so the second search gives
			// its position at the end.
			int index = nameListCache.FindIndex(x => x.Equals(nameString));
			if (index < 0)
			{
				nameListCache.Add(nameString);
				index = nameListCache.FindIndex(x => x.Equals(nameString));
			}
			return index;
		}

		/// <summary>
		/// 名前
		/// </summary>
		/// <param name="index">対象のインデックス</param>
		/// <returns></returns>
		private string GetCachedNameByIndex(int index)
		{
			// An index out of range logs an error and gives an empty name instead of throwing.
			if (index < 0 || nameListCache.Count <= index)
			{
				Log.Error("index is invalid.");
				return string.Empty;
			}
			return nameListCache[index];
		}
	}
}
