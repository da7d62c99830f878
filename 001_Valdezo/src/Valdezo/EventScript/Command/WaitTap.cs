/*
 * Script command that waits until mouse button 0 is pressed. Setup clears isEnd, and Exec checks
 * for the press each frame.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class WaitTap : ScriptCommand
	{
		public WaitTap()
		{
		}

		public WaitTap(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			isEnd = false;
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Debug.Log.DebugIM("cmd_WaitTap");
				isEnd = true;
			}
		}
	}
}
