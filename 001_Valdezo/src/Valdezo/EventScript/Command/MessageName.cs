/*
 * Stores the speaker name from the first parameter in the static messageName_, which Message puts
 * on the message plate and clears in its plate-mode Cleanup. The step ends at once.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using UnityEngine;
using Valdezo.Scene.Avatar.Episode;

namespace Valdezo.EventScript.Command
{
	public class MessageName : ScriptCommand
	{
		public MessageName()
		{
		
		}
		public MessageName(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		public static string messageName_ = string.Empty;

		public override void Setup()
		{
			messageName_ =getStringParameter(parameter_[0]);
			Valdezo.Debug.Log.DebugIM("cmd_Message:" + messageName_);

			isEnd = true;

			return;
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
		}
	}
}
