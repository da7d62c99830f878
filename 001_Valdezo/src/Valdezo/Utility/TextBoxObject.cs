/*
 * Groups the background sprite, input field, text label and header label of one text box into a
 * serializable struct that the constructor fills.
 */
using DG.Tweening;
using System;

namespace Valdezo.Utility
{
	[System.Serializable]
	public struct TextBoxObject
	{
		public UISprite BackSprite_;
		public UIInput Input_;
		public UILabel Label_;
		public UILabel HeaderLabel_;

		public TextBoxObject(UISprite backSprite, UIInput input, UILabel label, UILabel headerLabel)
		{
			BackSprite_ = backSprite;
			Input_ = input;
			Label_ = label;
			HeaderLabel_ = headerLabel;
		}
	}
}
