/*
 * A combo number that changes instantly, with no animation. AwakeStart destroys the animator found
 * by FindComponent. Show and Hide repeat the base steps for text, grade, colors and alphas but
 * never touch the animator.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	public class FadeComboNumber : ComboNumber
	{
		#region const
		#endregion
		
		#region field
		#endregion
		
		#region property
		#endregion
		
		#region method
		#endregion
		
		#region public method
		public override void AwakeStart()
		{
			FindComponent();
			
			// Runs after FindComponent so that animator_ already points at the component to
			// remove.
			GameObject.DestroyImmediate(animator_);
			
			grade_ = Grade.First;
			ChangeShowObject(grade_);
			Hide();
		}
		
		public override void Show(int combo)
		{
			string loc_str = combo.ToString();
			comboNormalLabel_.text = loc_str;
			comboGreatLabel_.text = loc_str;
			comboBackNumberLabel_.text = loc_str;
			
			ChangeGrade(combo);
			
			comboNormalLabel_.color = GetComboLabelColor(comboNormalLabel_.alpha);
			comboGreatLabel_.color = GetComboLabelColor(comboGreatLabel_.alpha);
			comboUnitSprite_.color = GetComboSpriteColor();
			comboUnitBGSprite_.alpha = 1.0f;
		}
		
		public override void Hide()
		{
			comboNormalLabel_.text = string.Empty;
			comboGreatLabel_.text = string.Empty;
			comboBackNumberLabel_.text = string.Empty;
			
			comboUnitSprite_.alpha = 0.0f;
			comboUnitBGSprite_.alpha = 0.0f;
		}
		#endregion
		
		#region protected method
		#endregion
	}
}
}
}
