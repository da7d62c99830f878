/*
 * A scene manager for this screen whose awake step only runs the base class's awake logic.
 */
using Valdezo.Effect;
using Valdezo.Scene.EventScene;
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene
{
    public class ImpressionUpDisplayManager : ValdezoSceneManagerBase
    {
        protected override void OnAwake()
        {
            base.OnAwake();
        }

    }
}
