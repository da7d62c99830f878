/*
 * Replay girl button whose three touch handlers are empty, so no touch locks onto or judges a
 * note.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.InGame {
    public class GirlReplayButton : GirlButton {
        public override void ExecTouchBegan( Vector2 inputPos ) {
        }

        public override void ExecTouchMoved( Vector2 inputPos ) {
        }

        public override void ExecTouchEnded( Vector2 inputPos ) {
        }
    }
}
