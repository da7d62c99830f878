/*
 * Doubles the assigned object's local scale on each event, so three clicks make it 8 times larger;
 * if nothing is assigned, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valdezo.CustomEventDelegate
{
	/// <summary>
	/// カスタムイベントデリゲート機能クラス(デバッグ用)
	/// </summary>
	public class EventDebug : CustomEventDelegateCommon
	{

		public GameObject biggerTarget;

		protected override void OnEventDelegate(){
			// 拡大するオブジェクトがアサインされている場合
			if(this.biggerTarget != null){
				// 拡大
				this.biggerTarget.gameObject.transform.localScale *= 2f;
			}
		}
	}
}
