/*
 * Display registered as GameManager.Displays.EventInGame. Its activation and deactivation
 * coroutines end immediately without doing work. A touch fades through black to the
 * EventAddGetting display.
 */
using UnityEngine;
using System.Collections;

namespace Valdezo.Scene.EventScene {
public class EventInGameDisplay : DisplayBase {

	protected override GameManager.Displays Displays_ { get { return GameManager.Displays.EventInGame; } }

	/// <summary>
	/// Each hook yields nothing, so GameManager can continue its transition at once.
	/// </summary>
	public override System.Collections.IEnumerator OnDeactivateStart() { yield break; }
	public override System.Collections.IEnumerator OnDeactivateComplete() { yield break; }
	public override System.Collections.IEnumerator OnActivateStart() { yield break; }
	public override System.Collections.IEnumerator OnActivateComplete() { yield break; }

	public void OnTouchDisplay() {
		GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventAddGetting, Color.black, false, null);
	}
}
}
