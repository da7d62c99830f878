/*
 * Turns each frame's combo gain into on-screen and audio feedback. AwakeStart must run first,
 * because it finds and initializes the ComboNumber and ComboRankTarget children. After that,
 * ExecUpdate is called with the combo gained this frame and the frame's button data. While the
 * combo in the inherited record is zero or less, the number is hidden. Otherwise the number is
 * shown, the combo rank rises when its next target is reached, and a combo voice, a fever
 * animation and a button animation can play, but only on a gain that crosses a multiple of 10.
 * Subclasses extend setup and each update through the two virtual hooks.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	using Valdezo.Utility;
	using Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation;
	
	#region const
	public class Combo : UIBase
	{
		#region const
		private const string ResourcePath = "Images/InGame/";
		private const string SeNameComboRankClear_ = "se_072_rankclear";
		
		/// <summary>
		/// Combo counts at which a voice plays. The index chosen in UpdateVoice is passed straight
		/// to PlayComboVoice, so this order must match its cases 0 to 7.
		/// </summary>
		private static readonly int[] VoiceComboNumArray = { 10, 20, 30, 40, 50, 100, 200, 300 };
		/// <summary>
		/// Combo counts that trigger fever animations. Each value must also have a case in
		/// ConvertFeverId, which turns 100 to 450 into ids 0 to 7.
		/// </summary>
		protected static readonly int[] FeverComboNumArrray_ = { 100, 150, 200, 250, 300, 350, 400, 450 };
		#endregion
	
		#region field
		protected int currentSeArrayIndex_;
		
		protected ComboNumber comboNumber_;
		protected ComboRankTarget comboRank_;
		protected int nextSeJingleNum_ = 10;
		#endregion

		#region method
		protected virtual void OnAwakeStart(InGameManagerBase inGameManager)
		{
		}

		protected virtual void OnExecUpdate(int addCombo)
		{
		}
		#endregion
		
		#region public method
		/// <summary>
		/// Must run before ExecUpdate. It initializes the base, finds the combo_number and
		/// combo_rank children and initializes them, then lets subclasses hook in through
		/// OnAwakeStart.
		/// </summary>
		public void AwakeStart(InGameManagerBase inGameManager)
		{
			InitializeBase(inGameManager);
				
			// リソース取得
			comboNumber_ = InGameUtility.FindChild<ComboNumber>("combo_number", transform);
			comboRank_ = InGameUtility.FindChild<ComboRankTarget>("combo_rank", transform);

			// 初期化
			comboNumber_.AwakeStart();
			comboRank_.AwakeStart();
			
			OnAwakeStart(inGameManager);
		}
		
		/// <summary>
		/// Called once per frame with the combo gained this frame. A combo of zero or less hides
		/// the number, otherwise AddCombo updates the display and effects. OnExecUpdate runs in
		/// either case.
		/// </summary>
		public void ExecUpdate(NoteResultType bestInResult, int addCombo, System.Collections.Generic.List<OneFrameData> oneFrameDataList)
		{
			// コンボ0
			if(inGameRecord_.currentCombo_ <= 0) comboNumber_.Hide();
			else AddCombo(addCombo, oneFrameDataList);
			
			OnExecUpdate(addCombo);
		}
		
		private void AddCombo(int addCombo, System.Collections.Generic.List<OneFrameData> oneFrameDataList)
		{
			// A frame with no combo gain leaves the display and all effects as they are.
			if(addCombo == 0){
				return;
			}
			
			// Number
			comboNumber_.Show(inGameRecord_.currentCombo_);
			
			// ComboRank
			UpdateComboRank(addCombo);
			
			// 10コンボごと
			int result = GetBorder(addCombo, 10);
			// Voice, fever and button effects fire only on frames that cross a multiple of 10.
			// Every threshold they check is itself a multiple of 10, so this gate never hides a
			// threshold that was reached.
			if(result == -9999) return;
			
			//Voice
			UpdateVoice(addCombo);
			
			//Fever
			UpdateFever(addCombo);
			
			//ComboContinuity
			UpdateComboBorder(GetComboBorderRes(result), oneFrameDataList);
		}
		#endregion
		
		#region protected method
		private void UpdateComboRank(int addCombo)
		{
			// SのときはNo
			if(inGameRecord_.currentComboRank_ >= ComboRank.S) return;
			
			// Only the next rank's target is looked up, so one call raises the rank by at most one
			// step. A result of -9999 means no target exists for that rank.
			int border = GetComboTarget(inGameRecord_.currentComboRank_ + 1);
			if(border == -9999) return;
			
			// クリアしたかどうか判定します
			if(InGameUtility.IsOverTarget(border, addCombo, inGameRecord_.maxCombo_) == true){
				// コンボ勲章貰ったぜ
				++inGameRecord_.currentComboRank_;
				
				comboRank_.PlayAnimation(inGameRecord_.currentComboRank_);
				MainSoundManager.Instance_.InGamePlaySE(SeNameComboRankClear_);
			}
		}
		
		private void UpdateComboBorder(ComboBorder comboBorder, System.Collections.Generic.List<OneFrameData> oneFrameDataList)
		{
			// None, which covers every border below 70, means no button animation.
			if(comboBorder == ComboBorder.None) return;
			
			// Each button that produced data this frame plays the animation. Buttons with no
			// GirlButton are skipped.
			for(int i = 0; i < oneFrameDataList.Count; ++i){
				ButtonType buttonType = oneFrameDataList[i].buttonType_;
				
				GirlButton girlButton = buttonManager_.GetGirlButton(buttonType);
				if(girlButton == null) continue;
				
				girlButton.PlayBishiAnimation(comboBorder);
			}
		}
		
		private void UpdateVoice(int addCombo)
		{
			int currentCombo = inGameRecord_.currentCombo_;

			//ボイスです
			int arrayCount = VoiceComboNumArray.Length;
			// Thresholds are checked from lowest to highest and the loop stops at the first one
			// reached, so at most one voice plays per frame.
			for(int i = 0; i < arrayCount; ++i){
				int comboNum = VoiceComboNumArray[i];
				
				if(InGameUtility.IsOverTarget(comboNum, addCombo, currentCombo) == false) continue;
				
				PlayComboVoice(i);
				break;
			}
		}
		
		public void UpdateFever(int addCombo)
		{
			// Fever animations play only while the gauge rate from GetIPowerRate is above 0.4.
			if(inGameRecord_.GetIPowerRate() <= 0.4f){
				return;
			}
			
			int currentCombo = inGameRecord_.currentCombo_;
			int arrayCount = FeverComboNumArrray_.Length;
			for(int i = 0; i < arrayCount; ++i){
				
				int comboNum = FeverComboNumArrray_[i];
				if(InGameUtility.IsOverTarget(comboNum, addCombo, currentCombo) == false) continue;
				
				int id = ConvertFeverId(FeverComboNumArrray_[i]);
				// ConvertFeverId has a case for every array value. On -9999 the method returns
				// instead of trying later thresholds.
				if(id == -9999) return;
				
				feverManager_.PlayAnimation(id);
				break;
			}
		}
		
		/// <summary>
		/// Returns the first multiple of border crossed by this frame's gain, or -9999 if none. The
		/// combo before the gain is currentCombo minus addNum. For example, current 23 with gain 5
		/// gives total 18, quotient 1 and remainder 8; 8+5 is at least 10, so the result is 20.
		/// Current 15 with gain 3 gives remainder 2; 2+3 is below 10, so the result is -9999.
		/// </summary>
		protected int GetBorder(int addNum, int border)
		{
			
			int total = inGameRecord_.currentCombo_ - addNum;
			int quotient = total / border;
			int remainder = total % border;
			
			if(border <= remainder + addNum) return (quotient + 1) * border;
			
			return -9999;
		}
		
		/// <summary>
		/// Maps a crossed multiple of 10 to a button animation. Below 70 there is none. From 70 to
		/// 300 the borders cycle 1 to 8 every 80: 70, 150 and 230 give Border1, and 140, 220 and
		/// 300 give Border8. At 310 and above one of the eight is picked at random. Values that are
		/// not multiples of 10 give None.
		/// </summary>
		protected ComboBorder GetComboBorderRes(int num)
		{
			if(num < 70) return ComboBorder.None;
			
			if(num >= 70 + 20 * 12){
				// Random.Range with int arguments excludes the maximum, so this yields 1 to 8.
				int num1 = Random.Range(1, 9);
				
				switch(num1){
				case 1: return ComboBorder.ComboBorder1;
				case 2: return ComboBorder.ComboBorder2;
				case 3: return ComboBorder.ComboBorder3;
				case 4: return ComboBorder.ComboBorder4;
				case 5: return ComboBorder.ComboBorder5;
				case 6: return ComboBorder.ComboBorder6;
				case 7: return ComboBorder.ComboBorder7;
				case 8: return ComboBorder.ComboBorder8;
				default: return ComboBorder.ComboBorder8;
				}
			}
			
			switch(num){
			case 70:
			case 150:
			case 230: return ComboBorder.ComboBorder1;
			case 80:
			case 160:
			case 240: return ComboBorder.ComboBorder2;
			case 90:
			case 170:
			case 250: return ComboBorder.ComboBorder3;
			case 100:
			case 180:
			case 260: return ComboBorder.ComboBorder4;
			case 110:
			case 190:
			case 270: return ComboBorder.ComboBorder5;
			case 120:
			case 200:
			case 280: return ComboBorder.ComboBorder6;
			case 130:
			case 210:
			case 290: return ComboBorder.ComboBorder7;
			case 140:
			case 220:
			case 300: return ComboBorder.ComboBorder8;
			default: return ComboBorder.None;
			}
		}
		
		/// <summary>
		/// Unknown counts log an error and return -9999, which UpdateFever treats as a signal to
		/// stop.
		/// </summary>
		protected int ConvertFeverId(int num)
		{
			switch(num){
			case 100: return 0;
			case 150: return 1;
			case 200: return 2;
			case 250: return 3;
			case 300: return 4;
			case 350: return 5;
			case 400: return 6;
			case 450: return 7;
			default:  Debug.Log.Error("ERROR"); return -9999;
			}
		}
		
		/// <summary>
		/// The index is the position in VoiceComboNumArray, so 0 means 10 combos and 7 means 300.
		/// An index outside 0 to 7, or a null result from the director, plays nothing.
		/// </summary>
		private void PlayComboVoice(int voiceComboNumArrayIndex)
		{
			SoundObject soundObject = null;
			
			switch(voiceComboNumArrayIndex)
			{
			case 0: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo10VoiceName(); break;
			case 1: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo20VoiceName(); break;
			case 2: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo30VoiceName(); break;
			case 3: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo40VoiceName(); break;
			case 4: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo50VoiceName(); break;
			case 5: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo100VoiceName(); break;
			case 6: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo200VoiceName(); break;
			case 7: soundObject = global::Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetCombo300VoiceName(); break;
			}
			
			if(soundObject == null) return;
			
			MainSoundManager.Instance_.PlayVoiceInGame(soundObject.cue_name, soundObject.cue_sheet_index, null);
		}
		#endregion
	}
	#endregion
}
}
}
