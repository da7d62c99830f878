/*
 * Shows the combo rank badge. PlayAnimation puts the rank's sprite name on two sprites and
 * restarts the combo_rank animation. Deactivate stops the animator and hides both sprites.
 * AwakeStart finds the sprites, runs the OnAwakeStart hook for subclasses, then hides the badge.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	using Valdezo.Utility;
	
	
	#region
	public class ComboRankTarget : MonoBehaviour
	{
		#region const
		private const string CRank = "Comborank_C";
		private const string BRank = "Comborank_B";
		private const string ARank = "Comborank_A";
		private const string SRank = "Comborank_S";
		#endregion
		
		#region field
		protected Animator animator_;
		protected UISprite frontsprite_;
		protected UISprite backsprite_;
		#endregion
		
		#region property
		protected Animator Animator_
		{
			get
			{
				// Fetched lazily from this GameObject. Unity's null test also treats a destroyed
				// Animator as missing, so in that case it is fetched again.
				if(!animator_) animator_ = GetComponent<Animator>();
				return animator_;
			}
		}
		#endregion
		
		#region method
		protected virtual void OnAwakeStart()
		{
			
		}
		#endregion
		
		#region public method
		public virtual void PlayAnimation(ComboRank comboRank)
		{
			// None leaves the badge exactly as it is.
			if(comboRank == ComboRank.None) return;
			
			string spriteName = GetRankSpriteName(comboRank);
			frontsprite_.spriteName = spriteName;
			backsprite_.spriteName = spriteName;
			
			Animator_.enabled = true;
			Animator_.Play("combo_rank",0,0.0f);
		}
		
		public virtual void Deactivate()
		{
			Animator_.enabled = false;
			frontsprite_.alpha = 0.0f;
			backsprite_.alpha = 0.0f;
		}
		
		public void AwakeStart()
		{
			frontsprite_ = InGameUtility.FindChild<UISprite>("comborank_1", transform);
			backsprite_ = InGameUtility.FindChild<UISprite>("comborank_2", transform);
			
			OnAwakeStart();
			
			Deactivate();
		}
		#endregion
		
		#region protected method
		/// <summary>
		/// None, or any rank other than C, B, A and S, logs an error and yields an empty sprite
		/// name.
		/// </summary>
		protected string GetRankSpriteName(ComboRank comboRank)
		{
			switch(comboRank){
			case ComboRank.C: return CRank;
			case ComboRank.B: return BRank;
			case ComboRank.A: return ARank;
			case ComboRank.S: return SRank;
			default: Debug.Log.Error("Error"); return string.Empty;
			}
		}
		#endregion
	}
	#endregion
}
}
}
