/*
 * On click, makes this cell's music the current selection and moves the highlight. The previously
 * selected index is reset to white before currentIndex_ is overwritten, and this button's default
 * color becomes red.
 */
using UnityEngine;

namespace Valdezo.Scene.Menu
{
	public class DebugMasterMusicCell : MonoBehaviour {
		[SerializeField] UILabel uilabel_;
		[SerializeField] UIButton uiButton_;
		public int musicId_ ;
		public int index_ ;
		public int musicResourceId_;
		public Valdezo.Scene.Menu.MenuSceneDisplay menuDisplay_;

		public void OnClick ()
		{
			Valdezo.Data.DataManager.InGamePrepareData.MusicId_ = musicId_;
			Valdezo.Scene.DanceScene.StageObject.StageManager.music_resource_id_ = musicResourceId_;
			menuDisplay_.ChangeMasterMusicCellColor(Valdezo.Scene.Menu.MenuSceneDisplay.currentIndex_,Color.white);
			Valdezo.Scene.Menu.MenuSceneDisplay.currentIndex_ = index_;
			uiButton_.defaultColor = Color.red;
		}
	}
}
