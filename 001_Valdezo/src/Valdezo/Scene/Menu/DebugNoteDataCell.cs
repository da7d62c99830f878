/*
 * Debug scroll cell that shows one PlayNoteData entry. It exposes its icon, labels and selected
 * sprite, caches its GameObject and Transform, and reports a fixed size of 700 by 383.
 */
using UnityEngine;

namespace Valdezo.Scene.Menu
{
	public class DebugNoteDataCell : Valdezo.ScrollView.AbstractValdezoCell
	{
		public PlayNoteData PlayNoteData_ {
			set;
			get;
		}

		GameObject go_;
		Transform trans_;

		public override GameObject CachedGameObject_ {
			get {
				// Unity's bool test on objects is false for destroyed ones too, so the cache is
				// refilled in that case.
				if(!go_) go_ = gameObject; return go_;
			}
		}
		
		public override Transform CachedTransform_ {
			get {
				if(!trans_) trans_ = transform; return trans_;
			}
		}
		#region  UI Component

		[SerializeField] UISprite icon_;

		public UISprite Icon_ 
		{
			get { return icon_; }
		}
		[SerializeField] UILabel musicName_;

		public UILabel MusicName_ 
		{
			get { return musicName_; }
		}
		[SerializeField] UILabel noteDataName_;

		public UILabel NoteDataName_ 
		{
			get { return noteDataName_; }
		}
		[SerializeField] UISprite selected_;

		public UISprite Selected_ 
		{
			get { return selected_; }
		}
		#endregion
		
		public override UnityEngine.Vector2 Size_ {
			get {
				return new UnityEngine.Vector2(700,383);
			}
		}
		
		/// <summary>
		/// Tap callback kept as data; this class never invokes it.
		/// </summary>
		public System.Action<DebugNoteDataCell> NormalTapAction_ {
			set;
			get;
		}




	}

}
