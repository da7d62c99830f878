/*
 * A rank badge that uses a timed display instead of an animation. One sprite copy per rank is
 * shown for ShowSec seconds, then Update hides it. During AwakeStart the base finds the sprites
 * and calls OnAwakeStart. That hook clones the front sprite four times, then destroys the Animator
 * and both original sprites. The base then calls the overridden Deactivate.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	using Valdezo.Utility;
	using System.Collections.Generic;
	
	public class FadeComboRankTarget : ComboRankTarget
	{
		#region const
		private const float ShowSec = 0.5f;
		#endregion
		
		#region field
		private Dictionary<ComboRank, UISprite> comboRankCache_ = new Dictionary<ComboRank, UISprite>();
		private float showSec_;
		#endregion
		
		#region method
		/// <summary>
		/// Counts down only while a badge is shown. For example, 0.5 seconds at 60 frames per
		/// second hides the badge after about 30 frames.
		/// </summary>
		private void Update()
		{
			if(showSec_ <= 0.0f) return;
			if((showSec_ -= Time.deltaTime) <= 0.0f) Deactivate();
		}
		
		protected override void OnAwakeStart()
		{
			// The clones must be made before the originals are destroyed below, because
			// InstantiateComboRankSprite copies frontsprite_. Dictionary.Add throws on a repeated
			// key, so this can run only once per instance.
			comboRankCache_.Add(ComboRank.C, InstantiateComboRankSprite(ComboRank.C));
			comboRankCache_.Add(ComboRank.B, InstantiateComboRankSprite(ComboRank.B));
			comboRankCache_.Add(ComboRank.A, InstantiateComboRankSprite(ComboRank.A));
			comboRankCache_.Add(ComboRank.S, InstantiateComboRankSprite(ComboRank.S));
			
			GameObject.DestroyImmediate(Animator_);
			GameObject.DestroyImmediate(frontsprite_.gameObject);
			GameObject.DestroyImmediate(backsprite_.gameObject);
			
			Deactivate();
		}
		#endregion
		
		#region public method
		public override void PlayAnimation(ComboRank comboRank)
		{
			if(comboRank == ComboRank.None) return;
			
			// Hiding all four first leaves only the requested rank visible. A rank missing from
			// the cache makes the indexer throw KeyNotFoundException. The timer restarts on every
			// call.
			comboRankCache_[ComboRank.C].alpha = 0.0f;
			comboRankCache_[ComboRank.B].alpha = 0.0f;
			comboRankCache_[ComboRank.A].alpha = 0.0f;
			comboRankCache_[ComboRank.S].alpha = 0.0f;
			comboRankCache_[comboRank].alpha = 1.0f;
			
			showSec_ = ShowSec;
		}
		
		public override void Deactivate()
		{
			comboRankCache_[ComboRank.C].alpha = 0.0f;
			comboRankCache_[ComboRank.B].alpha = 0.0f;
			comboRankCache_[ComboRank.A].alpha = 0.0f;
			comboRankCache_[ComboRank.S].alpha = 0.0f;
			
			showSec_ = 0.0f;
		}
		#endregion
		
		#region private method
		private UISprite InstantiateComboRankSprite(ComboRank comboRank)
		{
			if(frontsprite_ == null){
				Debug.Log.Error("error");
				return null;
			}
			
			// The copy is parented to this badge with unit scale and zero local position, so it
			// sits where the badge is.
			UISprite instance = Instantiate(frontsprite_, Vector3.zero, Quaternion.identity) as UISprite;
			instance.transform.parent = transform;
			instance.transform.localScale = Vector3.one;
			instance.transform.localPosition = Vector3.zero;
			instance.spriteName = GetRankSpriteName(comboRank);
			return instance;
		}
		#endregion
	}
}
}
}
