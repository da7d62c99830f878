/*
 * Adds no members, so all of this scene's behavior comes from ValdezoSceneManagerBase.
 */
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Scene.InGame;
using Valdezo.Data;
using Valdezo.Scene.MusicSelect;
using Valdezo.Debug;
using Valdezo.Dialog.EventScene;

public class EventMarathonRankingScene : Valdezo.Scene.ValdezoSceneManagerBase {

}
