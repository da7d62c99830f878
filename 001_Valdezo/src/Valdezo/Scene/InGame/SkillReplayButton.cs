/*
 * Overrides the touch began, moved and ended handlers of SkillButtonBase with empty bodies, so
 * this replay skill button reacts to no touch in its own code.
 */
using Valdezo.Data;
using Valdezo.Dialog;
using JsonFx.Json;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// リプレイスキルボタン
    /// </summary>
    public class SkillReplayButton : SkillButtonBase
    {
        public override void ExecTouchBegan(Vector2 inputPos)
        {
        }

        public override void ExecTouchMoved(Vector2 inputPos)
        {
        }

        public override void ExecTouchEnded(Vector2 inputPos)
        {
        }
    }
}
