/*
 * Shared base for pooled note parts. Initialize caches the game manager, note manager and record,
 * marks the part Deactive and hides it. CreateInstances clones a prefab into a pool. Deactive is
 * also the idle-in-pool marker that IsInitialize tests.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ノーツ部品の基底: プールに置かれ、Activate で動き出し、Deactivate でプールに戻る。
    /// </summary>
    public abstract class NoteBase : MonoBehaviour
    {
        protected InGameManagerBase inGameManager_;
        protected NoteManagerBase noteManager_;
        protected InGameRecord inGameRecord_;

        /// <summary>ノーツの状態 (Deactive はプールで待機中)</summary>
        public NoteState State_ { get; protected set; }

        public Transform CachedTransform_ { get; private set; }

        public virtual void Initialize(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
            noteManager_ = inGameManager.NoteManager_;
            inGameRecord_ = inGameManager.InGameRecord_;
            CachedTransform_ = transform;
            State_ = NoteState.Deactive;
            gameObject.SetActive(false);
        }

        /// <summary>プールで待機中かどうか</summary>
        public bool IsInitialize()
        {
            // True while the part is Deactive. Subclasses use it to skip updates and repeated
            // deactivation.
            return State_ == NoteState.Deactive;
        }

        /// <summary>プレハブからプール数だけ複製する</summary>
        protected static T[] CreateInstances<T>(T prefab, Transform parent, int pool, string name) where T : NoteBase
        {
            List<T> managementList = new List<T>();
            for (int i = 0; i < pool; i++)
            {
                T note = Instantiate(prefab);
                // Setting the parent can change the local scale, so the scale is reset to one
                // afterwards and the part keeps the prefab's size.
                note.transform.parent = parent;
                note.transform.localScale = Vector3.one;
                // Numbered from 1: a pool of 3 gives the name suffixes _1 to _3.
                note.name = name + "_" + (i + 1);
                managementList.Add(note);
            }
            return managementList.ToArray();
        }
    }
}
