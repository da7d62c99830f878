/*
 * Base for click handlers: OnEvent runs the subclass's OnEventDelegate first, then executes
 * nextEvent if it is set, which lets handlers chain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Valdezo.CustomEventDelegate
{
	/// <summary>
	/// カスタムイベントデリゲートの基底抽象クラス
	/// </summary>
	public abstract class CustomEventDelegateCommon : MonoBehaviour
	{
		/// <summary>
		/// 次に実行するイベント
		/// </summary>
		[SerializeField]
		public EventDelegate nextEvent;

		/// <summary>
		/// ボタンクリック時に処理するデリゲート
		/// </summary>
		public void OnEvent(){
			OnEventDelegate();
			if(this.nextEvent != null){
				// Execute is called with a list, so the single nextEvent is passed as a one-item
				// list.
				List<EventDelegate> delegates = new List<EventDelegate>();
				delegates.Add(this.nextEvent);
				EventDelegate.Execute(delegates);
			}
		}
		
		/// <summary>
		/// ボタンクリック時に処理するデリゲートの中身を継承先で実装させるメソッド
		/// nextEventの処理は継承側では行わず、本クラス(基底クラス)が行う
		/// </summary>
		protected abstract void OnEventDelegate();

	}
	
}
