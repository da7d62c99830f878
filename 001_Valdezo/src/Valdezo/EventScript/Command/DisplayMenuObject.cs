using System.Collections.Generic;
using Valdezo.Scene.Avatar;
using LantaNor.EventScript;

using UnityEngine;
using Valdezo.Scene.Home.MyPage;

namespace Valdezo.EventScript.Command
{
	/// <summary>
	/// Only the centre girl balloon with flag 1 is handled; any other flag or type shows nothing,
	/// and the step ends either way.
	/// </summary>
	public class DisplayMenuObject : ScriptCommand
	{
		/// <summary> The menu object the second parameter names. </summary>
		public enum ObjectName {
			CenterGirlBalloon = 1,
		}

		public DisplayMenuObject()
		{
		
		}
		public DisplayMenuObject(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup(){
			bool flag = getIntParameter(parameter_[0]) == 1 ? true : false;
			int type = getIntParameter(parameter_[1]);
			if(flag) {
				if(type == (int)ObjectName.CenterGirlBalloon) {
					ShowCenterGirlBalloon();
				}
			}
			isEnd = true;
		}
		// 終了
		public override void Cleanup(){
		}
		public override void Exec(){
		}

		public void ShowCenterGirlBalloon(){

			GameObject myPageTopDisplay = GameObject.Find("MyPageTopDisplay");

			// When the page display is absent nothing is shown, but the step still ends.
			if(myPageTopDisplay == null){
				return;
			}

			MyPageTopDisplay mPage = myPageTopDisplay.GetComponent<MyPageTopDisplay>();
			mPage.ShowCenterGirlBalloon();
		}
	}
}
