/*
 * Script command that runs one tutorial step, chosen by the event number in parameter 1, on the
 * tutorialScript component of the object named tutorialObject. Most steps call the component and
 * finish right away in Setup. Steps 2 to 4 leave isEnd false and register
 * tutorialEventCompleteDelegate, so they finish only when the component calls back. Step 16
 * finishes only when a download completes and calls isEndTrue.
 */
using System.Collections.Generic;
using LantaNor.EventScript;
using UnityEngine;
using Valdezo;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.tutorial;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.EventScript.Command
{
	public class SetTutorial : ScriptCommand
	{
		/// <summary>
		/// The object is found by name when the command is constructed, not when Setup runs, so
		/// tutorialObject must exist by then. Both Setup and the completion callback use it.
		/// </summary>
		private GameObject go = GameObject.Find("tutorialObject");

		public SetTutorial()
		{
		}

		public SetTutorial(string cmd, List<string> parameter) : base(cmd, parameter)
		{
			isRenewal = true;
		}

		public override void Setup()
		{
			// hasNext is true when parameter 0 is 1, and only event 14 reads it. The checks below
			// are separate if statements, and each event number matches at most one branch body.
			bool hasNext = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[0]) == 1;
			int eventNo = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[1]);
			tutorialScript component = this.go.GetComponent<tutorialScript>();
			if (eventNo == 1)
			{
				component.room();
				isEnd = true;
			}
			if (eventNo == 99)
			{
				component.centerGirlSelect();
				isEnd = true;
			}
			if (eventNo == 5)
			{
				component.centerGirlSelectOpen(tutorialScript.centerGirlEventType.Knowledge);
				isEnd = true;
			}
			if (eventNo == 6)
			{
				component.centerGirlSelectOpen(tutorialScript.centerGirlEventType.SelectCenter);
				isEnd = true;
			}
			if (eventNo == 7)
			{
				component.centerGirlSelectOpen(tutorialScript.centerGirlEventType.OrganizeUnits);
				isEnd = true;
			}
			if (eventNo == 8)
			{
				component.centerGirlSelectClose();
				isEnd = true;
			}
			if (eventNo == 9)
			{
				component.centerGirlSelectOpen(tutorialScript.centerGirlEventType.InviteGirl);
				isEnd = true;
			}
			if (eventNo == 10)
			{
				component.centerGirlSelectOpen(tutorialScript.centerGirlEventType.ApplyYourUnits);
				isEnd = true;
			}
			if (eventNo == 11)
			{
				component.bonusEffect(tutorialScript.bonusType.AfterRegistration);
				isEnd = true;
			}
			if (eventNo == 15)
			{
				component.bonusEffectPlay(tutorialScript.bonusType.AfterRegistrationGift);
				isEnd = true;
			}
			if (eventNo == 12)
			{
				component.bonusEffect(tutorialScript.bonusType.BeforePractice);
				isEnd = true;
			}
			if (eventNo == 13)
			{
				component.bonusEffect(tutorialScript.bonusType.Completion);
				isEnd = true;
			}
			// Event 14 shows the CompletionNext bonus when hasNext is set; otherwise the next
			// check ends the tutorial through tutorialFin.
			if (eventNo == 14)
			{
				if (hasNext)
				{
					component.bonusEffect(tutorialScript.bonusType.CompletionNext);
					isEnd = true;
				}
			}
			if (eventNo == 14 && !hasNext)
			{
				component.tutorialFin();
				isEnd = true;
			}
			// Event 16 does not set isEnd here. The callback given to Logger4TutorialEvent starts
			// a download with DownloadType.All, and the download's completion callback calls
			// isEndTrue.
			if (eventNo == 16)
			{
				tutorialScript.Logger4TutorialEvent(TutorialData.tutorialStatusType.TutorialFinished, delegate
				{
					Singleton<AssetDownloadManager>.Instance.Download(delegate
					{
					    this.isEndTrue();
					}, DownloadShow.Full, DownloadType.All, false, (Parts.DownloadGage)null, new string[]
					{
						"1"
					});
				});
			}
			if (eventNo == 98)
			{
				component.tutorialFin();
				isEnd = true;
			}
			// Events 91 to 95 each compare the selected avatar id with one fixed id (5, 13, 1, 3,
			// 4). On a mismatch they turn on message and voice skipping. All of them finish right
			// away.
			if (eventNo == 91)
			{
				if (Singleton<EventManager2>.Instance.GetTutorialSelectedAvatarId() == 5)
				{
					isEnd = true;
				}
				else
				{
					Message.MessageSkip = true;
					PlayVoice.PlaySkip = true;
					isEnd = true;
				}
			}
			if (eventNo == 92)
			{
				if (Singleton<EventManager2>.Instance.GetTutorialSelectedAvatarId() == 13)
				{
					isEnd = true;
				}
				else
				{
					Message.MessageSkip = true;
					PlayVoice.PlaySkip = true;
					isEnd = true;
				}
			}
			if (eventNo == 93)
			{
				if (Singleton<EventManager2>.Instance.GetTutorialSelectedAvatarId() == 1)
				{
					isEnd = true;
				}
				else
				{
					Message.MessageSkip = true;
					PlayVoice.PlaySkip = true;
					isEnd = true;
				}
			}
			if (eventNo == 94)
			{
				if (Singleton<EventManager2>.Instance.GetTutorialSelectedAvatarId() == 3)
				{
					isEnd = true;
				}
				else
				{
					Message.MessageSkip = true;
					PlayVoice.PlaySkip = true;
					isEnd = true;
				}
			}
			if (eventNo == 95)
			{
				if (Singleton<EventManager2>.Instance.GetTutorialSelectedAvatarId() == 4)
				{
					isEnd = true;
				}
				else
				{
					Message.MessageSkip = true;
					PlayVoice.PlaySkip = true;
					isEnd = true;
				}
			}
			// Events 2 and 3 run an introduction and event 4 runs a profile registration. isEnd
			// stays false until tutorialEventCompleteDelegate is called.
			if (eventNo == 2)
			{
				component.setTutorialEventCompleteDelegate(new tutorialScript.tutorialEventCompleteDelegate(this.tutorialEventCompleteDelegate));
				component.introduction(tutorialScript.StudentCouncil.KANATA_AMATU);
				isEnd = false;
			}
			if (eventNo == 3)
			{
				component.setTutorialEventCompleteDelegate(new tutorialScript.tutorialEventCompleteDelegate(this.tutorialEventCompleteDelegate));
				component.introduction(tutorialScript.StudentCouncil.MUTSUMI_SHIGINO);
				isEnd = false;
			}
			if (eventNo == 4)
			{
				component.setTutorialEventCompleteDelegate(new tutorialScript.tutorialEventCompleteDelegate(this.tutorialEventCompleteDelegate));
				component.profileRegist("天都かなた", "3年 生徒会長", "鴫野睦", "1年 生徒会書記");
				isEnd = false;
			}
			// Event 100 picks a logger from parameter 2. Values 0 to 5 each call one logger, any
			// other value logs nothing, and the command finishes either way.
			if (eventNo == 100)
			{
				int logIndex = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[2]);
				switch (logIndex)
				{
				case 0:
					tutorialScript.Logger4TutorialEvent_00();
					break;
				case 1:
					tutorialScript.Logger4TutorialEvent_01();
					break;
				case 2:
					tutorialScript.Logger4TutorialEvent_02();
					break;
				case 3:
					tutorialScript.Logger4TutorialEvent_03();
					break;
				case 4:
					tutorialScript.Logger4TutorialEvent_04();
					break;
				case 5:
					tutorialScript.Logger4TutorialEvent_05();
					break;
				}
				isEnd = true;
			}
		}

		public override void Cleanup()
		{
		}

		public override void Exec()
		{
		}

		/// <summary>
		/// Completion path for event 16: it hides the common spinner, marks the command finished,
		/// and saves the download-completed flag in user preferences.
		/// </summary>
		private void isEndTrue()
		{
			CommonUIManager.Instance_.Spinner_.Deactive();
			isEnd = true;
			DataManager.UserPreference.TutorialDownloadCompletedFlag = true;
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}

		/// <summary>
		/// Registered with the component for events 2 to 4. It always calls tutorialFin, and it
		/// sets isEnd unless parameter 1 is 16.
		/// </summary>
		public void tutorialEventCompleteDelegate()
		{
			tutorialScript component = go.GetComponent<tutorialScript>();
			component.tutorialFin();
			int eventNo = LantaNor.EventScript.ScriptCommandBase.getIntParameter(parameter_[1]);
			if (eventNo == 16)
			{
				return;
			}
			isEnd = true;
		}
	}
}
