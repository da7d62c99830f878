/*
 * Empty component with no members, attachable to any GameObject.
 */
using UnityEngine;

namespace Valdezo.Parts
{
	public class SpinnerContainer : MonoBehaviour
	{
	}
}
