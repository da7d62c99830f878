/*
 * Slide container that exposes the texture cacher HowToPlaySlidePanel shows, hides and loads each
 * page into.
 */
using Valdezo.Common;
using Valdezo.Scene.Common.UI.SlidePanel;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	public class HowToPlaySlideBoard : SlidePanelContainer
	{
		[SerializeField] private UITextureCacher howToPlayTexture_;

		public UITextureCacher HowToPlayTexture_
		{
			get { return howToPlayTexture_; }
		}
	}
}
