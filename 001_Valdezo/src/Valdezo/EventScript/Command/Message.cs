/*
 * Shows one line of script dialogue, either on a message plate with a speaker name taken from
 * MessageName or as a scrolling marquee, chosen by the static MessType. In plate mode the step
 * waits until NextMessage sets the shared end_ flag. In marquee mode it waits 0.2 seconds per
 * character, or ends at once when PlayVoice has flagged a voice. Its static flags and end
 * notification are shared with PlayVoice and outside callers, and each constructor resets the skip
 * flags and MessageLineIndex.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using UnityEngine;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Data;
using static TutorialTable;

namespace Valdezo.EventScript.Command
{
	public class Message : ScriptCommand
	{
		public enum MessageType {
			Marquee,
			MessagePlate,
		}

		public static bool MessageSkip{get;set;}
		public static bool IsMessageSkipped{get;set;}
		public static MessageType MessType{set;get;}
		/// <summary>
		/// NextMessage calls this once and then clears it, while marquee Cleanup calls it and
		/// leaves it set.
		/// </summary>
		private static System.Action NotificationMessageEnd;

		private float waitTime_;
		private float elapsedWaitTime_;
		/// <summary>
		/// Static so NextMessage can set it from outside; plate-mode Exec clears it after reading
		/// it, so one call ends one message.
		/// </summary>
		private static bool end_;

		public static int MessageLineIndex = 0;

		public Message()
		{
		
		}
		public Message(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
			MessageSkip = false;
			IsMessageSkipped = false;
			MessageLineIndex = 0;
		}

		public static void SetNotificationMessageEnd(System.Action setupEnd)
		{
			NotificationMessageEnd = setupEnd;
		}

		public override void Setup()
		{
			// A pending skip is used up here, so only this one message is skipped.
			if(MessageSkip){
				MessageSkip = false;
				isEnd = true;
				return;
			}
			if(MessType == MessageType.MessagePlate){
				string tex =getStringParameter(parameter_[0]);
				Valdezo.Debug.Log.DebugIM("cmd_Message:" + tex);

				Singleton<ScriptCharacter>.Instance.SetLipSync (true);

				GameObject tMainDisplay = Valdezo.Scene.GameManager.Instance_.gameObjectReference.GetValue("TheaterMainDisplay");
				if(tMainDisplay != null){
					GameObject messagePlate = tMainDisplay.GetComponent<TheaterMainDisplay>().GetMessagePlate();
					MessageData messageData = new MessageData(MessageName.messageName_, tex);
					messagePlate.GetComponent<MessagePlate>().IsVisible = true;
					messagePlate.GetComponent<MessagePlate>().SetMessage(messageData);
					// Records the script line of the shown message; it stays as it was when the
					// theater display is missing.
					MessageLineIndex = LineIndex;
				}
				return;
			}

			Singleton<ScriptCharacter>.Instance.SetLipSync (true);

			string text = getStringParameter(parameter_[0]);
			Marquee message = null;

			// The marquee is set up only before STAGE_2_TOP or from FINISH onward; in the tutorial
			// states between, no text is shown and the timer fields are not reset.
			if(DataManager.UserPreference.TutorialState >= TutorialState.FINISH ||
				DataManager.UserPreference.TutorialState < TutorialState.STAGE_2_TOP){
				message = Singleton<EventManager2>.Instance.SecondMarquee_;

				if(message == null){
					message = CommonUIManager.Instance_.Marquee_;
				}

				string[] messageText = new string[1] { text };
				message.resetMarqueeText(messageText);

				message.setActivate(true);

				// Example: a 10-character line gives a wait of 10 × 0.2 = 2 seconds in Exec.
				waitTime_ = text.Length * 0.2f;
				elapsedWaitTime_ = 0f;
			}

			// With a voice flagged the step ends here instead of running the timer.
			if(PlayVoice.IsExist){
				isEnd = true;
			}
		}

		public override void Cleanup()
		{
			// In marquee mode lip sync is left on while a voice is flagged, because PlayVoice's
			// stop callback turns it off when the clip ends.
			if(MessType == MessageType.Marquee){
				if(NotificationMessageEnd != null){
					NotificationMessageEnd();
				}
				Singleton<ScriptEffect>.Instance.OnMessageEndOrScriptEnd();

				if(!PlayVoice.IsExist){
					//再生されるvoiceがなければ
					Singleton<ScriptCharacter>.Instance.SetLipSync (false);
				}
			}else{
				Singleton<ScriptCharacter>.Instance.SetLipSync(false);
				// The speaker name is cleared, so the next plate line has no name unless
				// MessageName runs again.
				MessageName.messageName_ = string.Empty;
				GameObject tMainDisplay = GameObject.Find("TheaterMainDisplay");
				GameObject messagePlate = tMainDisplay.GetComponent<TheaterMainDisplay>().GetMessagePlate();
				messagePlate.GetComponent<MessagePlate>().IsVisible = false;
			}
		}

		public override void Exec()
		{
			if(MessType == MessageType.MessagePlate){
				if(end_){
					end_ = false;
					isEnd = true;
				}
				return;
			}

			if(!PlayVoice.IsExist){
				elapsedWaitTime_ += Time.deltaTime;
				if(elapsedWaitTime_ <= waitTime_){
					return;
				}
				isEnd = true;
			}
		}

		public static void SkipMessage(){
		}

		/// <summary>
		/// Ends a plate message from outside: it stops and clears voice playback, turns lip sync
		/// off, sets end_ for Exec to pick up, and fires then clears the end notification.
		/// </summary>
		public static void NextMessage(){

			end_ = true;

			MainSoundManager.Instance_.StopVoice(true);
			MainSoundManager.Instance_.ClearVoiceDelegate();
			Singleton<ScriptCharacter>.Instance.SetLipSync (false, true);

			IsMessageSkipped = true;

			if(NotificationMessageEnd != null){
				NotificationMessageEnd();
				NotificationMessageEnd = null;
			}
			Singleton<ScriptEffect>.Instance.OnMessageEndOrScriptEnd();
		}

		public static void StopMessage(){
			Singleton<ScriptCharacter>.Instance.SetLipSync (false);
		}
	}
}
