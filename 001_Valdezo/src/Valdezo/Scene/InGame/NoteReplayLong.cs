/*
 * Replay long note that inherits all of NoteLong's behaviour unchanged.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	public class NoteReplayLong : NoteLong
	{
	}
}
