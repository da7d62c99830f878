/*
 * Supplies label parts: the builder always uses one label prefab and copies the text, font size,
 * colour, alignment and width from LabelParameter onto its UILabel.
 */
using UnityEngine;
namespace Valdezo.DialogOld.DialogParts
{
    public class LabelParameter
    {
		public float LabelWidth_
		{
			get;
			set;
		}
		
		public string Text_
		{
			get;
			set;
		}
		
		public int FontSize_
		{
			get;
			set;
		}

		public Color Color_
		{
			get;
			set;
		}

		public NGUIText.Alignment Alignment_
		{
			get;
			set;
		}
    }

	public class DialogLabelBuilder : AbstractDialogPartsBuilder<LabelParameter>
	{
		private readonly string LabelObjectPath = "Prefab/Dialog/Label";

		public override string GetPartsPrefabPath(LabelParameter param)
		{
			return this.LabelObjectPath;
		}

		protected override void SetPartsParameter (LabelParameter param, GameObject obj)
		{
			var label = obj.GetComponent<UILabel>();
			label.text = param.Text_;
			label.fontSize = param.FontSize_;
			label.color    = param.Color_;
			label.alignment = param.Alignment_;
			// Width comes from the parameter, while the height is fixed at 100; MarkAsChanged
			// makes NGUI rebuild the label.
			label.SetRect(0f, 0f, param.LabelWidth_, 100);
			label.MarkAsChanged();
		}
	}
}
