/*
 * Event play manager adding no members to InGameEventManager's inherited behaviour.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame.Event.Marathon
{
	public class MarathonEventManager : InGameEventManager
	{
	}
}
