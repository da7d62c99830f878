using System.Collections.Generic;
using System;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Debug;

namespace Valdezo.Parts.ButtonSwitch
{
	/// <summary>
	/// Shows one SwitchObject as selected by its key and the rest as unselected, and reports
	/// presses through a callback.
	/// </summary>
	public class ButtonSwitch : MonoBehaviour
	{
		[Serializable]
		public struct KeySwitchObjectPair
		{
			public Int32 Key;
			public SwitchObject Value;
		}
		
		// 自分の押したボタンかどうかを判別するためのスタティック変数 
		//	注)この静的変数変更を行うクラスは非同期処理を行ってはいけない
		public static ButtonSwitch current = null;
		
		// Inspectorで設定する
		[ReadOnly]
		[SerializeField] private Int32 groupId_;
		/// <summary>
		/// -9999 means no key is selected.
		/// </summary>
		[SerializeField, ReadOnly] private Int32 indexNo_ = -9999;
		[SerializeField] private List<KeySwitchObjectPair> switchObjectList_ = new List<KeySwitchObjectPair>();
		
		private Action<ButtonSwitch> onChangeAction_;
		/// <summary>
		/// Holds the pressed index only while onChangeAction_ runs, and is null after it returns.
		/// </summary>
		private int? currentIndexNo_ = -9999;
		public Int32 GroupId_ { get { return groupId_; } }
		public Int32 IndexNo_ { get { return indexNo_; } }
		public int? CurrentIndexNo_ { get { return currentIndexNo_; } }
		
		/// <summary>
		/// スイッチパーツの初期化
		/// </summary>
		/// <param name="groupId"> 管理グループID </param>
		private void InitSwitchObjects(Int32 groupId)
		{
			// 中身がないのでスルーする
			if (switchObjectList_ == null) { return; }
			
			foreach (var pair in switchObjectList_)
			{// 登録されているペアを見ていく
				if (pair.Value == null) { continue; }
				
				// スイッチパーツの初期化
				pair.Value.SetUp((itemIndex) => ExecuteSelectAction(itemIndex), groupId, pair.Key);
			}
		}
		
		/// <summary>
		/// 単独でのセットアップ
		/// </summary>
		/// <param name="indexNo"> 指定インデックス番号 </param>
		/// <param name="onChangeAction"> 変更時に呼ばれるアクション </param>
		public void SetUp(Int32 indexNo, Action<ButtonSwitch> onChangeAction)
		{
			// -9999 is used as the group id for a switch that is not in a group.
			SetUp(-9999, indexNo, onChangeAction);
		}
		
		/// <summary>
		/// スイッチパーツのセットアップ
		/// </summary>
		/// <param name="groupId"> 管理グループID </param>
		/// <param name="indexNo"> 指定インデックス番号 </param>
		/// <param name="onChangeAction"> 変更時に呼ばれるアクション </param>
		public void SetUp(Int32 groupId, Int32 indexNo, Action<ButtonSwitch> onChangeAction)
		{
			// スイッチパーツの初期化
			InitSwitchObjects(groupId);
			
			// 情報セットアップ
			groupId_ = groupId;
			// The callback does not move the selection. Only Change updates indexNo_, so the
			// callback must call Change to switch.
			onChangeAction_ = onChangeAction;
			
			// 割り当てされているインデックス番号を変更する
			Change(indexNo);
		}
		
		/// <summary>
		/// 指定インデックス番号を変更する
		/// </summary>
		/// <param name="indexNo"> 指定インデックス番号 </param>
		public void Change(int indexNo)
		{
			// Stays at -9999 when no key matches, so an unknown index leaves every object
			// unselected.
			Int32 nowPopIndexNo = -9999;
			
			// 割り当てるインデックス番号に合わせてスイッチングする
			foreach (var pair in switchObjectList_)
			{// 登録されているペアを見ていく
				
				// そのパーツをアクティブにするか判定する
				bool isActive = false;
				// Duplicate keys are all activated. A matching key with a null Value still counts
				// as selected.
				if (pair.Key == indexNo)
				{
					nowPopIndexNo = indexNo;
					isActive = true;
				}
				
				if (pair.Value == null) { continue; }
				
				// スイッチパーツの切り替え
				pair.Value.SetActive(isActive);
			}
			
			// 現在選択されているインデックス番号の変更
			indexNo_ = nowPopIndexNo;
		}
		
		/// <summary>
		/// ボタン選択時に呼ばれる
		/// </summary>
		/// <param name="indexNo"> 押されたボタンのインデックス番号 </param>
		private void ExecuteSelectAction(Int32 indexNo)
		{
			// 直属のSwitchButtonがすでにボタンが"current"に入っているのならスキップする
			if (current != null) { return; }
			
			// 前に選択したものと選択したものが同じならスキップ
			if (indexNo_ == indexNo) { return; }
			
			// 押された値を代入
			currentIndexNo_ = indexNo;
			
			// "現在"のSwitchButtonにこのボタンを代入
			current = this;

			// 変更を通知
			if (onChangeAction_ != null)
			{
				// While this runs, current is this switch, and presses on any other switch are
				// ignored.
				onChangeAction_(this);
			}
			
			// "現在"のSwitchButtonのSwitchButtonを削除
			current = null;
			
			// 押された値を削除
			currentIndexNo_ = null;
		}
	}
}
