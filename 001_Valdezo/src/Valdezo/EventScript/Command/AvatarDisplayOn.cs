/*
 * Script command whose Exec polls until the script character is ready and then shows the avatar
 * given by three integer parameters. While ScriptEnd waits for a motion end, it first hooks
 * ScriptEnd.EndScript onto the avatar's parent utility. It then faces the character to the camera
 * and fires a one-shot static start notification.
 */
using System;
using System.Collections.Generic;
using LantaNor.EventScript;

namespace Valdezo.EventScript.Command
{
	// アバター表示を命令するコマンド
	public class AvatarDisplayOn : ScriptCommand
	{
        /// <summary>
        /// Stores a callback shared by all instances. The next display that succeeds runs it once
        /// and clears it.
        /// </summary>
        public static void SetStartNotification(Action action)
        {
            StartNotification = action;
        }

		// 実行前の初期化
		public override void Setup()
		{

		}

		// 終了することを確定させてReleaseものを解放する
		public override void Cleanup()
		{

		}
		
		// コマンド終了までExecuteを呼ぶ
		public override void Exec()
		{
            // Until the character is ready, isEnd stays false and Exec is called again.
            if (Singleton<ScriptCharacter>.Instance.IsReady() == true)
            {
                if (ScriptEnd.IsWaitMotionEnd == true)
                {
                    int avatarIndex = Singleton<ScriptCharacter>.Instance.GetAvatarId();
                    AvatarRenderTexture.AvatarParent avatarParent = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarIndex);
                    avatarParent.avatarParentUtility_.EndMotionOfApp = ScriptEnd.EndScript;
                }

                // Needs at least three parameters: avatar id, emotion id and emotion time.
                int id = ScriptCommandBase.getIntParameter(parameter_[0]);
                int emotionID = ScriptCommandBase.getIntParameter(parameter_[1]);
                int emotionTime = ScriptCommandBase.getIntParameter(parameter_[2]);

                Debug.Log.DebugIM("cmd_AvatarDisplayOn:" + id.ToString("0"));

                Singleton<ScriptCharacter>.Instance.SetDisplayOn(id, 0, emotionID, emotionTime, true);

                Singleton<ScriptCharacter>.Instance.SetDirectionToCamera();

                if (StartNotification != null)
                {
                    StartNotification();
                    // Cleared after running, so a later display does not fire it again.
                    StartNotification = null;
                }

                isEnd = true;
            }
            else
            {
                isEnd = false;
            }
		}
		
		public AvatarDisplayOn()
		{
		}

		public AvatarDisplayOn(string cmd, List<string> parameter)
			: base(cmd, parameter)
		{
			isRenewal = true;

		}

        static Action StartNotification = null;
	}
}
