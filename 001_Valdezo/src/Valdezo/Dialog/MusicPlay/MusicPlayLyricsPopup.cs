/*
 * Opens a popup showing a song's artwork, element icon, title, credits, lyrics and the names of
 * girls listed as a good match for it. OpenDialog first opens the base dialog, then fills every
 * label from the given MusicSet. The good-match names come from GetGoodGirls, which walks three
 * master-data tables: the forte-avatar rows for the song, each row's avatar, and that avatar's
 * character. Closing runs whatever action was last passed to SetCloseAction.
 */
using Valdezo.Data;
using Valdezo.Scene.MusicSelect;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Valdezo.Dialog.MusicPlay {
	[DisallowMultipleComponent]
	public class MusicPlayLyricsPopup
		: BaseDialog
	{
		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public static readonly string PREFAB_PATH = @"Prefab/Dialog/Dialogs/PlayMusic/MusicPlayLyricsPopup";

		//--------------------------------------------
		// メンバー変数
		//--------------------------------------------
		// ジャケット絵
		[SerializeField]
		private GameObject MusicArtworkObj = null;
		// エレメント
		[SerializeField]
		private GameObject MusicElementObj = null;
		// 曲名
		[SerializeField]
		private GameObject TitleLabelObj = null;
		// 歌
		[SerializeField]
		private GameObject SongSingerLabelObj = null;
		// 作詞作曲者
		[SerializeField]
		private GameObject SongWriterLabelObj = null;
		// 相性の良いガールズ
		[SerializeField]
		private GameObject SongGirlsLabelObj = null;
		// 歌詞
		[SerializeField]
		private GameObject LyricsLabelObj = null;
		/// <summary>
		/// エレメントアイコンリソース名
		/// </summary>
		private static readonly string[] ELEMENT_ICON_SPRITE_NAME
			= new string[] {
				"SelectCenterGirl_AttributePink",
				"SelectCenterGirl_AttributeOrange",
				"SelectCenterGirl_AttributeYellow",
				"SelectCenterGirl_AttributeGreen",
				"SelectCenterGirl_AttributeBlue",
			};

		// 作詞作曲者テキスト
		private static readonly string MUSIC_COMPOSER_TEXT = @"作詞：{0}・作曲：{1}・編曲：{2}";
		// 歌テキスト
		private static readonly string MUSIC_VOCAL_TEXT = @"歌：{0}";
		
		//--------------------------------------------
		// その他
		//--------------------------------------------
		private string GetGoodGirls(int music_id)
		{
			// Starts empty, so a song with no matching rows or no named characters yields an empty
			// label.
			string goodGirlsString = string.Empty;
			
			var goodGirls 
				= DataManager.MasterData.MasterMusicForteAvatar.FindAll(
				      obj => obj.Music_id == music_id);
			
			if (goodGirls != null) {
				
				foreach (var mmfa in goodGirls) {
					
					// Each forte row's avatar id must exist in MasterAvatar, and that avatar's
					// character in MasterCharacter, because both results are dereferenced without
					// a check.
					var ma =
						DataManager.MasterData.MasterAvatar.Find(
							obj => obj.Avatar_id == mmfa.Avatar_id);
					
					var mc 
						= DataManager.MasterData.MasterCharacter.Find(
							obj => obj.Character_id == ma.Character_id);
					
					// Characters with an empty or null name are skipped and add no separator.
					if (!string.IsNullOrEmpty(mc.Character_name)) {
						// Every name is followed by the separator "、"; the trailing one is
						// stripped after the loop.
						goodGirlsString += mc.Character_name + "、";
					}
				}
				
				if (goodGirlsString.Length > 0) {
					// Drops the final character, the last separator: "A、B、" becomes "A、B".
					goodGirlsString = goodGirlsString.Remove(goodGirlsString.Length - 1);
				}
			}
			
			return goodGirlsString;
		}
		
		public void OpenDialog(
			Action complete
			, Action activated
			, MusicSet music
			, int difficulty
			, Texture artwork)
		{
			base.OpenDialog(complete, activated, true);
			
			// A null artwork leaves the texture already on the prefab in place.
			if (artwork != null) {
				MusicArtworkObj.GetComponent<UITexture>().mainTexture = artwork;
			}

			// category is one-based: 1 maps to index 0, the pink icon, and 5 maps to the blue one;
			// values outside 1 to 5 throw IndexOutOfRangeException.
			MusicElementObj.GetComponent<UISprite>().spriteName = ELEMENT_ICON_SPRITE_NAME[music.category - 1];
			
			TitleLabelObj.GetComponent<UILabel>().text = music.name;
			// Fills the credits template in lyricist, composer, arranger order.
			SongWriterLabelObj.GetComponent<UILabel>().text =string.Format(MUSIC_COMPOSER_TEXT, music.songwriter, music.composer, music.arranger);
			SongSingerLabelObj.GetComponent<UILabel>().text =string.Format(MUSIC_VOCAL_TEXT, music.vocal);
			SongGirlsLabelObj.GetComponent<UILabel>().text = GetGoodGirls(music.music_id);
			LyricsLabelObj.GetComponent<UILabel>().text = music.lyrics;
		}
		
		public void OnCloseButton()
		{
			// closeAction stays null unless SetCloseAction was called; the third argument requests
			// the close sound.
			CloseDialog(closeAction, null, true);
		}

		private Action closeAction;
		/// <summary>
		/// Calling it with no argument clears any earlier action.
		/// </summary>
		public void SetCloseAction(Action action = null){
			this.closeAction = action;
		}
	}
}
