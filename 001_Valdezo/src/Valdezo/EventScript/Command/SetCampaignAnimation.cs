/*
 * Script command that passes the object named TheaterScene_UI Root and its first parameter to
 * ScriptEffect's SampleSetupObject. isEnd is set only in the callback given to that call, because
 * Exec does nothing.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;
using Valdezo.AvatarRenderTexture;
using Valdezo;

namespace Valdezo.EventScript.Command
{
	public class SetCampaignAnimation : ScriptCommand
	{
		public SetCampaignAnimation()
		{
		}

		public SetCampaignAnimation(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			command_ = cmd;
			parameter_ = parameter;
			isRenewal = true;
		}

		public override void Setup()
		{
			GameObject obj = GameObject.Find("TheaterScene_UI Root");
			Singleton<ScriptEffect>.Instance.SampleSetupObject(obj, parameter_[0], delegate
			{
			    isEnd = true;
			});
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
		}
	}
}
