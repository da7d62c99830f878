/*
 * Derives from the scene manager base class without adding any behaviour; its only member is an
 * empty public constructor.
 */
using UnityEngine;

namespace Valdezo.Scene._3DModelDebug
{
    public class ModelDebugSceneManager : ValdezoSceneManagerBase
    {
        public ModelDebugSceneManager() { }
    }
}
