/*
 * Script command that places the avatar camera at an x read from the first parameter. It then
 * tweens the camera with iTween over three seconds toward the x in the second parameter. The
 * command ends once Exec has counted past three seconds of frame time.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;
using Valdezo;
using Valdezo.AvatarRenderTexture;

namespace Valdezo.EventScript.Command
{
	public class SetMoveCamera : ScriptCommand
	{
		private float timer_;

		public SetMoveCamera()
		{
			timer_ = 0f;
		}

		public SetMoveCamera(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
			parameter_ = parameter;
		}

		public override void Setup()
		{
			float posZ = 0f;
			AvatarRenderTextureManager.Instance.avatarCameraManger_.transform.localPosition = new Vector3(float.Parse(parameter_[0], System.Globalization.CultureInfo.InvariantCulture), 0f, posZ);
			// posZ only changes the tween target, and only for the exact text pair "0.3" and "0";
			// the starting position above is placed at z 0.
			if (parameter_[0] == "0.3" && parameter_[1] == "0")
			{
				posZ = 0.3f;
			}
			iTween.MoveTo(AvatarRenderTextureManager.Instance.avatarCameraManger_.gameObject, iTween.Hash(new object[]
			{
				"x",
				float.Parse(parameter_[1], System.Globalization.CultureInfo.InvariantCulture),
				"z",
				posZ,
				"time",
				3f
			}));
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
			// isEnd is set on the first frame after timer_ goes above 3, so the command lasts at
			// least as long as the tween.
			if (timer_ <= 3f)
			{
				timer_ += Time.deltaTime;
				return;
			}
			isEnd = true;
		}
	}
}
