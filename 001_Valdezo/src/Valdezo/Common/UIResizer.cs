using UnityEngine;

namespace Valdezo.Common
{
	/// <summary>
	/// Resizes the widget on its object to fit an area while keeping the aspect ratio of its
	/// texture (or of its current size when it shows none).
	/// </summary>
	[RequireComponent(typeof(UIWidget))]
	public class UIResizer : MonoBehaviour
	{
		public void RatioMaintainResize(int width, int height)
		{
			UIWidget widget = GetComponent<UIWidget>();
			UITexture texture = widget as UITexture;
			float sourceWidth = texture != null && texture.mainTexture != null ? texture.mainTexture.width : widget.width;
			float sourceHeight = texture != null && texture.mainTexture != null ? texture.mainTexture.height : widget.height;
			if (sourceWidth <= 0f || sourceHeight <= 0f)
			{
				return;
			}

			float scale = Mathf.Min(width / sourceWidth, height / sourceHeight);
			widget.SetDimensions(Mathf.RoundToInt(sourceWidth * scale), Mathf.RoundToInt(sourceHeight * scale));
		}
	}
}
