/*
 * A scene manager for the girls display that adds nothing to ValdezoSceneManagerBase.
 */
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
    public class GirlsDisplayManager : ValdezoSceneManagerBase
    {
    }
}
