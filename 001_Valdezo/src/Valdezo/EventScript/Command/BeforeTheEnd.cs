/*
 * Script command that runs before a script ends. When titles are enabled, it clears the script
 * effects. It then hides the message plate of the TheaterMainDisplay object when that object is
 * found, and finishes in Setup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class BeforeTheEnd : ScriptCommand
	{
        // 実行前の初期化
        public override void Setup()
        {
            if (ScriptExecute.TitleEnable == true)
            {
                SetEffect.Clear();
                Singleton<ScriptEffect>.Instance.EventClear(true);
            }

            // GameObject.Find returns only active objects with this name. When none exists, the
            // plate step is skipped.
            GameObject display = GameObject.Find("TheaterMainDisplay");
            if (display != null)
            {
                GameObject message = display.GetComponent<TheaterMainDisplay>().GetMessagePlate();
                message.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>().IsVisible = false;
            }

			isEnd = true;
		}

		// 終了することを確定させてReleaseものを解放する
		public override void Cleanup()
		{

		}
		
		// コマンド終了までExecuteを呼ぶ
		public override void Exec()
		{
		}
		
		public BeforeTheEnd()
		{
		}

		public BeforeTheEnd(string cmd, List<string> parameter)
			: base(cmd, parameter)
		{
			isRenewal = true;
		}
	}
}
