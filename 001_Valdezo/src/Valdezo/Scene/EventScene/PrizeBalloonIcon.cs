/*
 * Shows a prize icon by loading a texture keyed by the prize type and item ID, both as strings.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	public class PrizeBalloonIcon : MonoBehaviour
	{
        [SerializeField] private UITextureCacher prizeTexture_;
			
		public void SetUp(int type, int itemId)
		{
            prizeTexture_.LoadTexture(type.ToString(), itemId.ToString());
		}
	}
}
