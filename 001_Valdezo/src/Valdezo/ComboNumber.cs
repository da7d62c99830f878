/*
 * Draws the combo count. Show writes the number into three labels, picks a grade from the count,
 * colors the labels and unit sprite for that grade and restarts the combo_number animation. Hide
 * blanks the labels, makes the sprites transparent and stops the animator. AwakeStart must run
 * first, because FindComponent fills every field both methods use. The grade decides both the
 * colors and whether the normal or the great label is visible.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	public class ComboNumber : MonoBehaviour
	{
		#region const
		private const string ShowAnimation = "combo_number";

		#endregion
		
		#region field
		protected Grade grade_;
		
		protected Transform trans_;
		
		protected Animator animator_;
		
		protected UILabel comboNormalLabel_;
		protected UILabel comboGreatLabel_;
		protected UILabel comboBackNumberLabel_;
		protected UISprite comboUnitSprite_;
		protected UISprite comboUnitBGSprite_;
		#endregion
		
		#region method
		#endregion
		
		#region public method
		public virtual void AwakeStart()
		{
			FindComponent();
			grade_ = Grade.First;
			ChangeShowObject(grade_);
			Hide();
		}
		
		public virtual void Show(int combo)
		{
			string loc_str = combo.ToString();
			comboNormalLabel_.text = loc_str;
			comboGreatLabel_.text = loc_str;
			comboBackNumberLabel_.text = loc_str;
			
			ChangeGrade(combo);
			
			// ChangeGrade has just set each label's alpha for the grade. Passing that alpha into
			// the new color keeps the visibility, because assigning a color replaces the alpha
			// too.
			comboNormalLabel_.color = GetComboLabelColor(comboNormalLabel_.alpha);
			comboGreatLabel_.color = GetComboLabelColor(comboGreatLabel_.alpha);
			// The three-argument Color has alpha 1, so this also undoes the transparency set by
			// Hide.
			comboUnitSprite_.color = GetComboSpriteColor();
			comboUnitBGSprite_.alpha = 1.0f;
			
			animator_.enabled = true;
			// Plays on layer 0 from normalized time 0, so every new combo restarts the animation
			// from its beginning.
			animator_.Play(ShowAnimation,0,0.0f);
		}
		
		public virtual void Hide()
		{
			comboNormalLabel_.text = string.Empty;
			comboGreatLabel_.text = string.Empty;
			comboBackNumberLabel_.text = string.Empty;
			
			comboUnitSprite_.alpha = 0.0f;
			comboUnitBGSprite_.alpha = 0.0f;
			
			animator_.enabled = false;
		}
		#endregion
		
		#region protected method
		protected void FindComponent()
		{
			animator_ = InGameUtility.FindChild<Animator>("combo_scale", transform);
			comboNormalLabel_ = InGameUtility.FindChild<UILabel>("Normal", transform);
			comboGreatLabel_ = InGameUtility.FindChild<UILabel>("Great", transform);
			comboBackNumberLabel_ = InGameUtility.FindChild<UILabel>("Label", transform);
			comboUnitSprite_ = InGameUtility.FindChild<UISprite>("combo_unit", transform);
			// Background is looked up under combo_unit, so combo_unit must be found first.
			comboUnitBGSprite_ = InGameUtility.FindChild<UISprite>("Background", comboUnitSprite_.transform);
		}
		
		/// <summary>
		/// For example, 19 is First, 20 is Second, 99 is Third, and 100 and above is Forth.
		/// </summary>
		protected void ChangeGrade(int combo)
		{
			if(combo < 20) grade_ = Grade.First;
			else if(combo < 50) grade_ = Grade.Second;
			else if(combo < 100) grade_ = Grade.Third;
			else grade_ = Grade.Forth;
			
			ChangeShowObject(grade_);
		}
		
		protected void ChangeShowObject(Grade grade)
		{
			// Only the Forth grade shows the great label; every lower grade shows the normal one.
			if(grade == Grade.Forth){
				comboNormalLabel_.alpha = 0.0f;
				comboGreatLabel_.alpha = 1.0f;
			} else {
				comboNormalLabel_.alpha = 1.0f;
				comboGreatLabel_.alpha = 0.0f;
			}
		}
		
		protected Color GetComboLabelColor(float alpha)
		{
			switch(grade_){
			case Grade.First: return new Color(255/255.0f, 0.44605f, 0/255.0f, alpha);
			case Grade.Second: return new Color(255/255.0f, 96/255.0f, 0/255.0f, alpha);
			case Grade.Third: return new Color(255/255.0f, 76/255.0f, 0/255.0f, alpha);
			default: return new Color(255/255.0f, 255/255.0f, 255/255.0f, alpha);
			}
		}
		
		protected Color GetComboSpriteColor()
		{
			switch(grade_){
			case Grade.First: return new Color(255/255.0f, 0.44605f, 0/255.0f);
			case Grade.Second: return new Color(255/255.0f, 96/255.0f, 0/255.0f);
			case Grade.Third: return new Color(255/255.0f, 76/255.0f, 0/255.0f);
			default: return new Color(255/255.0f, 43/255.0f, 0/255.0f);
			}
		}
		#endregion
		
		#region protected enum
		protected enum Grade
		{
			First,
			Second,
			Third,
			Forth
		}
		#endregion
	}
}
}
}
