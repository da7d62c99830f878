/*
 * Replay normal note that inherits all of NoteNormal's behaviour unchanged.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	public class NoteReplayNormal : NoteNormal
	{
	}
}
