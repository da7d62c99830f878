using System.Collections.Generic;
using System;
using UnityEngine;

namespace Valdezo.Parts.ButtonSwitch
{
	// 切り替え用のオブジェクト
	[RequireComponent(typeof(UIWidget))]
	[RequireComponent(typeof(Collider))]
	public class SwitchObject : MonoBehaviour
	{
		/// <summary>
		/// The key that is passed back to the owning ButtonSwitch when this object is clicked.
		/// </summary>
		private Int32 indexNo_;
		
		// Inspectorで設定する
		[Header("”選択時”にアクティブになるオブジェクト郡")]
		[SerializeField] private List<GameObject> Activate_ = new List<GameObject>();
		/// <summary>
		/// An object listed in both lists ends up in the state set for Deactivate_, because that
		/// list is handled second in SetActive.
		/// </summary>
		[Header("”非選択時”にアクティブになるオブジェクト郡")]
		[SerializeField] private List<GameObject> Deactivate_ = new List<GameObject>();
		
		// 設定プログラム
		private Action<int> pushedAction_;
		
		/// <summary>
		/// ボタン選定時に呼ばれる
		/// </summary>
		void OnClick()
		{
			// ボタン押下通知
			if (pushedAction_ == null) { return; }
			// OnClick is an NGUI event message, which is why a Collider is required. Before SetUp,
			// the return above ignores clicks.
			pushedAction_(indexNo_);
		}
		
		/// <summary>
		/// ボタン押下時コールバック登録＆初期化
		/// </summary>
		/// <param name="pushedAction"> 押下時コールバック </param>
		public void SetUp(Action<int> pushedAction, Int32 groupId, Int32 indexNo)
		{
			// 自身のインデックスを覚えておく
			indexNo_ = indexNo;

			// 押されたら実行するやつ
			pushedAction_ = pushedAction;
		}
		
		/// <summary>
		/// Trueならアクティブにする。
		/// Falseなら非アクティブにする。
		/// </summary>
		/// <param name="state"> 設定したいアクティブ状態 </param>
		public void SetActive(Boolean state)
		{
			// The two lists are always set to opposite states.
			if (state == true)
			{
				SetActivesList(Activate_, true);
				SetActivesList(Deactivate_, false);
			}
			else
			{
				SetActivesList(Activate_, false);
				SetActivesList(Deactivate_, true);
			}
		}
		
		/// <summary>
		/// Listの中身すべてのアクティブ状態を変更する
		/// </summary>
		/// <param name="list"> 操作するGameObjectのList </param>
		/// <param name="isActive"> 変更するアクティブ状態 </param>
		private void SetActivesList(List<GameObject> list, Boolean isActive)
		{
			// 中身がないのでスルー
			if (list == null) { return; }
			
			// listにあるGameObjectすべてにアクティブ状態を入れていく
			foreach (var actObj in list)
			{
				// Null entries in the Inspector lists are skipped, not treated as errors.
				if (actObj == null) { continue; }
				
				// アクティブ状態を変更
				actObj.SetActive(isActive);
			}
		}
	}
}
