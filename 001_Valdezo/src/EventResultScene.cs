/*
 * Declares an event result scene manager whose SetBackgroundId has an empty body.
 */
using UnityEngine;
using Valdezo.Network;

public class EventResultScene :  Valdezo.Scene.ValdezoSceneManagerBase
{
	public void SetBackgroundId (int id)
	{
	}
}
