/*
 * Drives the top screen of a ghost event: on activation it fills labels, textures, prize and story
 * hints from the event responses and master data, then checks the game clock against the event's
 * dates to grey out or hide the join controls. A character portrait and voice line with a
 * scrolling marquee title rotate in a loop: each rotation clears two completion flags, and the
 * voice-finished and marquee-scrolled-out callbacks each set one flag and call Rotation again, so
 * a new character is loaded once both are done. Deactivation stops the voice and marquee, blocks
 * further rotation, and resets both flags to true so the next activation starts a fresh rotation.
 * The footer buttons check the event window again when pressed, then open a dialog, chain API
 * calls, or download assets before fading to another display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.EventScene;
using Valdezo.Dialog.MusicPlay;
using Valdezo.Scene.Avatar;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventGhostScene
{
	/// <summary>
	/// Screen controller whose lifecycle overrides are driven by DisplayBase; SetUp must run before
	/// Rotation so that isStartTransition is cleared and isEvent reflects the clock check.
	/// </summary>
	public class EventGhostTopDisplay : DisplayBase
	{
		/// <summary>
		/// Identifies this screen as GameManager.Displays.EventGhostTop.
		/// </summary>
		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.EventGhostTop;
			}
		}

		/// <summary>
		/// A new character may be rotated in only when the current voice line has finished and the
		/// marquee has scrolled out.
		/// </summary>
		private bool CheckTopGirlsRotate()
		{
			return this.isEndPlayVoice && this.isEndMarquee;
		}

		/// <summary>
		/// Stops the voice, clears the voice callbacks so a late callback cannot restart the loop,
		/// and hides the marquee. isStartTransition is set first so any Rotation call that still
		/// arrives does nothing. Both completion flags are set back to true, otherwise the next
		/// OnActivateStart's Rotation would fail CheckTopGirlsRotate and no character would load.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			MainSoundManager.Instance_.StopVoice(true);
			MainSoundManager.Instance_.ClearVoiceDelegate();
			base.Marquee_.setActivate(false);
			this.isStartTransition = true;
			if (this.waitVoice != null)
			{
				base.StopCoroutine(this.waitVoice);
			}
			this.waitVoice = null;
			this.isEndMarquee = true;
			this.isEndPlayVoice = true;
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		/// <summary>
		/// SetUp runs first because it clears isStartTransition and sets isEvent through
		/// CheckEventTime; Rotation then loads the first character.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			this.SetUp();
			this.Rotation();
			yield break;
		}

		/// <summary>
		/// Enables the how-to-play button only after the activation transition is complete; nothing
		/// in this class sets the flag back to false.
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			this.waitButton_ = true;
			yield break;
		}

		/// <summary>
		/// Scans every master event and takes the background number from Top_file_name of the entry
		/// matching the player's current event, parsed as an int, so a non-numeric name throws. If
		/// several entries match, the last one wins; if none does, background 0 is used. The debug
		/// line is written once for every entry that does not match.
		/// </summary>
		private void SetBackGround(bool isBlur)
		{
			int fileNo = 0;
			int i = 0;
			int count = DataManager.MasterData.MasterEvent.Count;
			while (i < count)
			{
				if (DataManager.PlayerData.EventInfo.EventId == DataManager.MasterData.MasterEvent[i].Id)
				{
					fileNo = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
				}
				else
				{
					Log.Debug("Bg not found!!");
				}
				i++;
			}
			base.Background_.SetById(fileNo, false);
			base.Background_.ChangeBlur(isBlur, null);
		}

		/// <summary>
		/// Both flags are cleared before SetUpCharacter, so the loop waits until both callbacks
		/// fire. When SetUpCharacter starts no voice and no marquee (isEvent false or a download
		/// pending), the flags stay false and rotation halts until OnDeactivateStart resets them.
		/// </summary>
		private void Rotation()
		{
			if (!this.isStartTransition && this.CheckTopGirlsRotate())
			{
				this.isEndMarquee = false;
				this.isEndPlayVoice = false;
				this.SetUpCharacter();
			}
		}

		/// <summary>
		/// Falls back to the my-page top after a one-second delay when the event master table is
		/// missing.
		/// </summary>
		private void CheckMaster()
		{
			if (DataManager.MasterData.MasterEvent == null)
			{
				base.StartCoroutine(this.MoveMyPageTop());
			}
		}

		/// <summary>
		/// The order matters: CheckEventTime can clear isEvent, and SetUpPrize, which runs after
		/// it, reads that flag to hide the prize rows. EventDelegate.Set replaces earlier handlers,
		/// so calling SetUp on every activation does not stack click handlers.
		/// </summary>
		private void SetUp()
		{
			CommonUIManager.Instance_.Spinner_.gameObject.SetActive(false);
			this.EndLabel_.SetActive(false);
			this.isStartTransition = false;
			this.isDownLoad = false;
			this.SetBackGround(true);
			this.SetUpTextures();
			this.SetUpEventDurationLabel();
			this.SetUpCostume();
			this.SetUpScore();
			this.SetUpStory();
			this.SetUpColor();
			this.SetFooter(DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking);
			this.CheckEventTime();
			this.SetUpPrize();
			this.SetHowToPlay();
			EventDelegate.Set(this.joinButton_.onClick, delegate()
			{
				this.OnPressJoin();
			});
			EventDelegate.Set(this.ranking_.onClick, delegate()
			{
				this.OnPressRanking();
			});
			CommonUIManager.Instance_.UserStatusHeader_.HpBar_.Initialize();
		}

		/// <summary>
		/// The "new" badge appears only when the event's play guide has a non-zero First_view_index
		/// and the browse record still marks this event's how-to-play as new. Only the badge
		/// belonging to the active footer set is changed: the ranking one when DisplayRanking is 1,
		/// otherwise the normal one.
		/// </summary>
		private void SetHowToPlay()
		{
			MasterEventPlayGuide masterEventPlayGuide = FindData.GetMasterEventPlayGuide(DataManager.PlayerData.EventInfo.EventId);
			GameObject obj = this.howToPlayNewIcon_;
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
			{
				obj = this.ranking_howToPlayNewIcon_;
			}
			bool active = false;
			if (masterEventPlayGuide.First_view_index != 0 && BrowseUtility.IsNew(DataManager.PlayerData.EventInfo.EventId, Browse.EventHowToPlayNew))
			{
				active = true;
			}
			obj.SetActive(active);
			// Both how-to-play buttons get the same handler, because SetFooter shows only one of
			// the two sets.
			EventDelegate.Set(this.howToPlay_.onClick, delegate()
			{
				this.OnPressHowToPlay();
			});
			EventDelegate.Set(this.ranking_howToPlay_.onClick, delegate()
			{
				this.OnPressHowToPlay();
			});
		}

		/// <summary>
		/// Title and caption textures are both keyed by the event id string; the other arguments
		/// are left null.
		/// </summary>
		private void SetUpTextures()
		{
			this.eventTitle_.LoadTexture(DataManager.PlayerData.EventInfo.EventId.ToString(), null, null, null);
			this.eventCaption_.LoadTexture(DataManager.PlayerData.EventInfo.EventId.ToString(), null, null, null);
		}

		/// <summary>
		/// The three checks are independent ifs, so more than one can apply and each greys the join
		/// button and collapses the rows to the first one.
		/// </summary>
		private void CheckEventTime()
		{
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			DateTime dateTimeFromString = TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.EndDate);
			DateTime dateTimeFromString2 = TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate);
			DateTime dateTimeFromString3 = TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardStartDate);
			// Aggregation window, strictly after EndDate and strictly before RewardStartDate: play
			// stops, and ranking events also show the aggregation notice, disable the ranking
			// button and blank out the rank.
			if (dateTimeFromString < gameTime && gameTime < dateTimeFromString3)
			{
				this.isEvent = false;
				if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
				{
					this.EndLabel_.SetActive(true);
					this.EndLabel_.transform.FindChild("rotate").transform.FindChild("Label").GetComponent<UILabel>().text = "ランキング集計中です";
					this.ranking_.isEnabled = false;
					this.numberRecord_.text = "-----------位";
				}
				this.SetJoinButonn(false);
				// Moves the remaining row to a fixed position because the second and third rows
				// are hidden.
				this.firstRow_.transform.localPosition = new Vector3(4f, -375f, 0f);
				this.secondRow_.SetActive(false);
				this.ThirdRow_.SetActive(false);
			}
			// After RewardEndDate the event-end popup opens straight away, on activation.
			if (gameTime > dateTimeFromString2)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
				EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
				eventEndPopup.SetUp(false);
				this.SetJoinButonn(false);
				this.firstRow_.transform.localPosition = new Vector3(4f, -375f, 0f);
				this.secondRow_.SetActive(false);
				this.ThirdRow_.SetActive(false);
			}
			// After RewardStartDate the end label is shown for every event type, not only ranking
			// ones.
			if (gameTime > dateTimeFromString3)
			{
				this.isEvent = false;
				this.EndLabel_.SetActive(true);
				this.SetJoinButonn(false);
				this.firstRow_.transform.localPosition = new Vector3(4f, -375f, 0f);
				this.secondRow_.SetActive(false);
				this.ThirdRow_.SetActive(false);
			}
		}

		/// <summary>
		/// One-second delay before fading to my-page top.
		/// </summary>
		private IEnumerator MoveMyPageTop()
		{
			yield return new WaitForSeconds(1f);
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, true, null);
			yield break;
		}

		/// <summary>
		/// Loads the portrait chosen by the event's top-character master. A voice that is still
		/// playing is stopped first so two lines never overlap.
		/// </summary>
		private void SetUpCharacter()
		{
			MasterEventCharacterLots eventTopCharacterMaster = FindData.GetEventTopCharacterMaster(DataManager.PlayerData.EventInfo.EventId);
			this.eventCharacter_.LoadTexture(DataManager.PlayerData.EventInfo.EventId.ToString(), eventTopCharacterMaster.Character_id.ToString(), null, null);
			if (MainSoundManager.Instance_.PlayVoiceCount() > 0)
			{
				MainSoundManager.Instance_.StopVoice(true);
			}
			// Voice and marquee start only while the event is playable and no download is pending;
			// otherwise only the portrait changes and the rotation loop ends here (see Rotation).
			if (this.isEvent && !this.isDownLoad)
			{
				// The voice-finished callback starts WaitVoice, which completes the voice half of
				// the rotation condition.
				MainSoundManager.Instance_.PlayVoice(eventTopCharacterMaster.Voice_file, delegate()
				{
					this.waitVoice = base.StartCoroutine(this.WaitVoice());
				});
				// A null or empty title becomes an empty string, so the marquee always gets one
				// non-null line.
				string text = (!string.IsNullOrEmpty(eventTopCharacterMaster.Title)) ? eventTopCharacterMaster.Title : string.Empty;
				string[] serif = new string[]
				{
					text
				};
				base.Marquee_.setMarqueeText(serif, new Vector4(780f, 728f, 1009f, 106f), new Vector3(0.75f, 0.25f, 0.75f), 191f, 629f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeIn, 0, 0, 34);
				base.Marquee_.fadeInRequest(0.5f);
				base.Marquee_.setActivate(true);
				// The marquee half of the rotation condition; the scroll-out count is ignored.
				base.Marquee_.setMarqueeScrollOutDelegate(delegate(int count)
				{
					this.isEndMarquee = true;
					this.Rotation();
				});
			}
		}

		/// <summary>
		/// Sets the voice flag a tenth of a second after the voice ends and then tries to rotate.
		/// The coroutine handle is kept so OnDeactivateStart can stop it.
		/// </summary>
		private IEnumerator WaitVoice()
		{
			yield return new WaitForSeconds(0.1f);
			this.isEndPlayVoice = true;
			this.Rotation();
			yield break;
		}

		/// <summary>
		/// The duration text is built from the ghost event-top response's start and end dates, not
		/// from the open-event response used by the clock checks.
		/// </summary>
		private void SetUpEventDurationLabel()
		{
			this.duraitonLabel_.text = TimeUtility.CreateEventDurationStr(DataManager.ResponseEventGhostGeteventtop.ValdezoEvent.StartDate, DataManager.ResponseEventGhostGeteventtop.ValdezoEvent.EndDate);
		}

		/// <summary>
		/// FindData fills three costume ids, which are loaded into the first three prize textures
		/// under texture category "2"; the list needs at least three entries.
		/// </summary>
		private void SetUpCostume()
		{
			int costumeId = 0;
			int costumeId2 = 0;
			int costumeId3 = 0;
			FindData.GetEventCostumeId(DataManager.PlayerData.EventInfo.EventId, ref costumeId, ref costumeId2, ref costumeId3);
			this.specialPrizeTextures_[0].LoadTexture(2.ToString(), costumeId.ToString(), null, null);
			this.specialPrizeTextures_[1].LoadTexture(2.ToString(), costumeId2.ToString(), null, null);
			this.specialPrizeTextures_[2].LoadTexture(2.ToString(), costumeId3.ToString(), null, null);
		}

		/// <summary>
		/// The rank label is always hidden here; only the total point value is shown, with a "pt"
		/// suffix.
		/// </summary>
		private void SetUpScore()
		{
			this.rankLabel_.gameObject.SetActive(false);
			this.totalScoreLabel_.text = DataManager.PlayerData.EventInfo.TotalEventPoint.ToString() + "pt";
		}

		/// <summary>
		/// Shows the next reward the player can reach. Reward type 20 is shown as a story episode
		/// with the balloon given id 0 and the name masked, while other types get their real name
		/// and id. With no next reward the balloon is hidden and both labels show dashes.
		/// </summary>
		private void SetUpPrize()
		{
			EventUtility eventUtility = new EventUtility();
			ValdezoEventRewardAll nextValdezoEventRewardAll = eventUtility.GetNextValdezoEventRewardAll();
			if (nextValdezoEventRewardAll != null)
			{
				if (nextValdezoEventRewardAll.RewardType == 20)
				{
					int num = 0;
					this.nextPrizeBalloon.SetUp(nextValdezoEventRewardAll.RewardType, num);
					// The reward id is matched against the story id in MasterEventStory.
					MasterEventStory rewardStory = DataManager.MasterData.MasterEventStory.FirstOrDefault((MasterEventStory story) => story.Event_story_id == nextValdezoEventRewardAll.RewardId);
					if (rewardStory != null)
					{
						// The label is the story number followed by placeholder marks; if no story
						// matches, the previous label text stays.
						this.prizeNameLabel_.text = "第" + rewardStory.Event_story_number + "話　？？？？？";
					}
					this.prizeGoalLabel_.text = nextValdezoEventRewardAll.EventPoint.ToString();
				}
				else
				{
					this.nextPrizeBalloon.SetUp(nextValdezoEventRewardAll.RewardType, nextValdezoEventRewardAll.RewardId);
					this.prizeNameLabel_.text = FindData.GetRewardName(nextValdezoEventRewardAll.RewardType, nextValdezoEventRewardAll.RewardId, nextValdezoEventRewardAll.RewardCount, true);
					this.prizeGoalLabel_.text = nextValdezoEventRewardAll.EventPoint.ToString();
				}
			}
			else
			{
				this.nextPrizeBalloon.gameObject.SetActive(false);
				this.prizeNameLabel_.text = "---------------";
				this.prizeGoalLabel_.text = "---------------";
			}
			// Runs after CheckEventTime in SetUp, so once the event has stopped the whole
			// next-prize block is hidden, whichever branch ran above.
			if (!this.isEvent)
			{
				this.nextPrizeBalloon.gameObject.SetActive(false);
				this.prizeNameLabel_.gameObject.SetActive(false);
				this.prizeGoalLabel_.gameObject.SetActive(false);
				this.nextFixedPrize_.gameObject.SetActive(false);
				this.nextAchieve_.gameObject.SetActive(false);
			}
			EventDelegate.Set(this.prize_.onClick, delegate()
			{
				this.OnPressPrize();
			});
			EventDelegate.Set(this.ranking_prize_.onClick, delegate()
			{
				this.OnPressPrize();
			});
		}

		/// <summary>
		/// Counts this event's stories that the player's total points have unlocked (total &gt;=
		/// Event_score) and that are still marked new; num2 keeps the number of the first one in
		/// master order, or -1. Example: with 500 points and new stories at scores 0, 300 and 800,
		/// the count is 2 and num2 is the first story's number.
		/// </summary>
		private void SetUpStory()
		{
			int totalEventPoint = DataManager.PlayerData.EventInfo.TotalEventPoint;
			int num = 0;
			int num2 = -1;
			foreach (MasterEventStory masterEventStory in DataManager.MasterData.MasterEventStory)
			{
				if (masterEventStory.Event_id == DataManager.PlayerData.EventInfo.EventId && totalEventPoint >= masterEventStory.Event_score && BrowseUtility.IsNew(masterEventStory.Event_story_id, Browse.EventStory))
				{
					if (num2 == -1)
					{
						num2 = int.Parse(masterEventStory.Event_story_number);
					}
					num++;
				}
			}
			// Both balloons are shown or hidden together. SetUp is still called when nothing is
			// new, with (-1, 0).
			if (num == 0)
			{
				this.leedBalloon.gameObject.SetActive(false);
				this.ranking_leedBalloon.gameObject.SetActive(false);
			}
			else
			{
				this.leedBalloon.gameObject.SetActive(true);
				this.ranking_leedBalloon.gameObject.SetActive(true);
			}
			this.leedBalloon.SetUp(num2, num);
			this.ranking_leedBalloon.SetUp(num2, num);
			EventDelegate.Set(this.limitedStory_.onClick, delegate()
			{
				this.OnPressEventStory();
			});
			EventDelegate.Set(this.ranking_limitedStory_.onClick, delegate()
			{
				this.OnPressEventStory();
			});
		}

		/// <summary>
		/// Each decimal digit of Category is an attribute id, shown left to right on the motif
		/// icons. The number is reversed so that % 10 reads the digits in their original order.
		/// Example: 132 becomes 231, three digits are counted, and icons 0, 1, 2 get 1, 3, 2.
		/// </summary>
		private void SetUpColor()
		{
			for (int i = 0; i < this.motifAttributes_.Count; i++)
			{
				this.motifAttributes_[i].gameObject.SetActive(false);
			}
			int category = DataManager.ResponseEventGhostGeteventtop.ValdezoEvent.Category;
			string s = category.ToString();
			// A trailing 0 in Category becomes a leading 0 here and is lost in the parse: 120
			// yields 21, so only two icons are set. Category 0 shows no icons. The icon list must
			// hold at least as many entries as there are digits.
			int num = int.Parse(new string(s.Reverse<char>().ToArray<char>()));
			int num2 = num;
			int num3 = 0;
			while (num2 != 0)
			{
				num2 /= 10;
				num3++;
			}
			for (int j = 0; j < num3; j++)
			{
				int attributeId = num % 10;
				num /= 10;
				this.motifAttributes_[j].Attribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attributeId);
				this.motifAttributes_[j].gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// isDownLoad is set before the window check, so the next SetUpCharacter plays no voice
		/// until SetUp clears the flag. The prize screen is open only from StartDate to
		/// RewardEndDate inclusive.
		/// </summary>
		public void OnPressPrize()
		{
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			MainSoundManager.Instance_.StopVoice(true);
			this.isDownLoad = true;
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent == null || DataManager.ResponseEventGetopenevent.ValdezoEvent.Id < 1 || TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) > gameTime || TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) < gameTime)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
				EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
				eventEndPopup.SetUp(false);
				return;
			}
			MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
			List<int> dlList = new List<int>();
			// Only rewards of type 1 are downloaded, by their RewardId, before the prize screen
			// opens.
			DataManager.ResponseEventGhostGeteventtop.ValdezoEventRewardAll.ForEach(delegate(ValdezoEventRewardAll reward)
			{
				if (reward.RewardType == 1)
				{
					dlList.Add(reward.RewardId);
				}
			});
			// A new downloader component is added to this object on each press that passes the
			// check.
			GameObjectDownLoader gameObjectDownLoader = base.gameObject.AddComponent<GameObjectDownLoader>();
			gameObjectDownLoader.Initialize(dlList, true, true);
			gameObjectDownLoader.Execute(delegate
			{
				this.isDownLoad = false;
				GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostPrize, Color.black, false, delegate()
				{
					this.EndLabel_.SetActive(false);
				});
			}, DownloadShow.Full);
		}

		/// <summary>
		/// Three outcomes. From EndDate to RewardStartDate inclusive, an aggregation popup opens
		/// and closing it returns to my-page top. Otherwise, from StartDate to RewardEndDate, rival
		/// ranking and reward ranking are fetched in sequence before the ranking screen opens. Any
		/// other time shows the event-end popup.
		/// </summary>
		public void OnPressRanking()
		{
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null && DataManager.ResponseEventGetopenevent.ValdezoEvent.Id >= 1 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.EndDate) <= gameTime && gameTime <= TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardStartDate))
			{
				EventAggregatePopup eventAggregatePopup = DialogsManager.CreateDialog<EventAggregatePopup>("Prefab/EventScene/EventAggregatePopup", null);
				eventAggregatePopup.OpenDialog(null, null, true);
				eventAggregatePopup.SetCloseAction(delegate()
				{
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, false, null);
				});
				return;
			}
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null && DataManager.ResponseEventGetopenevent.ValdezoEvent.Id >= 1 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) <= gameTime && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) >= gameTime)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				RequestEventGhostrankingGeteventrival requestEventGhostrankingGeteventrival = new RequestEventGhostrankingGeteventrival();
				// Asks for up to 100 rivals.
				requestEventGhostrankingGeteventrival.Count = 100;
				requestEventGhostrankingGeteventrival.EventId = DataManager.PlayerData.EventInfo.EventId;
				// The reward-ranking request is sent only from inside the rival request's
				// callback, so the ranking screen opens only after both responses have arrived.
				Singleton<ApiManager>.Instance.EventGhostrankingGeteventrival(requestEventGhostrankingGeteventrival, delegate()
				{
					RequestEventGhostrankingGetrewardrankingall requestEventGhostrankingGetrewardrankingall = new RequestEventGhostrankingGetrewardrankingall();
					requestEventGhostrankingGetrewardrankingall.EventId = DataManager.PlayerData.EventInfo.EventId;
					Singleton<ApiManager>.Instance.EventGhostrankingGetrewardrankingall(requestEventGhostrankingGetrewardrankingall, delegate()
					{
						GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostRanking, Color.black, false, null);
					});
				});
			}
			else
			{
				MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
				EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
				eventEndPopup.SetUp(false);
			}
		}

		/// <summary>
		/// Ranking events close to play at EndDate and other events at RewardEndDate, while both
		/// open at StartDate. Past the window, only the end popup is shown. A DisplayRanking value
		/// other than 0 or 1 does nothing once the window check has passed.
		/// </summary>
		public void OnPressJoin()
		{
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent == null || DataManager.ResponseEventGetopenevent.ValdezoEvent.Id < 1 || TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) > gameTime || (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 0 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) < gameTime) || (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.EndDate) < gameTime))
			{
				MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
				EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
				eventEndPopup.SetUp(false);
				return;
			}
			// The costume limit is checked before the card limit, so a player over both sees only
			// the costume popup. Being at the limit already counts as full (limit <= count).
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 0)
			{
				if (DataManager.PlayerData.PlayerInfo.CostumeLimit <= DataManager.PlayerData.PlayerInfo.CostumeCount)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
					this.OnCostumeLimitOver();
				}
				else if (DataManager.PlayerData.PlayerInfo.CardLimit <= DataManager.PlayerData.PlayerInfo.CardCount)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
					this.OnGirlsLimitOver();
				}
				else
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
					EventSelectDifficultyPopUp eventSelectDifficultyPopUp = DialogsManager.CreateDialog<EventSelectDifficultyPopUp>(EventSelectDifficultyPopUp.PREFAB_PATH, null);
					int needEnergy = 0;
					int playerNeedStamina = 0;
					int playerNeedEnergy = 0;
					int playerStamina = 0;
					// FindData fills the four energy and stamina values for this event, which the
					// difficulty popup needs before it opens.
					FindData.GetEventNeedLp(DataManager.PlayerData.EventInfo.EventId, ref needEnergy, ref playerNeedStamina, ref playerNeedEnergy, ref playerStamina);
					eventSelectDifficultyPopUp.SetUp(needEnergy, playerNeedStamina, playerNeedEnergy, playerStamina);
					eventSelectDifficultyPopUp.OpenDialog(null, null, true);
				}
			}
			else if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
			{
				if (DataManager.PlayerData.PlayerInfo.CostumeLimit <= DataManager.PlayerData.PlayerInfo.CostumeCount)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
					this.OnCostumeLimitOver();
				}
				else if (DataManager.PlayerData.PlayerInfo.CardLimit <= DataManager.PlayerData.PlayerInfo.CardCount)
				{
					MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
					this.OnGirlsLimitOver();
				}
				else
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
					EventSelectDifficultyPopUp eventSelectDifficultyPopUp2 = DialogsManager.CreateDialog<EventSelectDifficultyPopUp>(EventSelectDifficultyPopUp.PREFAB_PATH, null);
					int needEnergy2 = 0;
					int playerNeedStamina2 = 0;
					int playerNeedEnergy2 = 0;
					int playerStamina2 = 0;
					FindData.GetEventNeedLp(DataManager.PlayerData.EventInfo.EventId, ref needEnergy2, ref playerNeedStamina2, ref playerNeedEnergy2, ref playerStamina2);
					eventSelectDifficultyPopUp2.SetUp(needEnergy2, playerNeedStamina2, playerNeedEnergy2, playerStamina2);
					eventSelectDifficultyPopUp2.OpenDialog(null, null, true);
				}
			}
		}

		/// <summary>
		/// Ignored until OnActivateComplete has run. Inside the StartDate to RewardEndDate window
		/// it opens the guide and hides the visible "new" badge of the active footer set; outside
		/// it shows the end popup.
		/// </summary>
		public void OnPressHowToPlay()
		{
			if (!this.waitButton_)
			{
				return;
			}
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null && DataManager.ResponseEventGetopenevent.ValdezoEvent.Id >= 1 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) <= gameTime && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) >= gameTime)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				EventHowToPlayDialog eventHowToPlayDialog = DialogsManager.CreateDialog<EventHowToPlayDialog>(EventHowToPlayDialog.PREFAB_PATH, null);
				eventHowToPlayDialog.SetUp();
				GameObject gameObject = this.howToPlayNewIcon_;
				if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
				{
					gameObject = this.ranking_howToPlayNewIcon_;
				}
				if (gameObject.activeInHierarchy)
				{
					gameObject.SetActive(false);
				}
				return;
			}
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
			eventEndPopup.SetUp(false);
		}

		/// <summary>
		/// Like OnPressPrize, it sets isDownLoad before the window check. Inside the window it
		/// downloads the assets listed in the event's Reward_girl_id and then fades to the story
		/// screen.
		/// </summary>
		public void OnPressEventStory()
		{
			DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime();
			MainSoundManager.Instance_.StopVoice(true);
			this.isDownLoad = true;
			if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null && DataManager.ResponseEventGetopenevent.ValdezoEvent.Id >= 1 && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) <= gameTime && TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) >= gameTime)
			{
				this.EndLabel_.SetActive(false);
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				MasterEvent masterEvent = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.EventId);
				GameObjectDownLoader gameObjectDownLoader = base.gameObject.AddComponent<GameObjectDownLoader>();
				gameObjectDownLoader.Initialize(masterEvent.Reward_girl_id, true, false);
				gameObjectDownLoader.Execute(delegate
				{
					this.isDownLoad = false;
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostStory, Color.black, false, null);
				}, DownloadShow.Full);
				return;
			}
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			EventEndPopup eventEndPopup = DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH, null);
			eventEndPopup.SetUp(false);
		}

		/// <summary>
		/// The popup opens with no callbacks.
		/// </summary>
		public void OnCostumeLimitOver()
		{
			MusicPlayCostumeLimitOverPopup musicPlayCostumeLimitOverPopup = DialogsManager.CreateDialog<MusicPlayCostumeLimitOverPopup>("Prefab/Dialog/Dialogs/MusicPlay/MusicPlayCostumeLimitOverPopup", null);
			musicPlayCostumeLimitOverPopup.OpenDialog(null, null, false);
		}

		public void OnGirlsLimitOver()
		{
			MusicPlayGirlsLimitOverPopup musicPlayGirlsLimitOverPopup = DialogsManager.CreateDialog<MusicPlayGirlsLimitOverPopup>("Prefab/Dialog/Dialogs/MusicPlay/MusicPlayGirlsLimitOverPopup", null);
			musicPlayGirlsLimitOverPopup.OpenDialog(null, null, false);
		}

		/// <summary>
		/// The popup's own _rewrite_stone method is passed as the second OpenDialog argument.
		/// </summary>
		public void OnNoHpNoStone()
		{
			MusicPlayNoHpNoStonePopup musicPlayNoHpNoStonePopup = DialogsManager.CreateDialog<MusicPlayNoHpNoStonePopup>("Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpNoStonePopup", null);
			musicPlayNoHpNoStonePopup.OpenDialog(null, new Action(musicPlayNoHpNoStonePopup._rewrite_stone), false);
		}

		/// <summary>
		/// Same wiring as OnNoHpNoStone, using the plain no-HP popup.
		/// </summary>
		public void OnNoHp()
		{
			MusicPlayNoHpPopup musicPlayNoHpPopup = DialogsManager.CreateDialog<MusicPlayNoHpPopup>("Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpPopup", null);
			musicPlayNoHpPopup.OpenDialog(null, new Action(musicPlayNoHpPopup._rewrite_stone), false);
		}

		/// <summary>
		/// 0 shows the normal footer buttons, 1 shows the ranking set plus the rank number, and
		/// other values change nothing. The rank is shown only once the player has points; with 0
		/// points it shows dashes.
		/// </summary>
		private void SetFooter(int isRanking)
		{
			if (isRanking == 0)
			{
				this.howToPlay_.gameObject.SetActive(true);
				this.prize_.gameObject.SetActive(true);
				this.limitedStory_.gameObject.SetActive(true);
				this.ranking_howToPlay_.gameObject.SetActive(false);
				this.ranking_prize_.gameObject.SetActive(false);
				this.ranking_.gameObject.SetActive(false);
				this.ranking_limitedStory_.gameObject.SetActive(false);
				this.numberRecord_.text = string.Empty;
			}
			else if (isRanking == 1)
			{
				this.howToPlay_.gameObject.SetActive(false);
				this.prize_.gameObject.SetActive(false);
				this.limitedStory_.gameObject.SetActive(false);
				this.ranking_howToPlay_.gameObject.SetActive(true);
				this.ranking_prize_.gameObject.SetActive(true);
				this.ranking_.gameObject.SetActive(true);
				this.ranking_limitedStory_.gameObject.SetActive(true);
				if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
				{
					this.numberRecord_.text = DataManager.ResponseEventGhostGeteventtop.ValdezoEventMyRank + "位";
				}
				else
				{
					this.numberRecord_.text = "-----------位";
				}
				this.numberRecord_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Disabling hides the flash and tints three sprites to half grey. Enabling only sets
		/// isEnabled and leaves the tint and the flash as they are.
		/// </summary>
		private void SetJoinButonn(bool isEnable)
		{
			if (!isEnable)
			{
				this.joinButtonFlash_.gameObject.SetActive(false);
				this.joinButtonBase_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				this.joinButtonHuman_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				this.joinButtonAttend_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			this.joinButton_.isEnabled = isEnable;
		}

		/// <summary>
		/// The limit and HP handlers pass these same paths as string literals.
		/// </summary>
		private const string PREFAB0_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayCostumeLimitOverPopup";

		private const string PREFAB1_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayGirlsLimitOverPopup";

		private const string PREFAB2_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpNoStonePopup";

		private const string PREFAB3_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayNoHpPopup";

		private const string PREFAB4_PATH = "Prefab/Dialog/Dialogs/MusicPlay/MusicPlayLyricsPopup";

		/// <summary>
		/// Starts true and is only ever cleared in this class, by CheckEventTime.
		/// </summary>
		private bool isEvent = true;

		private bool waitButton_;

		/// <summary>
		/// Both completion flags start true so the first Rotation can load a character.
		/// </summary>
		private bool isEndPlayVoice = true;

		private bool isEndMarquee = true;

		/// <summary>
		/// Set while leaving the screen so that late voice or marquee callbacks do not rotate.
		/// </summary>
		private bool isStartTransition;

		/// <summary>
		/// Set while a prize or story download is pending; SetUpCharacter then skips voice and
		/// marquee.
		/// </summary>
		private bool isDownLoad;

		/// <summary>
		/// Handle of the running WaitVoice, kept so deactivation can stop it.
		/// </summary>
		private Coroutine waitVoice;

		[SerializeField]
		private UITextureCacher eventTitle_;

		[SerializeField]
		private UITextureCacher eventCaption_;

		[SerializeField]
		private UITextureCacher eventCharacter_;

		[SerializeField]
		private UILabel duraitonLabel_;

		[SerializeField]
		private UILabel rankLabel_;

		[SerializeField]
		private UILabel totalScoreLabel_;

		[SerializeField]
		private UILabel prizeNameLabel_;

		[SerializeField]
		private UILabel prizeGoalLabel_;

		[SerializeField]
		private PrizeBalloonIcon nextPrizeBalloon;

		[SerializeField]
		private EventStoryLeedBalloon leedBalloon;

		[SerializeField]
		private EventStoryLeedBalloon ranking_leedBalloon;

		[SerializeField]
		private List<UITextureCacher> specialPrizeTextures_;

		[SerializeField]
		private List<ElementIcon> motifAttributes_;

		[SerializeField]
		private EventHowToGetPopup howToGetPopup_;

		[SerializeField]
		private UIButton howToPlay_;

		[SerializeField]
		private GameObject howToPlayNewIcon_;

		[SerializeField]
		private UIButton prize_;

		[SerializeField]
		private UIButton limitedStory_;

		[SerializeField]
		private UIButton ranking_howToPlay_;

		[SerializeField]
		private GameObject ranking_howToPlayNewIcon_;

		[SerializeField]
		private UIButton ranking_prize_;

		[SerializeField]
		private UIButton ranking_;

		[SerializeField]
		private UIButton ranking_limitedStory_;

		[SerializeField]
		private UIButton joinButton_;

		[SerializeField]
		private GameObject EndLabel_;

		[SerializeField]
		private UILabel nextFixedPrize_;

		[SerializeField]
		private UILabel nextAchieve_;

		[SerializeField]
		private UISprite joinButtonBase_;

		[SerializeField]
		private UISprite joinButtonHuman_;

		[SerializeField]
		private UISprite joinButtonAttend_;

		[SerializeField]
		private UISprite joinButtonFlash_;

		[SerializeField]
		private GameObject firstRow_;

		[SerializeField]
		private GameObject secondRow_;

		[SerializeField]
		private GameObject ThirdRow_;

		[SerializeField]
		private UILabel numberRecord_;

		[SerializeField]
		private UILabel fixedRecord_;

		/// <summary>
		/// Top is 1, so the values that follow are 2, 3 and 4.
		/// </summary>
		public enum EventAvatarScriptNum
		{
			Top = 1,
			RouletteStart,
			RouletteStop,
			Result
		}
	}
}
