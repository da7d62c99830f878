/*
 * Band between a long note's head and tail. Initialize applies the note manager's long-note
 * texture, and Activate stores the head's transform and the tail. On each ExecuteUpdate from the
 * head, it moves, rotates and stretches the band along the line between the two.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ロングノーツの先頭と後ろをつなぐ帯
    /// </summary>
    public class NoteMesh : NoteBase
    {
        private Transform head_;
        private NoteAfterBase after_;
        private Renderer renderer_;

        public NoteMesh[] CreateInstances(Transform parent, int pool)
        {
            return CreateInstances(this, parent, pool, "NoteMesh");
        }

        public override void Initialize(InGameManagerBase inGameManager)
        {
            base.Initialize(inGameManager);
            renderer_ = GetComponent<Renderer>();
            if (renderer_ != null && renderer_.material != null)
            {
                // Reading renderer.material gives this band its own material instance, so the
                // texture change does not touch the shared material.
                renderer_.material.mainTexture = noteManager_.GetLongNoteMeshTexture();
            }
        }

        public void Activate(NoteLong head, NoteAfterBase after)
        {
            head_ = head.CachedTransform_;
            after_ = after;
            State_ = NoteState.Move;
            gameObject.SetActive(true);
            ExecuteUpdate();
        }

        /// <summary>先頭から後ろ(まだ出ていなければランチャー)までを覆う</summary>
        public void ExecuteUpdate()
        {
            Vector3 from = head_.localPosition;
            // While the tail is hidden because it has not launched yet, the band reaches back to
            // the launcher.
            Vector3 to = (after_ != null && after_.gameObject.activeSelf) ? after_.CachedTransform_.localPosition : inGameManager_.NoteStartPos_;
            Vector3 diff = to - from;
            // Centred between the ends and turned to their angle. From (0,0) to (3,4) it gives a
            // centre of (1.5,2), about 53 degrees and an X scale of 5, so a mesh one unit long on
            // X spans end to end.
            CachedTransform_.localPosition = (from + to) * 0.5f;
            CachedTransform_.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
            CachedTransform_.localScale = new Vector3(diff.magnitude, 1f, 1f);
        }

        public void Deactivate()
        {
            State_ = NoteState.Deactive;
            head_ = null;
            after_ = null;
            gameObject.SetActive(false);
        }
    }
}
