/*
 * Runs when the mission scene awakes and prepares the scene's mission detail popup by calling its
 * Initialize.
 */
using UnityEngine;
using Valdezo.Dialog;
using Valdezo.Scene.Mission;
using Valdezo.Scene.Mission.Top;



public class MissionSceneManager : Valdezo.Scene.ValdezoSceneManagerBase {
	
	[SerializeField] private MissionDetailPopup		missionDetailPopup_ = null;



	protected override void OnAwake() {
		missionDetailPopup_.Initialize();
	}
}
