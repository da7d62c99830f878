using System;
using System.Collections;
using UnityEngine;

namespace Valdezo.Character
{
	/// <summary>
	/// Renders its camera into a render texture the size of targetSizeWidget (or of the target)
	/// and shows the result on a UITexture.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class EasyRenderTexture : MonoBehaviour
	{
		/// <summary>
		/// The widget whose size the captured image takes (the target when not set).
		/// </summary>
		public UIWidget targetSizeWidget;

		public bool IsCapturing { get; private set; }

		public IEnumerator Capture(UITexture target, Action endCallback = null)
		{
			IsCapturing = true;
			UIWidget sizeWidget = targetSizeWidget != null ? targetSizeWidget : target;
			RenderTexture renderTexture = target.mainTexture as RenderTexture;
			if (renderTexture == null || renderTexture.width != sizeWidget.width || renderTexture.height != sizeWidget.height)
			{
				renderTexture = new RenderTexture(sizeWidget.width, sizeWidget.height, 24);
			}

			Camera camera = GetComponent<Camera>();
			camera.targetTexture = renderTexture;
			camera.Render();
			yield return new WaitForEndOfFrame();
			camera.targetTexture = null;

			target.mainTexture = renderTexture;
			IsCapturing = false;
			if (endCallback != null)
			{
				endCallback();
			}
		}
	}
}
