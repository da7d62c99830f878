/*
 * Front wave: starts at local position (0, 0, 1) and grows and fades over a single beat, then
 * hides.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class WaveFlont : WaveBase
    {
        #region Property
        protected override Vector3 InitPos_{ get { return new Vector3( 0.0f, 0.0f, 1.0f ); } }
        protected override float TargetBeat_{ get { return 1.0f; } }
        #endregion Property
    } // class
} // namespace
