/*
 * Handles a note that ends with a single tap. Each state update checks whether a moving note has
 * gone past its miss window after its arrival time; if it has, the note records a miss and
 * deactivates itself.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 一度のタップで終わるノーツ
    /// </summary>
    public abstract class NoteSingleBase : NoteFlontBase
    {
        protected override NoteType GetNoteType()
        {
            // A synchronized note reports the Synchronized type, and every other note reports
            // Normal.
            return IsSynchronized_ ? NoteType.Synchronized : NoteType.Normal;
        }

        protected override void ExecStateUpdate()
        {
            // Only a note still in the Move state is checked, so a note that has already been
            // handled is never missed a second time.
            if (State_ == NoteState.Move && IsOverMissSecond(ArrivalSecond_))
            {
                ExecOverMoveState();
            }
        }

        /// <summary>タップされずに通り過ぎた</summary>
        protected virtual void ExecOverMoveState()
        {
            RegisterMiss(NoteType.Normal);
            Deactivate(true);
        }
    }
}
