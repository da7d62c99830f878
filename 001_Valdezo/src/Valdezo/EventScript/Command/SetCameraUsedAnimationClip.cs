/*
 * Loads a camera object named by the first parameter under the theater UI root through
 * ScriptEffect. The step ends when the load callback runs.
 */
using System.Collections.Generic;
using Valdezo.Scene.CommonUI;
using LantaNor.EventScript;
using UnityEngine;

using Valdezo.AvatarRenderTexture;

namespace Valdezo.EventScript.Command
{
	public class SetCameraUsedAnimationClip : ScriptCommand
	{
		public SetCameraUsedAnimationClip()
		{
			
		}
		public SetCameraUsedAnimationClip(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}
		// セットアップ
		public override void Setup()
		{
			GameObject mainCanvas = GameObject.Find("TheaterScene_UI Root");
			
			// The avatar render-texture camera is switched off as soon as the load is requested,
			// which may be before this callback has run.
			ScriptEffect.Instance.LoadCameraObject(mainCanvas, parameter_[0], delegate{ 
				isEnd = true; 
			});
			
			// 無駄に起動しているカメラをoffに
			AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.enabled = false;
		}
		// 終了
		public override void Cleanup()
		{
		}
		// 処理
		public override void Exec()
		{
		}
	}
}
