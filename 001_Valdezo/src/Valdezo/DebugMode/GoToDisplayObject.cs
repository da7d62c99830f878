using UnityEngine;

namespace Valdezo.DebugMode
{
	/// <summary>
	/// The debug panel of display-jump buttons that CreateGoToDisplayButton puts under the scene
	/// manager; its buttons are wired in the prefab.
	/// </summary>
	public class GoToDisplayObject : MonoBehaviour
	{
	}
}
