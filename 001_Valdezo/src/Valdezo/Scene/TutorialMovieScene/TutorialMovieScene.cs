using Valdezo.Data;
using Valdezo.Data.Json;
using Valdezo.Debug;
using Valdezo.LoadSceneData.Asset;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Command;
using UnityCore.ExtensionMethod;
using UnityEngine;

namespace Valdezo.Scene.TutorialMovieScene
{
	public class TutorialMovieScene : ValdezoSceneManagerBase
	{
    }
}
