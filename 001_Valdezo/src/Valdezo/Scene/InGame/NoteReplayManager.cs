using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// インゲーム
    /// </summary>
    public class NoteReplayManager : NoteManagerBase
    {


        ///=============================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        ///=============================================================
        public NoteReplayManager()
        {
        }

    }
}
