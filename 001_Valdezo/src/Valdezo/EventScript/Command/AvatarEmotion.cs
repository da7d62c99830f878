/*
 * Script command whose Exec waits until the script character is ready. It then applies a facial
 * motion from an emotion id and a time in parameters 0 and 1, and ends.
 */
using System.Collections.Generic;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
    // アバター感情制御を命令するコマンド
    public class AvatarEmotion : ScriptCommand
    {
        // 実行前の初期化
        public override void Setup()
        {
            // Resets the end flag so the command waits for readiness each time it is set up.
            isEnd = false;
        }

        // 終了することを確定させてReleaseものを解放する
        public override void Cleanup()
        {

        }
        
        // コマンド終了までExecuteを呼ぶ
        public override void Exec()
        {
            if (Singleton<ScriptCharacter>.Instance.IsReady() == true)
            {
                int emotionId = ScriptCommandBase.getIntParameter(parameter_[0]);
                float emotionTime = ScriptCommandBase.getFloatParameter(parameter_[1]);
                
                // Floors the time at 0.1. For example, 0.05 or 0 becomes 0.1.
                if (emotionTime <= 0.1f)
                {
                    emotionTime = 0.1f;
                }

                Valdezo.Debug.Log.DebugIM("cmd_AvatarEmotion:" + emotionId.ToString());
                Singleton<ScriptCharacter>.Instance.SetFacialMotion(emotionId, emotionTime);

                isEnd = true;
            }
        }

        public AvatarEmotion()
        {
        }

        public AvatarEmotion(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            isRenewal = true;
        }
    }
}
