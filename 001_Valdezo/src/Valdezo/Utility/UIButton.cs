/*
 * Defines two serializable structs that bundle a UI control with its sprite and label:
 * ButtonObject for a button and EventTriggerObject for an event trigger, each constructor copying
 * its three arguments into the fields.
 */
using System;

using DG.Tweening;

namespace Valdezo.Utility
{
	[System.Serializable]
	public struct ButtonObject
	{
		public UIButton Button_;
		public UISprite Sprite_;
		public UILabel Label_;

		public ButtonObject(UIButton button, UISprite sprite, UILabel label)
		{
			Button_ = button;
			Sprite_ = sprite;
			Label_ = label;
		}
	}
	[System.Serializable]
	public struct EventTriggerObject
	{
		public UIEventTrigger Event_;
		public UISprite Sprite_;
		public UILabel Label_;

		public EventTriggerObject(UIEventTrigger eventTrigger, UISprite sprite, UILabel label)
		{
			Event_ = eventTrigger;
			Sprite_ = sprite;
			Label_ = label;
		}
	}
}
