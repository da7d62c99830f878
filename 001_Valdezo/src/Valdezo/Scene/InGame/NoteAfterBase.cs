/*
 * Tail marker of a long note. Activate links it to its head and leaves it hidden in Wait. The head
 * then calls ExecuteUpdate each frame with its own elapsed time minus the note length, so the tail
 * flies the same launcher-to-button path that much later.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ロングノーツの後ろ(離す位置)のノーツ: 先頭より長さの分だけ遅れて同じ道を飛ぶ
    /// </summary>
    public abstract class NoteAfterBase : NoteBase
    {
        /// <summary>先頭のノーツ</summary>
        public NoteLong ParentNote_ { get; private set; }

        public void Activate(NoteLong parentNote)
        {
            ParentNote_ = parentNote;
            State_ = NoteState.Wait;
            // Stays hidden until the first update that has a non-negative time.
            gameObject.SetActive(false);
        }

        /// <summary>moveSecond: このノーツの発射からの経過時間 (負ならまだ発射前)</summary>
        public void ExecuteUpdate(float moveSecond)
        {
            // Does nothing while pooled or before the tail's launch time.
            if (IsInitialize() || moveSecond < 0f)
            {
                return;
            }
            if (State_ == NoteState.Wait)
            {
                State_ = NoteState.Move;
                gameObject.SetActive(true);
            }
            float arrival = ParentNote_.ArrivalSecond_;
            // Capped at 1 so the tail stops on the button. With an arrival of 2 s and moveSecond
            // of 1 s, it sits halfway and at the middle scale.
            float rate = Mathf.Min(moveSecond / arrival, 1f);
            Vector3 start = inGameManager_.NoteStartPos_;
            Vector3 end = ParentNote_.TargetButton_.CachedTransform_.localPosition;
            Vector3 pos = Vector3.Lerp(start, end, rate);
            // A fixed depth of its own, separate from the head's.
            pos.z = InGameUtility.AfterNoteBasePosZ;
            CachedTransform_.localPosition = pos;
            CachedTransform_.localScale = Vector3.Lerp(InGameUtility.NoteStartScale, Vector3.one, rate);
        }

        public void Deactivate()
        {
            State_ = NoteState.Deactive;
            ParentNote_ = null;
            gameObject.SetActive(false);
        }
    }
}
