/*
 * Logs a marker through Log.DebugIM when the theater debug root starts.
 */
using Valdezo.Debug;
using UnityEngine;

public class TheaterDebugRoot : MonoBehaviour {
#region Unity Method
	private void Start() {
		Log.DebugIM("TheaterDebugRoot");
	}
#endregion
}
