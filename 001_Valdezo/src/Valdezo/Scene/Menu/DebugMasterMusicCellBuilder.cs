/*
 * Instantiates and activates a copy of the template cell and fills its DebugMasterMusicCell
 * fields. It writes a multi-line label with ids, name, vocal and dates, then parents the cell.
 */
using UnityEngine;
using System.Text;

namespace Valdezo.Scene.Menu
{
	public static class DebugMasterMusicCellBuilder
	{
		public static GameObject CreateCell( int index , MasterMusic masterMusic , GameObject originalCell, GameObject parent)
		{
			// The profile is matched by Music_id. When there is none, the Name line is left empty
			// and the Vocal line is omitted.
			MasterMusicProfile masterMusicProfile = Valdezo.Data.DataManager.MasterData.MasterMusicProfile.Find (x => x.Music_id == masterMusic.Music_id);
			GameObject cell  = GameObject.Instantiate( originalCell) as GameObject ;
			cell.SetActive(true);
			Valdezo.Scene.Menu.DebugMasterMusicCell musicCell= cell.GetComponent<Valdezo.Scene.Menu.DebugMasterMusicCell>();
			musicCell.musicId_ = masterMusic.Music_id;
			musicCell.index_ = index;
			musicCell.musicResourceId_ = masterMusic.Music_recouce_id;
			UILabel label = cell.GetComponent<UILabel>();
			StringBuilder sb = new StringBuilder();
			sb.Append("MusicId: ");
			sb.Append(masterMusic.Music_id.ToString());
			sb.Append("\n MusicResourceId: ");
			sb.Append(masterMusic.Music_recouce_id);
			sb.Append("\n Name: ");
			if(null != masterMusicProfile)
			{
				sb.Append(masterMusicProfile.Name);
				sb.Append("\n Vocal: ");
				sb.Append(masterMusicProfile.Vocal);
			}
			sb.Append("\n OpenTime: ");
			sb.Append(masterMusic.Open_date.ToString());
			sb.Append("\n releaseTime: ");
			sb.Append(masterMusic.Release_date.ToString());
			label.text = sb.ToString();
			// Passing false keeps the copy's local transform values under the new parent.
			cell.transform.SetParent(parent.transform,false);
			return cell;
		}
	}
}
