using System.Collections.Generic;
using System;

namespace Valdezo.Parts.ButtonSwitch
{
	/// <summary>
	/// Extension helpers for lists of ButtonSwitch that share group ids.
	/// </summary>
	public static class ButtonSwitchUtility
	{
		/// <summary>
		/// ButtonSwitchをListに入れて初期値を適用する
		/// </summary>
		/// <param name="setButton"> セットアップしたいボタン </param>
		/// <param name=setGroupId"> 登録するグループID </param>
		/// <param name=setIndexNo"> 登録するインデックス番号 </param>
		/// <param name="setChangeAction"> 変更時に呼ばれるアクション </param>
		public static void AddWithSetUp(
			this List<ButtonSwitch> switchList, ButtonSwitch setButton,
			Int32 setGroupId, Int32 setIndexNo, Action<ButtonSwitch> setChangeAction)
		{
			// A null button is logged and left out of the list, so the list holds only buttons
			// that were set up.
			if (setButton == null)
			{
				Valdezo.Debug.Log.Error("ButtonSwitchUtility.AddWithSetUp() Log : setButton is null.(GroupId : "
				                     + setGroupId + ", IndexNo : " + setIndexNo + ")");
				return;
			}
			
			// セットアップ
			setButton.SetUp(setGroupId, setIndexNo, setChangeAction);
			
			// ListにButtonSwitchを入れる
			switchList.Add(setButton);
		}
		
		/// <summary>
		/// 指定GroupIdの指定インデックスを変更する
		/// </summary>
		/// <param name="switchList"> スイッチリスト </param>
		/// <param name="targetGroupId"> 指定ID </param>
		/// <param name="indexNo"> インデックス番号 </param>
		/// <returns> true : 指定IDとインデックス番号の変更に成功  false : 指定IDとインデックス番号の変更に失敗 </returns>
		public static Boolean ChangeInGroupId(this List<ButtonSwitch> switchList, Int32 targetGroupId, Int32 indexNo)
		{
			// 指定GroupIdのButtonSwitchを取ってきて
			var targetButton = switchList.FindByGroupID(targetGroupId);
			// False means no switch in the list has the group id.
			if (targetButton == null)
			{
				return false;
			}
			
			// 指定インデックスに変更する
			targetButton.Change(indexNo);
			
			return true;
		}
		
		/// <summary>
		/// 指定GroupIDのスイッチ検索
		/// </summary>
		/// <param name="switchList"> スイッチリスト </param>
		/// <param name="targetGroupId"> 指定ID </param>
		/// <returns> 見つかったButtonSwitchの検索結果 </returns>
		public static ButtonSwitch FindByGroupID(this List<ButtonSwitch> switchList, Int32 targetGroupId)
		{
			// A null list is treated as empty and returns null.
			if (switchList != null)
			{
				foreach (var button in switchList)
				{
					// Null entries are logged and skipped, and the search carries on.
					if (button ==  null)
					{
						Valdezo.Debug.Log.Error("SwitchButtonUtility.FindByGroupID() Log : child in SwitchList is null.(GroupId : " + targetGroupId + ")");
						continue;
					}
					
					// 指定GroupIDが同じか判定
					if (button.GroupId_ != targetGroupId) { continue; }
					
					// Returns the first match. Later switches with the same group id are never
					// found.
					return button;
				}
			}
			
			return null;
		}
	}
}
