/*
 * Supplies button parts to the shared dialog parts builder. ButtonParameter carries the label
 * text, sprite name, type and click handler. The builder picks the decide prefab for
 * ButtonType.Decide and the cancel prefab for every other type, then fills in the UIButton, the
 * "Label" child's text and the "Sprite" child's sprite on the created object.
 */
using UnityEngine;

namespace Valdezo.DialogOld.DialogParts
{
    public class ButtonParameter
    {
		public string Name_
		{
			get;
			set;
		}
		
		public string SpriteName_
		{
			get;
			set;
		}
		
		public ButtonType ButtonType_
		{
			get;
			set;
		}
		
		public EventDelegate OnClickDelegate_
		{
			get;
			set;
		}
    }

    public class DialogButtonBuilder : AbstractDialogPartsBuilder<ButtonParameter>
    {
        private readonly string DecideButtonObjectPath_ = "Prefab/NGUIButton/DecideButtonParent";
        private readonly string CancelButtonObjectPath_ = "Prefab/NGUIButton/CancelButtonParent";

        public override string GetPartsPrefabPath(ButtonParameter param)
        {
			if (param.ButtonType_ == ButtonType.Decide)
			{
				return DecideButtonObjectPath_;
			}
			
			return CancelButtonObjectPath_;
        }

        protected override void SetPartsParameter(ButtonParameter param, GameObject obj)
        {
			var button = obj.GetComponent<UIButton>();
			button.onClick.Add(param.OnClickDelegate_);
			this.GetLabel(obj).text = param.Name_;
			this.GetSprite(obj).spriteName = param.SpriteName_;
        }
		
		private UILabel GetLabel(GameObject obj)
		{
			// FindChild matches the exact child name, so the prefab must have direct children
			// named "Label" and "Sprite".
			return obj.transform.FindChild("Label").GetComponent<UILabel>();
		}
		
		private UISprite GetSprite(GameObject obj)
		{
			return obj.transform.FindChild("Sprite").GetComponent<UISprite>();
		}
    }
}
