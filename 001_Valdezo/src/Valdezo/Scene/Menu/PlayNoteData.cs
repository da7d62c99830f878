/*
 * Value type for one drag-panel entry: music name, note data file name and a selected flag.
 * Equality and hashing use the two names only, so changing the flag with Set keeps an entry equal
 * to its earlier copy, as the tap handler needs.
 */
using System;

namespace Valdezo.Scene.Menu
{
	public struct PlayNoteData
	{
		#region Field
		
		public string musicName_;

		public string noteDataName_;

		public bool isSelected_;
		
		#endregion
		
		#region Property

		/// <summary>
		/// Empty-name value that callers compare against to mean nothing is selected.
		/// </summary>
		public static PlayNoteData init
		{
			get { return new PlayNoteData(string.Empty, string.Empty, false); }
		}
		
		#endregion
		
		#region Constructor
		
		public PlayNoteData(string musicName, string noteDataName, bool isSelected)
		{
			this.musicName_ = musicName;
			this.noteDataName_ = noteDataName;
			this.isSelected_ = isSelected;
		}
		
		#endregion

		public void Set(string musicName, string noteDataName, bool isSelected)
		{
			this.musicName_ = musicName;
			this.noteDataName_ = noteDataName;
			this.isSelected_ = isSelected;
		}
		
		/// <summary>
		/// Changes only the flag. Because this is a struct, a changed copy must be written back to
		/// its list.
		/// </summary>
		public void Set(bool isSelected)
		{
			this.isSelected_ = isSelected;
		}

		public override bool Equals(object other)
		{
			if (!(other is PlayNoteData))
				return false;
			
			var temp = (PlayNoteData)other;
			
			return musicName_.Equals(temp.musicName_) && noteDataName_.Equals(temp.noteDataName_);
		}
		
		public override int GetHashCode()
		{
			// Shift binds tighter than XOR: the music name hash XOR (note name hash << 2).
			return musicName_.GetHashCode() ^ noteDataName_.GetHashCode() << 2;
		}
		
		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}", "musicName : " + this.musicName_, "noteDataName : " + this.noteDataName_, "isSelected : " + this.isSelected_);
		}
	}
}
