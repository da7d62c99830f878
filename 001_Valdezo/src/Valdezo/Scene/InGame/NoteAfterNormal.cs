/*
 * Concrete long-note tail that clones itself into a pool named NoteAfterNormal_1,
 * NoteAfterNormal_2 and so on.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class NoteAfterNormal : NoteAfterBase
    {
        public NoteAfterNormal[] CreateInstances(Transform parent, int pool)
        {
            return CreateInstances(this, parent, pool, "NoteAfterNormal");
        }
    }
}
