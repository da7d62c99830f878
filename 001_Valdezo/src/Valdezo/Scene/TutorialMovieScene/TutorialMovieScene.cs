/*
 * Declares a scene manager subclass that adds no members to ValdezoSceneManagerBase.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.NGUIExtendTools;
using Valdezo.EventScript.Command;
using UnityEngine;

namespace Valdezo.Scene.TutorialMovieScene
{
	public class TutorialMovieScene : ValdezoSceneManagerBase
	{
    }
}
