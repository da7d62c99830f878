/*
 * Prepares voice data for in-game playback. The two CreateVoiceList overloads filter master line
 * lists by group, voice flag and open date against the game clock, and build a cue name for each
 * match. Character lines become SoundObjects registered with MainSoundManager; card lines become
 * SpeechSound records. PlayVoiceDirectorDataJugment holds fixed tables from avatar id to the
 * end-of-game entry used for a clear, a full combo and a game over. SoundContainer is a read-only
 * holder for a sound and its ids.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
namespace Sound
{
namespace PlayVoiceDirectorDataSetter
{
	#region class
	//LinesCharacterVoiceDataSetter
	public class LinesCharacterVoiceDataSetter
	{
		#region const
		#endregion

		#region field
		#endregion

		#region property
		#endregion

		#region constructor/destructor
		public LinesCharacterVoiceDataSetter(){}
		#endregion

		#region method
		/// <summary>
		/// Returns one inner list for each input list with at least one match. Null input lists and
		/// lists with no matches are dropped, so the outer indices need not match the input's.
		/// index_id defaults to 1.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<SoundObject>> CreateVoiceList(System.Collections.Generic.List<System.Collections.Generic.List<MasterLinesCharacter>> masterLinesCharacterList, int group_id, int index_id = 1)
		{
			System.Collections.Generic.List<System.Collections.Generic.List<SoundObject>> linesVoiceNameList = new System.Collections.Generic.List<System.Collections.Generic.List<SoundObject>>();
			
			System.Text.StringBuilder key = new System.Text.StringBuilder();
			
			int cnt1 = masterLinesCharacterList.Count;
			for(int i = 0 ; i < cnt1 ; ++i)
			{
				if(masterLinesCharacterList[i] == null) continue;
				
				// The game time is read once per inner list and used for every entry's open date
				// check.
				System.DateTime now = Valdezo.Data.DataManager.Instance.GetGameTime();
				System.Collections.Generic.List<MasterLinesCharacter> list = masterLinesCharacterList[i].FindAll(
					x => x.Lines_group_id == group_id && x.Lines_group_idx_id == index_id && x.Has_voice > 0 && x.Open_date <= now
				);
				
				if(list != null)
				{
					System.Collections.Generic.List<SoundObject> voiceList = new System.Collections.Generic.List<SoundObject>();
					int cnt2 = list.Count;
					for(int j = 0 ; j < cnt2 ; ++j)
					{
						// The cue name is vc_ followed by the character, group and index ids
						// joined by underscores. For example, ids 12, 3 and 1 give vc_12_3_1.
						key.Append("vc_");
						key.Append(list[j].Character_id);
						key.Append("_");
						key.Append(list[j].Lines_group_id);
						key.Append("_");
						key.Append(list[j].Lines_group_idx_id);
						
						SoundObject soundObject = new SoundObject();
						soundObject.cue_name = key.ToString();
						// SetInGameVoice is given the cue name, and its return value is kept as
						// the cue sheet index used later when playing.
						soundObject.cue_sheet_index = MainSoundManager.Instance_.SetInGameVoice(soundObject.cue_name);
						voiceList.Add(soundObject);
						
						// The builder is reused for every entry, so it must be emptied before the
						// next name is built.
						key.Length = 0; // clear
					}
					
					if(cnt2 > 0) linesVoiceNameList.Add(voiceList);
				}
			}
			
			// Length is already 0 here, so StringBuilder allows Capacity to be lowered to 0.
			key.Capacity = 0;
			
			return linesVoiceNameList;
		}
		
		/// <summary>
		/// Filters and drops empty results the same way as the character overload, with three
		/// differences. There is no index filter, the game time is read inside the predicate for
		/// each entry, and names start with vg_ and use the card group, group and index ids.
		/// Nothing is registered with the sound manager; the ids are copied into each SpeechSound.
		/// </summary>
		public static System.Collections.Generic.List<System.Collections.Generic.List<MainSoundManager.SpeechSound>> CreateVoiceList(System.Collections.Generic.List<System.Collections.Generic.List<MasterLinesCard>> masterLinesCardList, int group_id)
		{
			System.Collections.Generic.List<System.Collections.Generic.List<MainSoundManager.SpeechSound>> linesVoiceNameList = new System.Collections.Generic.List<System.Collections.Generic.List<MainSoundManager.SpeechSound>>();
			
			System.Text.StringBuilder key = new System.Text.StringBuilder();
			
			int cnt1 = masterLinesCardList.Count;
			for(int i = 0 ; i < cnt1 ; ++i)
			{
				if(masterLinesCardList[i] == null) continue;
				
				System.Collections.Generic.List<MasterLinesCard> list = masterLinesCardList[i].FindAll(
					x => x.Lines_group_id == group_id && x.Has_voice > 0 && x.Open_date <= Valdezo.Data.DataManager.Instance.GetGameTime()
				);
				
				if(list != null)
				{
					System.Collections.Generic.List<MainSoundManager.SpeechSound> voiceList = new System.Collections.Generic.List<MainSoundManager.SpeechSound>();
					int cnt2 = list.Count;
					for(int j = 0 ; j < cnt2 ; ++j)
					{
						key.Append("vg_");
						key.Append(list[j].Card_group_id);
						key.Append("_");
						key.Append(list[j].Lines_group_id);
						key.Append("_");
						key.Append(list[j].Lines_group_idx_id);
						
						MainSoundManager.SpeechSound speechSound = new MainSoundManager.SpeechSound();
						speechSound.CueName = key.ToString();
						speechSound.CardGroupID = list[j].Card_group_id;
						speechSound.LinesGroupID = list[j].Lines_group_id;
						speechSound.LinesGroupIdxID = list[j].Lines_group_idx_id;
						voiceList.Add(speechSound);
						
						key.Length = 0; // clear
					}
					
					if(cnt2 > 0) linesVoiceNameList.Add(voiceList);
				}
			}
			
			key.Capacity = 0;
			
			return linesVoiceNameList;
		}
		#endregion
	}
	#endregion
	
	#region class
	/// <summary>
	/// Cannot change after construction. The setters are private and the constructor is internal,
	/// so only code in this assembly can create one.
	/// </summary>
	public class SoundContainer
	{
		public SoundObject soundObject
		{
			get; private set;	
		}
		
		public string card_id
		{
			get; private set;	
		}
		
		public string group_id
		{
			get; private set;	
		}
		
		public string group_id_idx
		{
			get; private set;	
		}
		
		internal SoundContainer(SoundObject soundObject, string card_id, string group_id, string group_id_idx)
		{
			this.soundObject = soundObject;
			this.card_id = card_id;
			this.group_id = group_id;
			this.group_id_idx = group_id_idx;
		}
	}
	#endregion
	
	#region class
	// PlayVoiceDirectorのデータ取得に関わる判定を集めたクラス。
	public static class PlayVoiceDirectorDataJugment
	{
		#region const
		#endregion

		#region field
		#endregion

		#region property
		#endregion

		#region constructor/destructor
		#endregion

		#region method
		/// <summary>
		/// Picks the clear entry each avatar uses. Avatars 1, 6 and 13 take index 2; 3, 4, 12 and
		/// 15 take index 1; 2, 5, 7 and every unlisted id take index 0.
		/// </summary>
		public static global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation GetGameClearInfomation(System.Collections.Generic.List<global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> clearEndInfomationList, int masterAvatarId)
		{
			int index = 0;
			
			if( masterAvatarId == 1 )
			{
				index = 2;
			}
			else if( masterAvatarId == 2 )
			{
				index = 0;
			}
			else if( masterAvatarId == 3 )
			{
				index = 1;
			}
			else if( masterAvatarId == 4 )
			{
				index = 1;
			}
			else if( masterAvatarId == 5 )
			{
				index = 0;
			}
			else if( masterAvatarId == 6 )
			{
				index = 2;
			}
			else if( masterAvatarId == 7 )
			{
				index = 0;
			}
			else if( masterAvatarId == 12 )
			{
				index = 1;
			}
			else if( masterAvatarId == 13 )
			{
				index = 2;
			}
			else if( masterAvatarId == 15 )
			{
				index = 1;
			}
			
			// An index past the end of the list returns a new empty entry instead of throwing. For
			// example, avatar 4 with a one-entry list gets the new entry.
			if( index < 0 || index >= clearEndInfomationList.Count )
			{
				return new global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation();
			}
			
			return clearEndInfomationList[ index ];
		}
		
		/// <summary>
		/// Each listed avatar has a fixed list and position, used only if that list is long enough;
		/// for example, avatar 5 needs at least three hard entries. Otherwise, and for unlisted
		/// avatars, the first easy entry is used, or a new empty entry if the easy list is empty.
		/// </summary>
		public static global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation GetGameFullComboClearInfomation(System.Collections.Generic.List<global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> fullComboClearEndInfomationList, 
																													System.Collections.Generic.List<global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> fullComboEasyEndInfomationList, 
																													System.Collections.Generic.List<global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> fullComboHardEndInfomationList, 
																													System.Collections.Generic.List<global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> fullComboExpertInfomationList, 
																													int masterAvatarId, 
																													global::Valdezo.Utility.Difficulty difficulty)
		{
			
			// フルコンボVoice
			if( masterAvatarId == 1 && fullComboHardEndInfomationList.Count > 0 )
			{
				return fullComboHardEndInfomationList[ 0 ];
			}
			else if( masterAvatarId == 2 && fullComboExpertInfomationList.Count > 0 )
			{
				return fullComboExpertInfomationList[ 0 ];
			}
			else if( masterAvatarId == 3 && fullComboExpertInfomationList.Count > 0 )
			{
				return fullComboExpertInfomationList[ 0 ];
			}
			else if( masterAvatarId == 4 && fullComboHardEndInfomationList.Count > 1 )
			{
				return fullComboHardEndInfomationList[ 1 ];
			}
			else if( masterAvatarId == 5 && fullComboHardEndInfomationList.Count > 2 )
			{
				return fullComboHardEndInfomationList[ 2 ];
			}
			else if( masterAvatarId == 6 && fullComboExpertInfomationList.Count > 1 )
			{
				return fullComboExpertInfomationList[ 1 ];
			}
			else if( masterAvatarId == 7 && fullComboEasyEndInfomationList.Count > 2 )
			{
				return fullComboEasyEndInfomationList[ 2 ];
			}
			else if( masterAvatarId == 12 && fullComboEasyEndInfomationList.Count > 1 )
			{
				return fullComboEasyEndInfomationList[ 1 ];
			}
			else if( masterAvatarId == 13 && fullComboEasyEndInfomationList.Count > 0 )
			{
				return fullComboEasyEndInfomationList[ 0 ];
			}
			else if( masterAvatarId == 15 && fullComboEasyEndInfomationList.Count > 2 )
			{
				return fullComboEasyEndInfomationList[ 2 ];
			}
			
			// フルコンボVoiceが見つからなかったときは、フルコンボEasyのVoice見ましょう。
			if( fullComboEasyEndInfomationList.Count <= 0 ) { return new global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation(); }
			return fullComboEasyEndInfomationList[ 0 ];
		}
		
		/// <summary>
		/// Avatars 1 through 6 get the hp0VoiceName argument. Avatars 7, 12, 13, 15 and every other
		/// id get gameOverDecidedVoiceName.
		/// </summary>
		public static global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation GetGameOverGameEndInfomation(global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation hp0VoiceName, 
																													global::Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation gameOverDecidedVoiceName, 
																													int masterAvatarId)
		{
			if( masterAvatarId == 1 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 2 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 3 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 4 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 5 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 6 )
			{
				return hp0VoiceName;
			}
			else if( masterAvatarId == 7 )
			{
				return gameOverDecidedVoiceName;
			}
			else if( masterAvatarId == 12 )
			{
				return gameOverDecidedVoiceName;
			}
			else if( masterAvatarId == 13 )
			{
				return gameOverDecidedVoiceName;
			}
			else if( masterAvatarId == 15 )
			{
				return gameOverDecidedVoiceName;
			}
			
			return gameOverDecidedVoiceName;
		
		}
		#endregion
	}
	#endregion
}
}
}
}
}
