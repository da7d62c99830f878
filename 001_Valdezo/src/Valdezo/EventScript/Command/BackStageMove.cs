/*
 * Script command that scrolls the backstage background by one of six direction vectors, chosen by
 * parameter 0, over 3 seconds with linear easing. The command ends only when the move's completion
 * callback sets isEnd, and Exec does nothing in the meantime.
 */
using System.Collections.Generic;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
    // バックステージを移動するコマンド
    public class BackStageMove : ScriptCommand
    {
        // 実行前の初期化
        public override void Setup()
        {
            UnityEngine.Vector2[] tmvList = new UnityEngine.Vector2[] {
                new UnityEngine.Vector2(-1, 0),
                new UnityEngine.Vector2(-1, 0),
                new UnityEngine.Vector2(1, 0),
                new UnityEngine.Vector2(0, -1),
                new UnityEngine.Vector2(0, 1),
                new UnityEngine.Vector2(0, 1)
            };
            
            // The id must be 0 to 5, or indexing the table throws. For example, id 2 moves by (1,
            // 0), while ids 0 and 1 both move by (-1, 0).
            int id = ScriptCommandBase.getIntParameter(parameter_[0]);

            float time = 3.0f;


            // SetBackStageScrollEnd is the completion callback, and it ends the command.
            SetBackStage.Background_.EasyMoveBy(tmvList[id], time, SetBackStageScrollEnd, iTween.EaseType.linear);
        }

        // 終了することを確定させてReleaseものを解放する
        public override void Cleanup()
        {
            
        }
        
        // コマンド終了までExecuteを呼ぶ
        public override void Exec()
        {
        }

        public void SetBackStageScrollEnd()
        {
            isEnd = true;
        }
        
        public BackStageMove()
        {
        }

        public BackStageMove(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            isRenewal = true;
        }
    }
}
