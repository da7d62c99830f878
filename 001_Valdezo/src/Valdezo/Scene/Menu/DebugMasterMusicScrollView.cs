/*
 * On Start, builds one debug cell per MasterMusic row under this object; each cell's index is its
 * list position. It then sets the font on each label.
 */
using UnityEngine;
using System.Collections.Generic; 
namespace Valdezo.Scene.Menu
{
	public class DebugMasterMusicScrollView : MonoBehaviour {
		[SerializeField] UIScrollView scrollView_;
		[SerializeField] UIGrid grid_;
		[SerializeField] Font useFont_;
		[SerializeField] GameObject originalCell_;
		public List<GameObject> musicObjList_ = new List<GameObject>();

		// Use this for initialization
		void Start ()
		{
			CreateScrollView ();
		}
	
		private void CreateScrollView()
		{
			var list = Valdezo.Data.DataManager.MasterData.MasterMusic;
			var length = list.Count;
			for(var i = 0;i < length;i ++)
			{
				musicObjList_.Add(DebugMasterMusicCellBuilder.CreateCell(i,list[i] ,originalCell_,this.gameObject));
				// Index i is the cell just added, since the list is filled one cell per iteration
				// from empty.
				musicObjList_[i].GetComponent<UILabel>().trueTypeFont = useFont_;
			}
		}
	}
}
