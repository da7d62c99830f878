/*
 * Script command that waits for a number of seconds of frame time, read as text from the first
 * parameter, and then finishes.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;

namespace Valdezo.EventScript.Command
{
	public class WaitFrame : ScriptCommand
	{
		private float waitTime_;

		private float elapsedWaitTime_;

		public WaitFrame()
		{
		}

		public WaitFrame(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			string waitTimeText = LantaNor.EventScript.ScriptCommandBase.getStringParameter(parameter_[0]);
			// float.Parse follows the invariant culture and throws on text it cannot read.
			waitTime_ = float.Parse(waitTimeText, System.Globalization.CultureInfo.InvariantCulture);
			elapsedWaitTime_ = 0f;
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
			elapsedWaitTime_ += Time.deltaTime;
			// The wait ends on the first frame where the elapsed time is above waitTime_. For 0.5
			// at 60 frames a second that is about frame 31; 0 ends on the first Exec with a
			// nonzero frame time.
			if (elapsedWaitTime_ <= waitTime_)
			{
				return;
			}
			isEnd = true;
		}
	}
}
