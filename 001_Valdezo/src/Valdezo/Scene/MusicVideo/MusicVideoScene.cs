/*
 * Declares the music video scene's manager, which adds nothing to its base class.
 */
using Valdezo.Common;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame;
using Valdezo.Scene.CommonUI;
using UnityEngine;
using Valdezo.TapEffect;

namespace Valdezo.Scene.MusicVideo {
	public class MusicVideoScene : ValdezoSceneManagerBase {
	}
}
