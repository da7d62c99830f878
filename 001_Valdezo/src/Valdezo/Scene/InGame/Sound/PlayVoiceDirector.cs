/*
 * Builds, once per play session, every voice cue that can sound during a song: combo and enter
 * voices from the avatar's and deck cards' lines data, three call-out cues per card slot, the
 * avatar's appeal and continue cues, a skill cue for each of the left and right costumes, and
 * end-of-game entries sorted by type. Initialize must run first and in its own order: it makes
 * nine null slots, fills them from the deck and guest, builds the combo lists from those slots,
 * then creates the appeal cues before the costume step, because the costume step returns those
 * same objects. The getters then pick one cue at random. Most picks favour the first inner list.
 * ReleaseData resets the flag and empties the character, combo and end-of-game lists.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.Scene.InGame.Sound.PlayVoiceDirectorDataSetter;
using Valdezo.Debug;
using GameEndInfomation = Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation;

namespace Valdezo.Scene.InGame.Sound
{
	public class PlayVoiceDirector
	{
		#region Override ObjectMethods

		/// <summary>
		/// Builds a debug string. The four appeal cues are null-checked and print their cue_name,
		/// the two game-over entries print voiceString_, and the costume skill cues go through
		/// String.Format's own formatting. After that comes one line per end-of-game list, with its
		/// entries' voiceString_ values separated by spaces.
		/// </summary>
		public override System.String ToString()
		{
			String str = String.Format("[PlayVoiceDirector: healingAppealVoiceName_={0}, scoreAppealVoiceName_={1}, loseAppealVoiceName_={2}, continueVoiceName_={3}, hp0VoiceName_={4}, gameOverDecidedVoiceName_={5}, leftCostumeSkillVoiceName_={6}, rightCostumeSkillVoiceName_={7}]",
			                           	healingAppealVoiceName_ != null ? healingAppealVoiceName_.cue_name : null,
			                           	scoreAppealVoiceName_ != null ? scoreAppealVoiceName_.cue_name : null,
			                           	loseAppealVoiceName_ != null ? loseAppealVoiceName_.cue_name : null,
			                           	continueVoiceName_ != null ? continueVoiceName_.cue_name : null,
			                           	hp0VoiceName_.voiceString_,
			                           	gameOverDecidedVoiceName_.voiceString_,
			                           	leftCostumeSkillVoiceName_, rightCostumeSkillVoiceName_);

			str += "\nclearVoice: ";
			foreach(var data in clearVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nclearSerifVoiceNameList_: ";
			foreach(var data in clearSerifVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nfullComboClearVoiceNameList_: ";
			foreach(var data in fullComboClearVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nfullComboClearVoiceNameList_: ";
			foreach(var data in fullComboClearVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nfullComboEasyVoiceNameList_: ";
			foreach(var data in fullComboEasyVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nfullComboHardVoiceNameList_: ";
			foreach(var data in fullComboHardVoiceNameList_)
			{
				str += " " + data.voiceString_;
			}

			str += "\nfullComboExpertVoiceName_: ";
			foreach(var data in fullComboExpertVoiceName_)
			{
				str += " " + data.voiceString_;
			}

			return str;
		}

		#endregion

		#region Property.

		/// <summary>
		/// The instance is created on first access and reused by every later call, so data from the
		/// previous Initialize stays until ReleaseData or the next Initialize replaces it.
		/// </summary>
		public static PlayVoiceDirector Instatnce
		{
			get
			{
				if(instance_ == null)
				{
					instance_ = new PlayVoiceDirector();
				}

				return instance_;
			}
		}

		#endregion

		#region Method

		public void Initialize(PlayerAvatarInfo playerAvatarInfo, Utility.Difficulty diffculty, List<GameEndInfomation.InGameEndInfomation> allGameEndInfomationList, List<string> deckPlayerCardIdList)
		{
			// The flag is set before any lookup runs, so it reads true even if a later step in
			// this method throws.
			isInitialize_=true;

			this.masterAvatarId_ = playerAvatarInfo.MasterAvatar.Avatar_id;
			this.difficulty_ = diffculty;

			// Both slot lists are emptied and refilled with nine nulls, so the indexed assignments
			// below can write any slot 0 to 8. Slots with no source stay null.
			masterLineCharacterList_.Clear();
			masterLinesCardList_.Clear();

			for(int i=0; i<9; ++i)
			{
				masterLinesCardList_.Add(null);
				masterLineCharacterList_.Add(null);
			}

			// Only indices 0 to 7 get a fresh SoundObject, matching the position constants 0 to 7.
			// Index 8 of each call-out array stays null.
			for(int i=0; i<8; ++i)
			{
				healingCallOutArray_[i]  = new SoundObject();
				scoreCallOutArray_[i]    = new SoundObject();
				loseCallOutArray_[i]     = new SoundObject();
			}

			// Character slot 0 holds the avatar. The deck and guest cards fill slots 1 to 8 in
			// InitializeCardInfoList, which must run before InitializeCharacterVoiceList reads the
			// slots.
			masterLineCharacterList_[AVATAR_POSITION] = playerAvatarInfo.PlayerCharacterInfo.MasterLinesCharacter;

			//アシストなどのカードの設定
			InitializeCardInfoList(deckPlayerCardIdList);

			InitializeCharacterVoiceList();


			//アピールボイスの設定
			healingAppealVoiceName_ = CreateAvatarVoiceName("106", 1, 0);
			scoreAppealVoiceName_ = CreateAvatarVoiceName("107", 1, 0);
			loseAppealVoiceName_ = CreateAvatarVoiceName("108", 1, 0);
			continueVoiceName_ = CreateAvatarVoiceName("109", 1, 0);


			//Gameの終わりボイスの設定
			InitlaizeGameEndInfomationList(allGameEndInfomationList);

			//コスチュームスキルの取得
			PlayerCostumeInfo leftPlayerCostumeInfo = FindData.GetPlayerCostumeInfo(Data.DataManager.InGamePrepareData.LeftPlayerCostumeId_);

			//チュートリアル用のコスチュームの変更を行う
			if(Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished)
			{
				Int32 masterCostumeId = 200000101;
				var tempCostume = FindData.GetMasterCostume(masterCostumeId);

				leftPlayerCostumeInfo = new PlayerCostumeInfo();

				leftPlayerCostumeInfo.CostumeInfo = new CostumeInfo(null);
				leftPlayerCostumeInfo.CostumeInfo.BlowSkillLevel = 1;
				leftPlayerCostumeInfo.MasterCostume = tempCostume;

				var masterCostumeSkill = FindData.GetMasterCostumeSkill(masterCostumeId);
				leftPlayerCostumeInfo.MasterCostumeSkill = masterCostumeSkill;
			}

			//コスチュームスキルがnullチェック

			if(leftPlayerCostumeInfo != null)
			{
				int blowSkillId = leftPlayerCostumeInfo.MasterCostumeSkill.Blow_skill_id;
				var blowSkill = FindData.GetMasterBlowSkill(blowSkillId, leftPlayerCostumeInfo.CostumeInfo.BlowSkillLevel);

				// A missing blow skill, or a blow type that GetSkillVoiceName does not map, leaves
				// this side with no costume skill cue.
				if(blowSkill != null)
				{
					var blowType = BlowTypeConverter.ConvertBlowTypeFromInt(blowSkill.Type_id);
					leftCostumeSkillVoiceName_ = GetSkillVoiceName(blowType);
				}
				else
				{
					leftCostumeSkillVoiceName_ = null;
				}
			}
			else
			{
				leftCostumeSkillVoiceName_ = null;
			}

			// The right costume goes through the same steps as the left: tutorial replacement with
			// a second fixed master costume, then blow skill lookup and cue choice.
			PlayerCostumeInfo rightPlayerCostumeInfo = FindData.GetPlayerCostumeInfo(Data.DataManager.InGamePrepareData.RightPlayerCostumeId_);

			//チュートリアル用のコスチュームの変更を行う
			if(Valdezo.Data.DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished)
			{
				Int32 masterCostumeId = 200000102;
				var tempCostume = FindData.GetMasterCostume(masterCostumeId);

				rightPlayerCostumeInfo = new PlayerCostumeInfo();

				rightPlayerCostumeInfo.CostumeInfo = new CostumeInfo(null);
				rightPlayerCostumeInfo.CostumeInfo.BlowSkillLevel = 1;
				rightPlayerCostumeInfo.MasterCostume = tempCostume;

				var masterCostumeSkill = FindData.GetMasterCostumeSkill(masterCostumeId);
				rightPlayerCostumeInfo.MasterCostumeSkill = masterCostumeSkill;
			}

			if(rightPlayerCostumeInfo != null)
			{
				int blowSkillId = rightPlayerCostumeInfo.MasterCostumeSkill.Blow_skill_id;
				var blowSkill = FindData.GetMasterBlowSkill(blowSkillId, rightPlayerCostumeInfo.CostumeInfo.BlowSkillLevel);

				if(blowSkill != null)
				{
					var blowType = BlowTypeConverter.ConvertBlowTypeFromInt(blowSkill.Type_id);
					rightCostumeSkillVoiceName_ = GetSkillVoiceName(blowType);
				}
				else
				{
					rightCostumeSkillVoiceName_ = null;
				}
			}
			else
			{
				rightCostumeSkillVoiceName_ = null;
			}
			
		}

		/// <summary>
		/// Only the flag and the listed lists are reset. The lines-card slots, call-out arrays,
		/// enter voices, appeal cues, costume cues and game-over entries keep their values until
		/// the next Initialize rebuilds them.
		/// </summary>
		public void ReleaseData()
		{
			isInitialize_=false;
			if(masterLineCharacterList_ != null)masterLineCharacterList_.Clear();
			if(combo10VoiceList_ != null)combo10VoiceList_.Clear();
			if(combo20VoiceList_ != null)combo20VoiceList_.Clear();
			if(combo30VoiceList_ != null)combo30VoiceList_.Clear();
			if(combo40VoiceList_ != null)combo40VoiceList_.Clear();
			if(combo50VoiceList_ != null)combo50VoiceList_.Clear();
			if(combo100VoiceList_ != null)combo100VoiceList_.Clear();
			if(combo200VoiceList_ != null)combo200VoiceList_.Clear();
			if(combo300VoiceList_ != null)combo300VoiceList_.Clear();
			if(comboFailVoiceList_ != null)comboFailVoiceList_.Clear();
			if(comboNearDeathInVoiceList_ != null)comboNearDeathInVoiceList_.Clear();
			if(clearVoiceNameList_ != null)clearVoiceNameList_.Clear();
			if(clearSerifVoiceNameList_ != null)clearSerifVoiceNameList_.Clear();
			if(fullComboClearVoiceNameList_ != null)fullComboClearVoiceNameList_.Clear();
			if(fullComboEasyVoiceNameList_ != null)fullComboEasyVoiceNameList_.Clear();
			if(fullComboHardVoiceNameList_ != null)fullComboHardVoiceNameList_.Clear();
			if(fullComboExpertVoiceName_ != null)fullComboExpertVoiceName_.Clear();
		}

		///<summary>
		///ゲーム終了時に流す. クリア時
		///</summary>
		public GameEndInfomation.InGameEndInfomation GetClearGameEndInfomation()
		{
			// The ClearSerif entries and the avatar id are handed to PlayVoiceDirectorDataJugment,
			// which picks the entry to play.
			return PlayVoiceDirectorDataJugment.GetGameClearInfomation(clearSerifVoiceNameList_, masterAvatarId_);
		}

		///<summary>
		///ゲーム終了時に流す. FullComboクリア時
		///</summary>
		public GameEndInfomation.InGameEndInfomation GetFullComboGameEndInfomation()
		{
			// All four full-combo lists, the avatar id and the difficulty stored by Initialize are
			// passed on, so the helper can choose by difficulty.
			return PlayVoiceDirectorDataJugment.GetGameFullComboClearInfomation(fullComboClearVoiceNameList_, fullComboEasyVoiceNameList_, fullComboHardVoiceNameList_, fullComboExpertVoiceName_, masterAvatarId_, difficulty_);
		}

		///<summary>
		///ゲーム終了時に流す. ゲームオーバー時
		///</summary>
		public GameEndInfomation.InGameEndInfomation GetGameOverGameEndInfomation()
		{
			// The last GameOver entry and the last GameOverSerif entry found during Initialize are
			// passed on.
			return PlayVoiceDirectorDataJugment.GetGameOverGameEndInfomation(hp0VoiceName_, gameOverDecidedVoiceName_, masterAvatarId_);
		}

		/// <summary>
		/// Returns null before Initialize, when no slot has an enter voice, or when the chosen
		/// inner list is empty.
		/// </summary>
		public MainSoundManager.SpeechSound GetInGameEnterVoiceName()
		{
			if(InGameEnterVoiceList_ == null) return null;
			if(InGameEnterVoiceList_.Count <= 0) return null;

			// Random.Range with int arguments excludes the upper bound, so with 3 inner lists the
			// index is 0, 1 or 2 with equal chance.
			var index = UnityEngine.Random.Range(0, InGameEnterVoiceList_.Count);

			if(InGameEnterVoiceList_[index].Count <= 0) return null;

			return InGameEnterVoiceList_[index][0];
		}
		
		#region Combo Voice


		///<summary>
		///10combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo10VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo10VoiceList_);
		}

		///<summary>
		///20combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo20VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo20VoiceList_);
		}
		
		///<summary>
		///30combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo30VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo30VoiceList_);
		}
		
		///<summary>
		///40combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo40VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo40VoiceList_);
		}
		
		///<summary>
		///50combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo50VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo50VoiceList_);
		}
		
		///<summary>
		///100combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo100VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo100VoiceList_);
		}
		
		///<summary>
		///200combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo200VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo200VoiceList_);
		}
		
		///<summary>
		///300combo時に流すキャラクターボイス
		///</summary>
		public SoundObject GetCombo300VoiceName()
		{
			return getCharacterComboVoiceSoundObject(combo300VoiceList_);
		}
		
		///<summary>
		///失敗時に流すキャラクターボイス
		///</summary>
		public SoundObject GetComboFailVoiceName()
		{
			return getCharacterComboVoiceSoundObject(comboFailVoiceList_);
		}
		
		///<summary>
		///PerfectかMiss_Recovery時に流すキャラクターボイス
		///</summary>
		public SoundObject GetComboNearDeathVoiceName()
		{
			return getCharacterComboVoiceSoundObject(comboNearDeathInVoiceList_);
		}
		#endregion


		/// <summary>
		/// Picks one inner list through the weighted index and returns its first SoundObject. An
		/// empty outer or inner list logs a warning and gives null, so callers must handle a null
		/// cue.
		/// </summary>
		private SoundObject getCharacterComboVoiceSoundObject(List<List<SoundObject>> targetList)
		{
			if(targetList == null)
			{
				Log.Warning("targetList is Null");
				return null;
			}

			var index =GetIndexToPlayCharacterVoice(targetList.Count);

			if(index < 0 || targetList == null)
			{
				Log.Warning("targetList is Empty");
				return null;
			}
			if(targetList[index].Count <= 0)
			{
				Log.Warning("targetList is Empty");
				return null;
			} 

			return targetList[index][0];
		}

		///<summary>
		///dataの参照を作りたいがためにstaticではない
		///</summary>
		public SoundObject CreateAvatarVoiceName(String voiceCodeStr, int categroy, int index = 0 )
		{
			//va_71_300_1_0

			stringBuilder_.Append("va_");
			// The name has the form "va_{avatar}_{code}_{category}_{index}". For avatar 71 and
			// code "109" with category 1 and index 0, this gives "va_71_109_1_0".
			stringBuilder_.AppendFormat("{0}_{1}_{2}_{3}", masterAvatarId_.ToString(), voiceCodeStr, categroy, index);

			var str = stringBuilder_.ToString();
			var value = new SoundObject();

			value.cue_name = str;
			// The name is registered with the sound manager, and the returned value is stored as
			// this cue's sheet index.
			value.cue_sheet_index  = MainSoundManager.Instance_.SetInGameVoice(str);


			// The builder is a shared field, so it must be emptied here. Without this, the next
			// name built would start with this one's text.
			stringBuilder_.Length = 0;
			stringBuilder_.Capacity = 0;

			return value;
		}

		///<summary>
		///dataの参照を作りたいがためにstaticではない
		///</summary>
		public String CreateCardVoiceName( int cardGroupId, int cardVoiceGroupId, int index, out int cue_sheet_index)
		{
			// The name has the form "vg_{group}_{voiceGroup}_{index}". Card group 1200, voice
			// group 16 and index 1 give "vg_1200_16_1". The builder is emptied before the name is
			// registered, and the sheet index comes back through the out parameter.
			stringBuilder_.Append("vg_");
			stringBuilder_.AppendFormat("{0}_{1}_{2}", cardGroupId, cardVoiceGroupId, index);
			
			var value = stringBuilder_.ToString();

			stringBuilder_.Length = 0;
			stringBuilder_.Capacity = 0;

			cue_sheet_index = MainSoundManager.Instance_.SetInGameVoice(value);

			return value;
		}

		#endregion

		#region private method.

		

		///<summary>
		///受け取ったリストの数をもとに、
		///再生するキャラクターボイスのインデックスを返す
		///</summary>
		private int GetIndexToPlayCharacterVoice(int listCount)
		{
			// An empty list gives -1, which the caller treats as empty. One list always gives 0.
			if(listCount <= 0)
			{
				return -1;
			}

			if(listCount <= 1)
			{
				return 0;
			}

			// Random.value lies between 0 and 1 inclusive. At or below 0.4, the first list is
			// chosen, so it has a 40% chance.
			var random = UnityEngine.Random.value;

			if( random <= 0.4f)
			{
				return 0;
			}

			var oneNums = listCount - 1;

			// The remaining range (0.4, 1] is stretched to (0, 1] and split evenly over indices 1
			// to count-1. With count 3 and a draw of 0.7, the value becomes 0.5, and 1/2 >= 0.5
			// returns 1. A draw of 0.9 becomes 0.833, which fails 0.5 and passes 1.0, returning 2.
			random -= 0.4f;
			random/=(1 - 0.4f);

			for(int i=0; i<oneNums; ++i)
			{
				var levelDividingNum = (float)(i+1) / oneNums;
				if(levelDividingNum >= random)
				{
					return i+1;
				}
			}

			// This return is reached only if float rounding keeps every step just below the scaled
			// value. It gives the last index.
			return listCount-1;
		}


		///<summary>
		///SkillSheetから、対応したAppealVoiceを返す
		///</summary>
		private SoundObject GetSkillVoiceName(BlowType value)
		{
			// Heal and Protect map to the healing appeal cue. PerfectScoreUp and ScoreUp map to
			// the score cue. The three RecognizeUp sizes map to the lose cue. Any other type gives
			// null.
			if(value == BlowType.Heal || value == BlowType.Protect)
			{
				return healingAppealVoiceName_;
			} 
			else if(value == BlowType.PerfectScoreUp || value == BlowType.ScoreUp)
			{
				return scoreAppealVoiceName_;
			}
			else if(value == BlowType.RecognizeUpLarge || value == BlowType.RecognizeUpMiddle || value == BlowType.RecognizeUpSmall)
			{
				return loseAppealVoiceName_;
			}
			return null;
		}

		//GameEndInfomation系のListの初期化とセット
		private void InitlaizeGameEndInfomationList(List<Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> allGameEndInfomationList)
		{
			// Each entry goes into the list for its gameEndType_. For GameOver and GameOverSerif,
			// a later entry overwrites an earlier one, so the last one wins. Entries of any other
			// type are skipped.
			int length = allGameEndInfomationList.Count;
			for(int i = 0;i<length ;++i)
			{
				//Clear
				if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.Clear 	)
				{
					clearVoiceNameList_.Add(allGameEndInfomationList[i]);
				}
				//Clearセリフ
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.ClearSerif 	)
				{
					clearSerifVoiceNameList_.Add(allGameEndInfomationList[i]);
				}
				//FullComboクリア
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.FullComboCleaer 	)
				{
					fullComboClearVoiceNameList_.Add(allGameEndInfomationList[i]);
				}
				//FullComboクリア_簡単
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.FullComboEasyClear 	)
				{
					fullComboEasyVoiceNameList_.Add(allGameEndInfomationList[i]);
				}
				//FullComboクリア_難しい
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.FullComboHardClear 	)
				{
					fullComboHardVoiceNameList_.Add(allGameEndInfomationList[i]);
				}
				//FullComboクリア_超難しい
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.FullComboExpertClear 	)
				{
					fullComboExpertVoiceName_.Add(allGameEndInfomationList[i]);
				}
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.GameOver 	)
				{
					hp0VoiceName_ = allGameEndInfomationList[i];
				}
				else if( allGameEndInfomationList[i].gameEndType_ == GameEndInfomation.GameEndInfomationType.GameOverSerif 	)
				{
					gameOverDecidedVoiceName_ = allGameEndInfomationList[i];
				}
			}
		}
		

		private void InitializeCardInfoList(List<string> deckPlayerCardIdList)
		{
			// With no master avatar, every card slot stays null and the call-out arrays keep
			// SoundObjects with no cue name set.
			var masterAvatar = FindData.GetMasterAvatar(masterAvatarId_);

			if(masterAvatar == null)
			{
				return;
			}

			var stageGuestInfo = DataManager.InGamePrepareData.StageGuestInfo_;

			var allMasterLinesCardList = DataManager.MasterData.MasterLinesCard;

		
			//ゲスト用
			{
				//ゲストのサポートカードのマスターを使う
				MasterCard targetAssistMasterCard = FindData.GetMasterCard(stageGuestInfo.SupportCardInfo.CardId);

				// This variable receives the sheet index returned through the out parameter of
				// CreateCardVoiceName. The same variable is reused for all three call-outs.
				int position = 0;

				//限定以上に
				var assistLinesCards = isNormalRarityCardSeries(targetAssistMasterCard)    ?    null    :    allMasterLinesCardList.FindAll(x=>x.Card_group_id == targetAssistMasterCard.Group_id && x.Has_voice > 0);

				// A card for which isNormalRarityCardSeries returns true gets no lines. Otherwise
				// every master lines card in the same card group with Has_voice above 0 is
				// collected.
				masterLinesCardList_[PARTNER_CARD_POSITION] = assistLinesCards;
				// The guest's character goes into character slot 5. Its lines-card slot uses
				// PARTNER_CARD_POSITION, which is 4.
				masterLineCharacterList_[5] = isNormalRarityCardSeries(targetAssistMasterCard)     ?    null 	:    FindData.GetMasterLinesCharacter(targetAssistMasterCard.Character_id, true);

				// Voice groups 16, 17 and 18 give the healing, score and lose call-outs. Unlike
				// the lines, these are set whatever the card's rarity.
				healingCallOutArray_[PARTNER_CARD_POSITION].cue_name = CreateCardVoiceName(targetAssistMasterCard.Group_id, 16, 					MIN_LEVEL_VOICE_INDEX, out position);
				healingCallOutArray_[PARTNER_CARD_POSITION].cue_sheet_index= position;

				scoreCallOutArray_[PARTNER_CARD_POSITION].cue_name = CreateCardVoiceName(targetAssistMasterCard.Group_id, 17, 						MIN_LEVEL_VOICE_INDEX, out position);
				scoreCallOutArray_[PARTNER_CARD_POSITION].cue_sheet_index = position;

				loseCallOutArray_[PARTNER_CARD_POSITION].cue_name = CreateCardVoiceName(targetAssistMasterCard.Group_id, 18, 					MIN_LEVEL_VOICE_INDEX, out position);
				loseCallOutArray_[PARTNER_CARD_POSITION].cue_sheet_index = position;
			}

			var playerCardInfoList = DataManager.PlayerData.CardList;


			// There is one flag per deck slot, so each slot is filled only by the first matching
			// player card. deckPlayerCardIdList is read up to index 6, so it needs at least seven
			// entries. Because of the else-if chain, one player card fills at most one slot, and a
			// second deck slot with the same id stays unset.
			bool is1paiDataSet = false;
			bool is2paiDataSet = false;
			bool is3paiDataSet = false;

			bool is4paiDataSet = false;
			bool is5paiDataSet = false;
			bool is6paiDataSet = false;

			bool is7paiDataSet = false;

			for(int i=0,l=playerCardInfoList.Count; i<l; ++i)
			{
				var playerCardId = playerCardInfoList[i].CardInfo.PlayerCardId;

				var playerCardInfo = playerCardInfoList[i];

				if(!is1paiDataSet && deckPlayerCardIdList[0] == playerCardId) 
				{
					// The first deck card goes to lines-card slot 3 (FRIST_CARD_POSITION) and
					// call-out slot 3. Its character goes to slot 4, so the two slot lists do not
					// share indices.
					masterLinesCardList_[FRIST_CARD_POSITION] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[4] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null 	: 	FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(FRIST_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is1paiDataSet = true;
				}
				//2枚目のデッキカードのデータを取得する
				else if(!is2paiDataSet && deckPlayerCardIdList[1] == playerCardId) 
				{
					// Deck cards 2 to 4 use lines-card slots 0 to 2 and character slots 1 to 3.
					masterLinesCardList_[SECOND_POSITION] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[1] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null 	: 	FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(SECOND_POSITION, playerCardInfo.MasterCard.Group_id);

					is2paiDataSet = true;
				}
				//3枚目のデッキカードのデータを取得する
				else if(!is3paiDataSet && deckPlayerCardIdList[2] == playerCardId) 
				{
					masterLinesCardList_[THIRD_CARD_POSITION] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[2] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null : 	FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(THIRD_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is3paiDataSet = true;
				}
				//4枚目のデッキカードのデータの取得する
				else if(!is4paiDataSet &&  deckPlayerCardIdList[3] == playerCardId) 
				{                     
					masterLinesCardList_[FORTH_CARD_POSITION] = playerCardInfo.MasterLinesCard;                          
					                                               
					masterLineCharacterList_[3] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null : FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(FORTH_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is4paiDataSet = true;
				}
				else if(!is5paiDataSet && deckPlayerCardIdList[4] == playerCardId) 
				{
					// Deck cards 5 to 7 use lines-card and call-out slots 5 to 7 and character
					// slots 6 to 8.
					masterLinesCardList_[5] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[6] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null : FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(FITH_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is5paiDataSet = true;
				}
				else if(!is6paiDataSet && deckPlayerCardIdList[5] == playerCardId) 
				{
					masterLinesCardList_[6] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[7] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null :  FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(SIX_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is6paiDataSet = true;
				}
				else if(!is7paiDataSet && deckPlayerCardIdList[6] == playerCardId) 
				{
					masterLinesCardList_[7] = playerCardInfo.MasterLinesCard;

					masterLineCharacterList_[8] = isNormalRarityCardSeries(playerCardInfo.MasterCard) ? 
								null : FindData.GetMasterLinesCharacter(playerCardInfo.MasterCard.Character_id, true);

					SetCallOutArray(SEVEN_CARD_POSITION, playerCardInfo.MasterCard.Group_id);

					is7paiDataSet = true;
				}

				//全部セットするまで繰り返す
				if(is1paiDataSet && is2paiDataSet && is3paiDataSet && is4paiDataSet && is5paiDataSet && is6paiDataSet && is7paiDataSet)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Fills one call-out slot with the healing, score and lose cues, using voice groups 16, 17
		/// and 18, just as the guest block does. array_index must be 0 to 7, or the SoundObject
		/// there is null.
		/// </summary>
		private void SetCallOutArray(int array_index, int cardGroupId )
		{
			int position = 0;
			healingCallOutArray_[array_index].cue_name = CreateCardVoiceName(cardGroupId, 16, MIN_LEVEL_VOICE_INDEX, out position);
			healingCallOutArray_[array_index].cue_sheet_index = position;
			scoreCallOutArray_[array_index].cue_name = CreateCardVoiceName(cardGroupId, 17,MIN_LEVEL_VOICE_INDEX, out position);
			scoreCallOutArray_[array_index].cue_sheet_index = position;
			loseCallOutArray_[array_index].cue_name = CreateCardVoiceName(cardGroupId, 18, MIN_LEVEL_VOICE_INDEX, out position);
			loseCallOutArray_[array_index].cue_sheet_index = position;
		}

		private void InitializeCharacterVoiceList()
		{
			// Categories 1 to 8 give the combo voices for 10 to 300 combos, 10 gives the fail
			// voice and 11 the near-death voice, each with voice index 1. Each result is read by
			// getCharacterComboVoiceSoundObject.
			combo10VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 1, MIN_LEVEL_VOICE_INDEX);
			combo20VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 2, MIN_LEVEL_VOICE_INDEX);
			combo30VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 3, MIN_LEVEL_VOICE_INDEX);
			combo40VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 4, MIN_LEVEL_VOICE_INDEX);
			combo50VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 5, MIN_LEVEL_VOICE_INDEX);
			combo100VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 6, MIN_LEVEL_VOICE_INDEX);
			combo200VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 7, MIN_LEVEL_VOICE_INDEX);
			combo300VoiceList_ 		= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 8, MIN_LEVEL_VOICE_INDEX);
			comboFailVoiceList_ 	= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 10,MIN_LEVEL_VOICE_INDEX);
			comboNearDeathInVoiceList_= PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLineCharacterList_, 11, MIN_LEVEL_VOICE_INDEX);

			// The enter voices come from the lines-card slots, not the character slots, and use
			// the helper's default for the index argument.
			InGameEnterVoiceList_ = PlayVoiceDirectorDataSetter.LinesCharacterVoiceDataSetter.CreateVoiceList(masterLinesCardList_, 15);//カードのListから、Category15のをもってくる
		}

		//限定以上かどうかの判定
		private bool isNormalRarityCardSeries(MasterCard masterValue)
		{
			//限定未満のカードか
			bool isNormalRarityCard = masterValue.Rarity > RarityConverter.ConvertIntFromRarity(Rarity.NPlus);
			// A card whose rarity is not above NPlus returns true at once, so it gets no lines or
			// character voices.
			if( !isNormalRarityCard ) return true;

			//レアリティがRより大きいか
			bool isRarityMoreThanR = masterValue.Rarity > RarityConverter.ConvertIntFromRarity(Rarity.R);
			//進化段階が1より上か
			if( isRarityMoreThanR ) return false; 
			// For rarity above NPlus up to R, only an evolve level above 1 returns true. Levels 0
			// and 1 return false, as does any rarity above R.
			if( masterValue.Evolve_level <= 0 ) return false;
			if( masterValue.Evolve_level > 1 ) return true; 
			return false;
		}

		#endregion 

		#region field

		/// <summary>
		/// Set only by the Instatnce getter.
		/// </summary>
		private static PlayVoiceDirector instance_;

		#region 
		//characeterVoice

		//server系
		private int masterAvatarId_;
		private Utility.Difficulty difficulty_;
		/// <summary>
		/// These constants map deck order to lines-card and call-out slots: the first card goes to
		/// 3, cards 2 to 4 go to 0 to 2, the partner goes to 4 and cards 5 to 7 go to 5 to 7.
		/// </summary>
		private const int PARTNER_CARD_POSITION = 4;
		private const int FRIST_CARD_POSITION = 3;
		private const int SECOND_POSITION = 0;
		private const int THIRD_CARD_POSITION = 1;
		private const int FORTH_CARD_POSITION = 2;
		private const int FITH_CARD_POSITION = 5;
		private const int SIX_CARD_POSITION = 6;
		private const int SEVEN_CARD_POSITION = 7;

		private const int AVATAR_POSITION = 0;
		/// <summary>
		/// Passed as the index part of every card call-out name and every character combo voice
		/// list.
		/// </summary>
		private const int MIN_LEVEL_VOICE_INDEX = 1;

		/// <summary>
		/// GetInGameEnterVoiceName picks one inner list uniformly at random and uses its first
		/// element.
		/// </summary>
		private List<List<MainSoundManager.SpeechSound>> InGameEnterVoiceList_;



		/// <summary>
		/// Each combo list is rebuilt by Initialize and emptied by ReleaseData. Its getter uses the
		/// first element of a weighted-chosen inner list.
		/// </summary>
		private List<List<SoundObject>> combo10VoiceList_;
		private List<List<SoundObject>> combo20VoiceList_;
		private List<List<SoundObject>> combo30VoiceList_;
		private List<List<SoundObject>> combo40VoiceList_;
		private List<List<SoundObject>> combo50VoiceList_;
		private List<List<SoundObject>> combo100VoiceList_;
		private List<List<SoundObject>> combo200VoiceList_;
		private List<List<SoundObject>> combo300VoiceList_;
		private List<List<SoundObject>> comboFailVoiceList_;
		private List<List<SoundObject>> comboNearDeathInVoiceList_;

		/// <summary>
		/// Both slot lists are refilled to nine entries at each Initialize, and many entries stay
		/// null.
		/// </summary>
		private List<List<MasterLinesCharacter>> masterLineCharacterList_ = new List<List<MasterLinesCharacter>>();
		private List<List<MasterLinesCard>> masterLinesCardList_ = new List<List<MasterLinesCard>>();

		/// <summary>
		/// This single builder is shared by both name builders, which must leave it empty when they
		/// return.
		/// </summary>
		private StringBuilder stringBuilder_ = new StringBuilder();

		#region s_callout
		/// <summary>
		/// Each array has nine entries, but Initialize fills only 0 to 7. The properties return the
		/// arrays themselves, so callers see the values written at each Initialize.
		/// </summary>
		private SoundObject[] healingCallOutArray_ = new SoundObject[9];
		private SoundObject[] scoreCallOutArray_ = new SoundObject[9];
		private SoundObject[] loseCallOutArray_ =   new SoundObject[9];

		public SoundObject[] HealCallOutArray_ 
		{
			get{
				return healingCallOutArray_;
			}
		}
		public SoundObject[] ScoreCallOutArray_ 
		{
			get{
				return scoreCallOutArray_;
			}
		}
		public SoundObject[] LoseCallOutArray_ 
		{
			get{
				return loseCallOutArray_;
			}
		}
		#endregion

		#endregion
		#region GameEndInfomation

		/// <summary>
		/// Filled by appending in InitlaizeGameEndInfomationList and emptied only by ReleaseData.
		/// </summary>
		private List<GameEndInfomation.InGameEndInfomation> clearVoiceNameList_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.Clear
		private List<GameEndInfomation.InGameEndInfomation> clearSerifVoiceNameList_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.ClearSerif
		private List<GameEndInfomation.InGameEndInfomation> fullComboClearVoiceNameList_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.FullComboCleaer
		private List<GameEndInfomation.InGameEndInfomation> fullComboEasyVoiceNameList_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.FullComboEasyClear
		private List<GameEndInfomation.InGameEndInfomation> fullComboHardVoiceNameList_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.FullComboHardClear
		private List<GameEndInfomation.InGameEndInfomation> fullComboExpertVoiceName_ = new List<GameEndInfomation.InGameEndInfomation>();//GameEndInfomation.GameEndInfomationType.FullComboExpertClear

		//hpが0になった.
		public GameEndInfomation.InGameEndInfomation hp0VoiceName_ { get; private set; }
		//gameOverを決めた
		public GameEndInfomation.InGameEndInfomation gameOverDecidedVoiceName_ { get; private set;  }
		//GameClear->GameEndInfomation.GameEndInfomationType.ClearSerif を再生
		//FullComboClear->GameEndInfomation.GameEndInfomationType.FullComboCleaer 
		//GameOver->GameEndInfomation.GameEndInfomationType.GameOverSerif



		#endregion

		#region page skilSound

		public SoundObject healingAppealVoiceName_ { get; private set;     }
		/// <summary>
		/// These are set by Initialize from the current avatar id and registered with the sound
		/// manager when created.
		/// </summary>
		public SoundObject scoreAppealVoiceName_ { get; private set; }
		public SoundObject loseAppealVoiceName_ { get; private set; }
		public SoundObject continueVoiceName_ { get; private set; }

		#endregion

		#region cosutumeSkill

		/// <summary>
		/// Each side holds the same object as one of the appeal cues, or null when the costume,
		/// skill or blow type gives no match.
		/// </summary>
		public SoundObject leftCostumeSkillVoiceName_ { get; private set;}
		public SoundObject rightCostumeSkillVoiceName_ { get; private set; }

		/// <summary>
		/// Set true at the start of Initialize and false by ReleaseData.
		/// </summary>
		public Boolean isInitialize_ { get ; private set;}
		#endregion

		#endregion
	}
}
