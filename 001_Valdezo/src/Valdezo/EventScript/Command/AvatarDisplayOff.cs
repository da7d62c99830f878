/*
 * Script command that hides the script character in Setup and finishes at once. Exec and Cleanup
 * have nothing to do.
 */
using System.Collections.Generic;


namespace Valdezo.EventScript.Command
{
    // アバター非表示を命令するコマンド
    public class AvatarDisplayOff : ScriptCommand
    {
        // 実行前の初期化
        public override void Setup()
        {
            Valdezo.Debug.Log.DebugIM("cmd_AvatarDisplayOff:");

            Singleton<ScriptCharacter>.Instance.SetDisplayOff();
            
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

        public AvatarDisplayOff()
        {
        }

        public AvatarDisplayOff(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            // Marks the command for renewal, as each parameterised command constructor here does.
            isRenewal = true;
        }
    }
}
