/*
 * Script command that places the backstage background at once at one of six fixed offsets, chosen
 * by parameter 0, and ends in Setup. Ids 0 and 1 both map to the origin.
 */
using System.Collections.Generic;
using LantaNor.EventScript;


namespace Valdezo.EventScript.Command
{
    // バックステージを移動するコマンド
    public class BackStagePosition : ScriptCommand
    {
        // 実行前の初期化
        public override void Setup()
        {
            isRenewal = true;

            UnityEngine.Vector2[] tmvList = new UnityEngine.Vector2[] {
                new UnityEngine.Vector2(0, 0),
                new UnityEngine.Vector2(0, 0),
                new UnityEngine.Vector2(-0.5f, 0),
                new UnityEngine.Vector2(0.5f, 0),
                new UnityEngine.Vector2(0, -0.5f),
                new UnityEngine.Vector2(0, 0.5f)
            };
            
            // The id must be 0 to 5, or indexing the table throws. For example, id 4 places the
            // background at (0, -0.5).
            int id = ScriptCommandBase.getIntParameter(parameter_[0]);

            UnityEngine.Vector2 pos = tmvList[id];
            SetBackStage.Background_.EasyMove(pos);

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
        
        public BackStagePosition()
        {
        }

        public BackStagePosition(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            isRenewal = true;
        }
    }
}
