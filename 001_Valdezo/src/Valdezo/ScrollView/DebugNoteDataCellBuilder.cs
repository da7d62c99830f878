/*
 * The extension SetInfo copies the note data name into the label and shows the selected sprite
 * according to isSelected_; PlayNoteData_ must be set first.
 */
namespace Valdezo.ScrollView
{
	public static class DebugNoteDataCellBuilder {
		
		public static void SetInfo(this Valdezo.Scene.Menu.DebugNoteDataCell cell)
		{
			cell.SetNoteDataName();

			cell.SetSelected ();

		}
		
		static void SetNoteDataName(this Valdezo.Scene.Menu.DebugNoteDataCell cell)
		{
			cell.NoteDataName_.text = cell.PlayNoteData_.noteDataName_;
		}

		static void SetSelected(this Valdezo.Scene.Menu.DebugNoteDataCell cell)
		{
			cell.Selected_.cachedGameObject.SetActive(cell.PlayNoteData_.isSelected_);
		}

	}

}
