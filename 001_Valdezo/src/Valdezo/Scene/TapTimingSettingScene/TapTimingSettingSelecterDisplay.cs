/*
 * Opens one of three tap-timing popups when the display activates, chosen by the popup type on the
 * scene manager, and wires each popup button to a fade transition to the next display. The result
 * popup receives the average of the recorded tap times, converted from seconds to frames. Its
 * confirm callback writes the chosen frame value to user preferences, saves them and sends a
 * settings log. The activation coroutines end at once and the popups act later through their
 * callbacks. On deactivation the display waits on SetBeforeDisplay when
 * CheckTransitionSetAgoDisplay reports true.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Valdezo.Data;
using Valdezo.Game.NoteData;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using Valdezo.Debug;
using Valdezo.Const;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.HomeDialog.Settings;

namespace Valdezo.Scene.TapTimingSettingScene
{
	public class TapTimingSettingSelecterDisplay : TapTimingDisplayBase
	{
		protected override GameManager.Displays Displays_
		{
			get
			{
				return (GameManager.Displays.TapTimingSettingSelecter);
			}
		}

		public override IEnumerator OnActivateStart()
		{
			switch ( SceneManager_.TapTimingScenePopupType_ ) {
			case TapTimingScenePopupType.SettingStartPopup:
				SceneManager_.TapTimingSettingStartPopup_.OpenDialog ( () =>
				                                                      {
					// Start popup: the first callback moves on to the demo display, and the second
					// goes back to the settings display recorded in SettingsBetweenDisplaysData.
					TransitionDestination = GameManager.Displays.TapTimingSettingDemo;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				}
				, () =>
				                                                      {
					TransitionDestination = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				},
				                                                      false );
				break;
			case TapTimingScenePopupType.SettingResultPopup:
				var averageValue = GetAverageValueForFloatList ( SceneManager_.tapTimingTimeList_ );
				SceneManager_.TapTimingSettingResultPopup_.OpenDialog ( GetFrameForSecondsTime ( averageValue )
				                                                       , () =>
				                                                       {
					TransitionDestination = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				}, () =>
				                                                       {
					TransitionDestination = GameManager.Displays.TapTimingSettingMain;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				}, ( int outputtapTimingFrameValue ) =>
				                                                       {
					// Order matters here. The log entry is added with the old preference value
					// before that value is overwritten, then updated with the new frame value and
					// sent.
					SceneManager_.SettingsSendLog_.AddLogData ( SettingLogType.TapTiming, DataManager.UserPreference.OptionTapTiming );
					DataManager.UserPreference.OptionTapTiming = outputtapTimingFrameValue;
					//Save
					UserPreferenceUtility.Save ( DataManager.UserPreference );
					
					SceneManager_.SettingsSendLog_.UpdateLogData ( SettingLogType.TapTiming, outputtapTimingFrameValue );
					SceneManager_.SettingsSendLog_.SendLogData ();
					
					TransitionDestination = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				});
				break;
			case TapTimingScenePopupType.SettingTestPlayConfirmPopup:
				SceneManager_.TapTimingTestPlayConfirmPopup_.OpenDialog ( () =>
				                                                         {
					TransitionDestination = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				}
				, () =>
				                                                         {
					// Test play is prepared with a fixed music id and difficulty and an empty
					// DeckInfo. The score file path is built from the same id and difficulty pair.
					DataManager.InGamePrepareData.MusicId_ = 10002;
					DataManager.InGamePrepareData.Difficulty_ = 1;
					DataManager.InGamePrepareData.DeckInfo_ = new DeckInfo ();
					DataManager.InGamePrepareData.GameType_ = GameType.TestPlay;
					DataManager.InGamePrepareData.InGameType_ = InGameType.TestPlay;
					
					NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath ( 10002, 1 );
					
					
					TransitionDestination = GameManager.Displays.InGamePlay;
					
					GameManager.Instance_.FadeTransitionDisplay( TransitionDestination, Color.black, false, null);
				},
				                                                         false );
				break;
			}

			yield break;
		}
		
		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			if ( CheckTransitionSetAgoDisplay () ) {
				yield return StartCoroutine ( SetBeforeDisplay () );				
			}
		}
		
		int GetFrameForSecondsTime( float time )
		{
			// Converts seconds to a whole frame count by multiplying by SettingConst.FPSNum and
			// rounding. For example, 0.05 seconds at 60 frames per second gives 3.
			return Mathf.RoundToInt( time * SettingConst.FPSNum ) ;
		}
		
		float GetAverageValueForFloatList( List<float> list )
		{
			
			// A null or empty list yields 0, so the result popup then receives 0 frames. Otherwise
			// the mean is returned: 0.1, 0.2 and 0.3 sum to 0.6 and give 0.2.
			if ( list != null && list.Count > 0) {
				float total = 0;
				foreach ( float item in list ) {
					total += item;
				}
				return total / list.Count;
			} else {
				Log.Debug("GetAverageValueForFloatList 0!");
				return 0f;
			}
		}
	}
}
