/*
 * OnPress gets true when the press starts and false when it is released. It plays a sound only
 * when that edge matches actionType_. PlaySe turns seType_ into a SeConst name and hands it to
 * MainSoundManager.Instance_.PlaySE.
 */
using System;
using UnityEngine;

namespace Valdezo.Parts
{
	/// <summary>
	/// UIを叩いた時にSE再生を行うクラスです。
	/// SEType列挙型に再生したいSE種別を設定して下さい。
	/// actionTypeにはUIを押した時に再生するか離した時に再生するかを指定して下さい。
	/// </summary>
	public class TapSePlay : MonoBehaviour
	{
		public enum ActionType
		{
			Press, //押し込み時に再生する
			Release //離した時に再生する
		};


		public enum SeType {
			Ok,//決定
			Selection,//選択
		};
		
		[Header("SE種類指定")]
		[SerializeField] private SeType seType_;
		
		[Header("アクションを指定")]
		[SerializeField] private ActionType actionType_;
		
		private void OnPress(bool isDown)
		{
			if (gameObject == null) return;
			
			//押した時に鳴らすならボタンが押し込まれたかを判定する
			//離した時に鳴らすならボタンから手が離れたかどうかを判定する
			if (isDown)
			{
				if (actionType_ == ActionType.Press)
					PlaySe (seType_);
			}
			else
			{
				if (actionType_ == ActionType.Release)
					PlaySe (seType_);
			}
		}
		
		private void PlaySe (SeType type)
		{
			if (gameObject == null) return;
			
			// If the type matches no case, the name stays String.Empty and is still passed to
			// PlaySE.
			String name = String.Empty;
			
			switch (type)
			{
			//決定
			case SeType.Ok:
				name = SeConst.Ok;
				break;
				//選択
			case SeType.Selection:
				name = SeConst.Selection;
				break;
			}
			
			MainSoundManager.Instance_.PlaySE (name, null);
		}
	}
}
