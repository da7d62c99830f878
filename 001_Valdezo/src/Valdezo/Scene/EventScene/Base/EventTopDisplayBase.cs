/*
 * Runs the event top screen. On activation it may first download reward card data, then works out
 * from the game time whether the event and its ranking period are open, and fills the labels,
 * textures, footer tabs and prize info. After that it starts a loop that shows one top character
 * at a time with a voice and a marquee. Subclasses supply the special item texture and the screen
 * transitions through the abstract members, and they can add work through the virtual On* hooks,
 * which run after the base work of each step. The loop and the buttons share a few flags:
 * IsStartTransition_, waitExecButton_, isEndPlayVoice and isEndMarquee.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventScene.Base
{
	public abstract class EventTopDisplayBase : DisplayBase
	{
		/// <summary>
		/// Numbered from 1, so RouletteStart is 2, RouletteStop is 3 and Result is 4.
		/// </summary>
		public enum EventAvatarScriptNum
		{
			Top = 1,
			RouletteStart,
			RouletteStop,
			Result
		}

		/// <summary>
		/// Comes from GetEventOpenTimeState, which compares the game time with the event's
		/// StartDate and EndDate.
		/// </summary>
		protected enum EventTimeState
		{
			Before,
			Now,
			Closed
		}

		/// <summary>
		/// Comes from GetRankingOpenTimeState, which checks the reward window first and then
		/// whether the event shows a ranking.
		/// </summary>
		protected enum RankingTimeState
		{
			NoRanking,
			Before,
			Compiling,
			Now,
			Closed
		}

		[SerializeField]
		[Header("メイン情報")]
		private Valdezo.Common.UITextureCacher eventTitleTexture_;

		[SerializeField]
		private Valdezo.Common.UITextureCacher eventCaptionTexture_;

		[SerializeField]
		private Valdezo.Common.UITextureCacher eventCharacterTexture_;

		[SerializeField]
		private UILabel eventTermLabel_;

		/// <summary>
		/// SetUpColor fills these icons in order from the digits of the event Category, so the list
		/// length caps how many digits can be shown.
		/// </summary>
		[SerializeField]
		[Header("有利属性情報")]
		private List<Valdezo.Scene.Avatar.Parts.ElementIcon> motifAttributes_;

		/// <summary>
		/// When the event is Closed, the first row is moved to a fixed position and the second and
		/// third rows are hidden.
		/// </summary>
		[Header("ごほうび&成績情報の段落ごとのObject")]
		[SerializeField]
		private GameObject firstRow_;

		[SerializeField]
		private GameObject secondRow_;

		[SerializeField]
		private GameObject ThirdRow_;

		[SerializeField]
		[Header("スコア情報")]
		private UILabel numberRecord_;

		[SerializeField]
		private UILabel totalScoreLabel_;

		[Header("報酬情報")]
		[SerializeField]
		private UILabel prizeNameLabel_;

		[SerializeField]
		private UILabel prizeGoalLabel_;

		[SerializeField]
		private PrizeBalloonIcon nextPrizeBalloon;

		[SerializeField]
		private UILabel nextFixedPrize_;

		[SerializeField]
		private UILabel nextAchieve_;

		[Header("参加ボタン")]
		[SerializeField]
		private UIButton joinButton_;

		[SerializeField]
		private UISprite joinButtonBase_;

		[SerializeField]
		private UISprite joinButtonHuman_;

		[SerializeField]
		private UISprite joinButtonAttend_;

		[SerializeField]
		private UISprite joinButtonFlash_;

		[Header("タブ群(ランキング無しver)")]
		[SerializeField]
		private UIButton howToPlayButton_;

		[SerializeField]
		private GameObject howToPlayNewIcon_;

		[SerializeField]
		private UIButton prizeButton_;

		[SerializeField]
		private UIButton limitedStoryButton_;

		[SerializeField]
		private EventStoryLeedBalloon storyLeedBalloon;

		[Header("タブ群(ランキング有りver)")]
		[SerializeField]
		private UIButton ranking_howToPlayButton_;

		[SerializeField]
		private GameObject ranking_howToPlayNewIcon_;

		[SerializeField]
		private UIButton ranking_prizeButton_;

		[SerializeField]
		private UIButton ranking_rankingButton_;

		[SerializeField]
		private UIButton ranking_limitedStoryButton_;

		[SerializeField]
		private EventStoryLeedBalloon ranking_storyLeedBalloon;

		[SerializeField]
		[Header("終了ラベル")]
		private GameObject endLabelParent_;

		[SerializeField]
		private UILabel endLabelText_;

		[SerializeField]
		private UISprite footerBaseSprite_;

		[SerializeField]
		private UISprite footerAutoEventBaseSprite_;

		/// <summary>
		/// Set to true from OnDeactivateStart until OnActivateComplete; only OnPressHowToPlay
		/// checks it.
		/// </summary>
		private bool waitExecButton_;

		/// <summary>
		/// Holds the WaitVoice coroutine so OnDeactivateStart can stop it before it calls
		/// RotationGirls again.
		/// </summary>
		private Coroutine waitVoice;

		/// <summary>
		/// Shared by the title, caption and character texture cachers, so OnDestroy can release all
		/// three with a single ClearByKey.
		/// </summary>
		protected static readonly string TextureContainerKey = "EventTop";

		/// <summary>
		/// Both of these flags must be true for a new character to start; RotationGirls sets both
		/// to false, and the voice end and the marquee scroll-out each set one back.
		/// </summary>
		private bool isEndPlayVoice = true;

		private bool isEndMarquee = true;

		/// <summary>
		/// True while the screen is leaving, so that late voice or marquee callbacks cannot start
		/// another character.
		/// </summary>
		protected bool IsStartTransition_ { get; set; }

		/// <summary>
		/// Set only by UpdateEventTimeDisplay; SetUpPrize and SetUpTopGirls read it, so it must be
		/// updated before BaseSetUp runs.
		/// </summary>
		protected bool IsNowEventActivate_ { get; set; }

		/// <summary>
		/// True while DownloadCardData is running; during that time SetUpTopGirls loads the
		/// character texture but plays no voice and shows no marquee.
		/// </summary>
		protected bool IsResourceDownload_ { get; set; }

		private bool CheckTopGirlsRotate()
		{
			if (!isEndPlayVoice || !isEndMarquee)
			{
				return false;
			}
			return true;
		}

		protected override void OnAwake()
		{
			SetUpButtonDelegate();
		}

		/// <summary>
		/// When AlterDisplay is 1, collects the ids of rewards of type 1 and yields each frame
		/// until the downloader callback clears isDownLoad, so setup waits for the download.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			if (Data.DataManager.PlayerData.EventInfo.AlterDisplay == 1)
			{
				bool isDownLoad = true;
				List<int> dlList = new List<int>();
				Data.DataManager.ResponseEventSoulGeteventtop.ValdezoEventRewardSort.ForEach(delegate(ValdezoEventRewardSort reward)
				{
					if (reward.RewardType == 1)
					{
						dlList.Add(reward.RewardId);
					}
				});
				GameObjectDownLoader godl = base.gameObject.AddComponent<GameObjectDownLoader>();
				godl.Initialize(dlList, true, true);
				godl.Execute(delegate
				{
					isDownLoad = false;
				}, DownloadShow.Full);
				while (isDownLoad)
				{
					yield return null;
				}
			}
			// UpdateEventTime must run before BaseSetUp because SetUpPrize reads
			// IsNowEventActivate_. The character loop starts last, once the UI is filled.
			IsStartTransition_ = false;
			UpdateEventTime();
			BaseSetUp();
			RotationGirls();
		}

		public override IEnumerator OnActivateComplete()
		{
			waitExecButton_ = false;
			yield break;
		}

		/// <summary>
		/// Resets both loop flags to true and drops the coroutine handle, so the next RotationGirls
		/// call passes CheckTopGirlsRotate again.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			IsStartTransition_ = true;
			waitExecButton_ = true;
			MainSoundManager.Instance_.StopVoice(true);
			MainSoundManager.Instance_.ClearVoiceDelegate();
			Marquee_.setActivate(_active: false);
			if (waitVoice != null)
			{
				StopCoroutine(waitVoice);
			}
			isEndMarquee = true;
			isEndPlayVoice = true;
			waitVoice = null;
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			// The end label is hidden here, and UpdateEventTimeDisplay shows it again on the next
			// activation only if the event is Closed.
			endLabelParent_.SetActive(value: false);
			yield break;
		}

		private void OnDestroy()
		{
			Valdezo.Common.TextureCacher.ClearByKey(TextureContainerKey);
		}

		/// <summary>
		/// Called last in BaseSetUp, so a subclass can override any UI state the base class has
		/// set.
		/// </summary>
		protected virtual void OnSetUp()
		{
		}

		/// <summary>
		/// Called after the base button delegates are set.
		/// </summary>
		protected virtual void OnSetUpButtonDelegate()
		{
		}

		protected virtual void OnUpdateEventTimeDisplay(EventTimeState eventTime)
		{
		}

		protected virtual void OnUpdateRankingTimeDisplay(RankingTimeState rankingTime)
		{
		}

		/// <summary>
		/// Runs once per activation. Each step reads the DataManager directly, and SetFooter and
		/// SetUpPrize depend on the time state that UpdateEventTime has already set.
		/// </summary>
		private void BaseSetUp()
		{
			CommonUIManager.Instance_.Spinner_.Deactive();
			SetUpBackGround(isBlur: true, null);
			SetUpTitleTextures();
			SetUpEventDurationLabel();
			SetUpCaptionTexture();
			SetUpSpecialItemTexture();
			SetUpScore();
			SetUpStoryFooterInfo();
			SetUpColor();
			SetFooter();
			SetUpPrize();
			SetHowToPlay();
			OnSetUp();
		}

		/// <summary>
		/// The ranking display is only applied once the event is Closed; while the event is Now,
		/// UpdateEventTimeDisplay enables the ranking button directly.
		/// </summary>
		private void UpdateEventTime()
		{
			EventTimeState eventOpenTimeState = GetEventOpenTimeState();
			UpdateEventTimeDisplay(eventOpenTimeState);
			if (eventOpenTimeState == EventTimeState.Closed)
			{
				UpdateRankingTimeDisplay(GetRankingOpenTimeState());
			}
		}

		private void UpdateEventTimeDisplay(EventTimeState eventTime)
		{
			// Before has no case, so it logs an error and leaves IsNowEventActivate_ at its
			// previous value (false on a new instance).
			switch (eventTime)
			{
			case EventTimeState.Now:
				IsNowEventActivate_ = true;
				endLabelParent_.SetActive(value: false);
				ranking_rankingButton_.isEnabled = true;
				break;
			case EventTimeState.Closed:
				IsNowEventActivate_ = false;
				SetUpJoinButton(isEnable: false);
				endLabelParent_.SetActive(value: true);
				firstRow_.transform.localPosition = new Vector3(4f, -375f, 0f);
				secondRow_.SetActive(value: false);
				ThirdRow_.SetActive(value: false);
				break;
			default:
				Log.Error("UpdateEventTimeDisplay: evnet has not started!");
				break;
			}
			OnUpdateEventTimeDisplay(eventTime);
		}

		/// <summary>
		/// Before has no case, so the ranking button keeps its state. Closed also opens the event
		/// end popup.
		/// </summary>
		private void UpdateRankingTimeDisplay(RankingTimeState rankingTime)
		{
			switch (rankingTime)
			{
			case RankingTimeState.NoRanking:
				ranking_rankingButton_.isEnabled = false;
				break;
			case RankingTimeState.Compiling:
				ranking_rankingButton_.isEnabled = false;
				endLabelText_.text = Localization.Get("Event_Top_RankingCompiling");
				break;
			case RankingTimeState.Now:
				ranking_rankingButton_.isEnabled = true;
				break;
			case RankingTimeState.Closed:
				ranking_rankingButton_.isEnabled = true;
				OpenEventEndPopup();
				break;
			}
			OnUpdateRankingTimeDisplay(rankingTime);
		}

		private void SetUpTitleTextures()
		{
			eventTitleTexture_.ContainerKey_ = TextureContainerKey;
			eventTitleTexture_.LoadTexture(Data.DataManager.PlayerData.EventInfo.AlterEventId.ToString());
		}

		private void SetUpEventDurationLabel()
		{
			ResponseEventGetopenevent responseEventGetopenevent = Data.DataManager.ResponseEventGetopenevent;
			if (EventUtility.IsExitsOpenEventData(responseEventGetopenevent))
			{
				ValdezoEvent valdezoEvent = responseEventGetopenevent.ValdezoEvent;
				eventTermLabel_.text = TimeUtility.CreateEventDurationStr(valdezoEvent.StartDate, valdezoEvent.EndDate);
			}
		}

		private void SetUpCaptionTexture()
		{
			eventCaptionTexture_.ContainerKey_ = TextureContainerKey;
			eventCaptionTexture_.LoadTexture(Data.DataManager.PlayerData.EventInfo.AlterEventId.ToString());
		}

		private void SetUpBackGround(bool isBlur, Action loadComplete)
		{
			EventUtility eventUtility = new EventUtility();
			int topBackGroundIdFromEventId = eventUtility.GetTopBackGroundIdFromEventId(Data.DataManager.PlayerData.EventInfo.AlterEventId);
			Background_.SetById(topBackGroundIdFromEventId, loadComplete, isBlur);
		}

		/// <summary>
		/// Shows the raw point total with a "pt" suffix, for example 1200 becomes "1200pt".
		/// </summary>
		private void SetUpScore()
		{
			totalScoreLabel_.text = Data.DataManager.PlayerData.EventInfo.TotalEventPoint + "pt";
		}

		/// <summary>
		/// Each decimal digit of Category becomes one attribute icon, in written order. For
		/// Category 213, the reversed string "312" parses to 312 and has 3 digits; the loop takes
		/// 312%10=2, then 1, then 3, so the icons show 2, 1 and 3. A Category of 0 shows no icons.
		/// For 120, the reversed string "021" parses to 21, so only 1 and 2 are shown.
		/// </summary>
		private void SetUpColor()
		{
			ResponseEventGetopenevent responseEventGetopenevent = Data.DataManager.ResponseEventGetopenevent;
			if (!EventUtility.IsExitsOpenEventData(responseEventGetopenevent))
			{
				return;
			}
			ValdezoEvent valdezoEvent = responseEventGetopenevent.ValdezoEvent;
			// After the hiding loop, num holds the last valid icon index, or -1 if the list is
			// empty, and it bounds the fill loop below.
			int num = -1;
			int num2 = 0;
			while (num2 < motifAttributes_.Count)
			{
				motifAttributes_[num2].gameObject.SetActive(value: false);
				num = num2;
				num2++;
			}
			// In the alternate display all icons stay hidden.
			if (Data.DataManager.PlayerData.EventInfo.AlterDisplay == 1)
			{
				return;
			}
			int num3 = valdezoEvent.Category;
			int num5 = int.Parse(new string(num3.ToString().Reverse().ToArray()));
			int num6 = num5;
			int num7 = 0;
			while (num6 != 0)
			{
				num6 /= 10;
				num7++;
			}
			for (int i = 0; i < num7; i++)
			{
				int attribute_ = num5 % 10;
				num5 /= 10;
				if (i > num)
				{
					Log.Error("attributeIcon is out range! (Attribute_ =  " + attribute_ + ", IconIteratorNum = " + i + ")");
					break;
				}
				motifAttributes_[i].Attribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attribute_);
				motifAttributes_[i].gameObject.SetActive(value: true);
			}
		}

		/// <summary>
		/// A disabled button is tinted to 50% grey with its flash hidden; an enabled one is
		/// restored to white.
		/// </summary>
		private void SetUpJoinButton(bool isEnable)
		{
			if (isEnable)
			{
				joinButtonFlash_.cachedGameObject.SetActive(value: true);
				joinButtonBase_.color = Color.white;
				joinButtonHuman_.color = Color.white;
				joinButtonAttend_.color = Color.white;
			}
			else
			{
				joinButtonFlash_.cachedGameObject.SetActive(value: false);
				joinButtonBase_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				joinButtonHuman_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				joinButtonAttend_.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			joinButton_.isEnabled = isEnable;
		}

		/// <summary>
		/// Picks the "new" icon that matches the visible tab set. It is shown only when a play
		/// guide exists, its first view index is not 0, and the browse record still marks the guide
		/// as new.
		/// </summary>
		private void SetHowToPlay()
		{
			ResponseEventGetopenevent responseEventGetopenevent = Data.DataManager.ResponseEventGetopenevent;
			if (!EventUtility.IsExitsOpenEventData(responseEventGetopenevent))
			{
				return;
			}
			MasterEventPlayGuide masterEventPlayGuide = FindData.GetMasterEventPlayGuide(Data.DataManager.PlayerData.EventInfo.EventId);
			GameObject gameObject = howToPlayNewIcon_;
			if (responseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
			{
				gameObject = ranking_howToPlayNewIcon_;
			}
			bool active = false;
			if (masterEventPlayGuide != null && masterEventPlayGuide.First_view_index != 0 && BrowseUtility.IsNew(Data.DataManager.PlayerData.EventInfo.EventId, Browse.EventHowToPlayNew))
			{
				active = true;
			}
			gameObject.SetActive(active);
		}

		/// <summary>
		/// Re-entered from the voice-end coroutine and from the marquee scroll-out callback; the
		/// next character starts only after both have finished and no transition has begun.
		/// </summary>
		private void RotationGirls()
		{
			if (!IsStartTransition_ && CheckTopGirlsRotate())
			{
				isEndMarquee = false;
				isEndPlayVoice = false;
				SetUpTopGirls();
			}
		}

		/// <summary>
		/// The character texture always loads. Voice and marquee only play when the event is Now
		/// and no download is running; otherwise the loop flags stay false and the loop stops after
		/// this character.
		/// </summary>
		private void SetUpTopGirls()
		{
			MasterEventCharacterLots eventTopCharacterMaster = FindData.GetEventTopCharacterMaster(Data.DataManager.PlayerData.EventInfo.AlterEventId);
			eventCharacterTexture_.ContainerKey_ = TextureContainerKey;
			eventCharacterTexture_.LoadTexture(Data.DataManager.PlayerData.EventInfo.AlterEventId.ToString(), eventTopCharacterMaster.Character_id.ToString());
			// Any voice that is still playing is stopped first, so two character voices do not
			// overlap.
			if (MainSoundManager.Instance_.PlayVoiceCount() > 0)
			{
				MainSoundManager.Instance_.StopVoice(true);
			}
			if (IsNowEventActivate_ && !IsResourceDownload_)
			{
				MainSoundManager.Instance_.PlayVoice(eventTopCharacterMaster.Voice_file, delegate
				{
					waitVoice = StartCoroutine(WaitVoice());
				});
				string text = (!string.IsNullOrEmpty(eventTopCharacterMaster.Title)) ? eventTopCharacterMaster.Title : string.Empty;
				string[] text2 = new string[1]
				{
					text
				};
				Marquee_.setMarqueeText(text2, new Vector4(0f, 728f, 1009f, 106f), new Vector3(0.75f, 0.25f, 0.75f), 191f, 629f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeIn, 0, 0, 34);
				Marquee_.fadeInRequest(0.5f);
				Marquee_.setActivate(_active: true);
				Marquee_.setMarqueeScrollOutDelegate(delegate
				{
					isEndMarquee = true;
					RotationGirls();
				});
			}
		}

		/// <summary>
		/// Waits 0.1 seconds after the voice ends before marking it done and trying to rotate.
		/// </summary>
		private IEnumerator WaitVoice()
		{
			yield return new WaitForSeconds(0.1f);
			isEndPlayVoice = true;
			RotationGirls();
		}

		/// <summary>
		/// When the event is not Now, all next-prize widgets are hidden. When no next reward
		/// exists, the balloon is hidden and the labels show dashes.
		/// </summary>
		private void SetUpPrize()
		{
			if (!IsNowEventActivate_)
			{
				nextPrizeBalloon.gameObject.SetActive(value: false);
				prizeNameLabel_.cachedGameObject.SetActive(value: false);
				prizeGoalLabel_.cachedGameObject.SetActive(value: false);
				nextFixedPrize_.cachedGameObject.SetActive(value: false);
				nextAchieve_.cachedGameObject.SetActive(value: false);
				return;
			}
			EventUtility eventUtility = new EventUtility();
			ValdezoEventRewardAll nextValdezoEventRewardAll = eventUtility.GetNextValdezoEventRewardAll();
			if (nextValdezoEventRewardAll != null)
			{
				int arg;
				string text;
				// A reward of type 20 is a story: the balloon gets id 0 and the label is built
				// from the story number, or an empty string if the story is not in the master
				// data.
				if (nextValdezoEventRewardAll.RewardType == 20)
				{
					arg = 0;
					MasterEventStory rewardStory = Data.DataManager.MasterData.MasterEventStory.Find(story => story.Event_story_id == nextValdezoEventRewardAll.RewardId);
					text = string.Format(Localization.Get("Event_Top_RewardStory"), rewardStory != null ? rewardStory.Event_story_number : string.Empty);
				}
				else
				{
					arg = nextValdezoEventRewardAll.RewardId;
					text = FindData.GetRewardName(nextValdezoEventRewardAll.RewardType, nextValdezoEventRewardAll.RewardId, nextValdezoEventRewardAll.RewardCount);
				}
				nextPrizeBalloon.SetUp(nextValdezoEventRewardAll.RewardType, arg);
				prizeNameLabel_.text = text;
				prizeGoalLabel_.text = nextValdezoEventRewardAll.EventPoint.ToString();
			}
			else
			{
				nextPrizeBalloon.gameObject.SetActive(value: false);
				prizeNameLabel_.text = "---------------";
				prizeGoalLabel_.text = "---------------";
			}
		}

		/// <summary>
		/// The alternate display swaps the footer base sprite and always uses the tab set without
		/// ranking, even when the event has a ranking. In the ranking set, the rank reads as dashes
		/// while results are Compiling or while the player has 0 or fewer points.
		/// </summary>
		private void SetFooter()
		{
			RankingTimeState rankingOpenTimeState = GetRankingOpenTimeState();
			if (Data.DataManager.PlayerData.EventInfo.AlterDisplay == 1)
			{
				footerBaseSprite_.gameObject.SetActive(value: false);
				footerAutoEventBaseSprite_.gameObject.SetActive(value: true);
			}
			if (rankingOpenTimeState == RankingTimeState.NoRanking || Data.DataManager.PlayerData.EventInfo.AlterDisplay == 1)
			{
				howToPlayButton_.gameObject.SetActive(value: true);
				prizeButton_.gameObject.SetActive(value: true);
				limitedStoryButton_.gameObject.SetActive(value: true);
				ranking_howToPlayButton_.gameObject.SetActive(value: false);
				ranking_prizeButton_.gameObject.SetActive(value: false);
				ranking_rankingButton_.gameObject.SetActive(value: false);
				ranking_limitedStoryButton_.gameObject.SetActive(value: false);
				numberRecord_.cachedGameObject.SetActive(value: false);
				numberRecord_.text = string.Empty;
			}
			else
			{
				howToPlayButton_.gameObject.SetActive(value: false);
				prizeButton_.gameObject.SetActive(value: false);
				limitedStoryButton_.gameObject.SetActive(value: false);
				ranking_howToPlayButton_.gameObject.SetActive(value: true);
				ranking_prizeButton_.gameObject.SetActive(value: true);
				ranking_rankingButton_.gameObject.SetActive(value: true);
				ranking_limitedStoryButton_.gameObject.SetActive(value: true);
				string text = string.Empty;
				if (rankingOpenTimeState == RankingTimeState.Compiling || Data.DataManager.PlayerData.EventInfo.TotalEventPoint <= 0)
				{
					text = "-----------位";
				}
				else
				{
					int myRankEventTop = Data.DataManager.PlayerData.EventInfo.MyRankEventTop;
					text = myRankEventTop + "位";
				}
				numberRecord_.text = text;
				numberRecord_.cachedGameObject.SetActive(value: true);
			}
		}

		/// <summary>
		/// Counts the stories of this event that the player's points have unlocked and that are
		/// still marked new. For example, with 500 points and new stories at scores 0, 300 and 800,
		/// the count is 2. The balloon number comes from the first of these in master order that
		/// parses; a failed parse leaves 0 and stops later attempts.
		/// </summary>
		private void SetUpStoryFooterInfo()
		{
			int totalEventPoint = Data.DataManager.PlayerData.EventInfo.TotalEventPoint;
			int num = 0;
			int int_ = -1;
			foreach (MasterEventStory item in Data.DataManager.MasterData.MasterEventStory)
			{
				if (item.Event_id != Data.DataManager.PlayerData.EventInfo.EventId || totalEventPoint < item.Event_score || !Utility.BrowseUtility.IsNew(item.Event_story_id, Browse.EventStory))
				{
					continue;
				}
				if (int_ == -1 && !int.TryParse(item.Event_story_number, out int_))
				{
					Log.WithStack("info.Event_story_number is parse Faild!! (EventId: " + item.Event_id + ")");
				}
				num++;
			}
			// The balloons on both tab sets are updated together because only one set is visible
			// at a time.
			if (num > 0 && Data.DataManager.PlayerData.EventInfo.AlterDisplay != 1)
			{
				storyLeedBalloon.gameObject.SetActive(value: true);
				ranking_storyLeedBalloon.gameObject.SetActive(value: true);
				storyLeedBalloon.SetUp(int_, num);
				ranking_storyLeedBalloon.SetUp(int_, num);
			}
			else
			{
				storyLeedBalloon.gameObject.SetActive(value: false);
				ranking_storyLeedBalloon.gameObject.SetActive(value: false);
			}
		}

		/// <summary>
		/// If no open event data exists, the event counts as Closed. The start time is inclusive
		/// and the end time exclusive: a game time equal to EndDate is Closed.
		/// </summary>
		protected EventTimeState GetEventOpenTimeState()
		{
			ResponseEventGetopenevent responseEventGetopenevent = Data.DataManager.ResponseEventGetopenevent;
			if (!EventUtility.IsExitsOpenEventData(responseEventGetopenevent))
			{
				return EventTimeState.Closed;
			}
			DateTime gameTime = Singleton<Data.DataManager>.Instance.GetGameTime();
			string text = responseEventGetopenevent.ValdezoEvent.StartDate;
			string text2 = responseEventGetopenevent.ValdezoEvent.EndDate;
			DateTime dateTimeFromString = TimeUtility.GetDateTimeFromString(text);
			DateTime dateTimeFromString2 = TimeUtility.GetDateTimeFromString(text2);
			if (gameTime < dateTimeFromString)
			{
				return EventTimeState.Before;
			}
			if (gameTime >= dateTimeFromString && gameTime < dateTimeFromString2)
			{
				return EventTimeState.Now;
			}
			return EventTimeState.Closed;
		}

		/// <summary>
		/// The checks run in order. A time past RewardEndDate is Closed, even when the event has no
		/// ranking. DisplayRanking 0 outside the alternate display is NoRanking. Before
		/// RewardStartDate it is Before while the event is open or not yet started, and Compiling
		/// once the event has closed. Inside the reward window it is Now.
		/// </summary>
		protected RankingTimeState GetRankingOpenTimeState()
		{
			ResponseEventGetopenevent responseEventGetopenevent = Data.DataManager.ResponseEventGetopenevent;
			if (!EventUtility.IsExitsOpenEventData(responseEventGetopenevent))
			{
				return RankingTimeState.Closed;
			}
			DateTime gameTime = Singleton<Data.DataManager>.Instance.GetGameTime();
			EventTimeState eventOpenTimeState = GetEventOpenTimeState();
			string text = responseEventGetopenevent.ValdezoEvent.RewardStartDate;
			string text2 = responseEventGetopenevent.ValdezoEvent.RewardEndDate;
			DateTime dateTimeFromString = TimeUtility.GetDateTimeFromString(text);
			DateTime dateTimeFromString2 = TimeUtility.GetDateTimeFromString(text2);
			if (gameTime > dateTimeFromString2)
			{
				return RankingTimeState.Closed;
			}
			if (responseEventGetopenevent.ValdezoEvent.DisplayRanking == 0 && Data.DataManager.PlayerData.EventInfo.AlterDisplay != 1)
			{
				return RankingTimeState.NoRanking;
			}
			if (gameTime < dateTimeFromString)
			{
				if (eventOpenTimeState != EventTimeState.Closed)
				{
					return RankingTimeState.Before;
				}
				return RankingTimeState.Compiling;
			}
			if (gameTime >= dateTimeFromString && gameTime < dateTimeFromString2)
			{
				return RankingTimeState.Now;
			}
			return RankingTimeState.Closed;
		}

		/// <summary>
		/// Uses RewardEndDate, not EndDate, so the tab buttons stay usable through the ranking
		/// period after the event closes.
		/// </summary>
		protected bool CheckOpenEvent()
		{
			DateTime gameTime = Singleton<Data.DataManager>.Instance.GetGameTime();
			DateTime dateTimeFromString = TimeUtility.GetDateTimeFromString(Data.DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate);
			return gameTime < dateTimeFromString;
		}

		/// <summary>
		/// Keeps only the non-null rewards of type 1 (cards) and passes them on; a null or empty
		/// list calls complete at once.
		/// </summary>
		protected void DownloadCardData(List<ValdezoEventRewardAll> rewardAll, bool isContainVoice, Action complete)
		{
			if (rewardAll == null || rewardAll.Count <= 0)
			{
				complete.ExecuteAction();
				return;
			}
			List<int> dlCardIdList = new List<int>();
			rewardAll.ForEach(delegate(ValdezoEventRewardAll reward)
			{
				if (reward != null && reward.RewardType == 1)
				{
					dlCardIdList.Add(reward.RewardId);
				}
			});
			DownloadCardData(dlCardIdList, isContainVoice, complete);
		}

		/// <summary>
		/// Sets IsResourceDownload_ for the length of the download, which mutes the character loop,
		/// and clears it before calling complete.
		/// </summary>
		protected void DownloadCardData(List<int> dlCardIdList, bool isContainVoice, Action complete)
		{
			if (dlCardIdList == null || dlCardIdList.Count <= 0)
			{
				complete.ExecuteAction();
				return;
			}
			IsResourceDownload_ = true;
			GameObjectDownLoader gameObjectDownLoader = base.gameObject.AddComponent<GameObjectDownLoader>();
			gameObjectDownLoader.Initialize(dlCardIdList, true, isContainVoice);
			gameObjectDownLoader.Execute(delegate
			{
				IsResourceDownload_ = false;
				complete.ExecuteAction();
			}, DownloadShow.Full);
		}

		protected void OpenEventEndPopup()
		{
			EventEndPopup eventEndPopup = Dialog.DialogsManager.CreateDialog<EventEndPopup>(EventEndPopup.PREFAB_PATH);
			eventEndPopup.SetUp(isEventEnd: true);
		}

		/// <summary>
		/// Both tab sets share the same handlers, so only the visible set needs to be active; the
		/// subclass hook runs afterwards.
		/// </summary>
		private void SetUpButtonDelegate()
		{
			EventDelegate.Set(joinButton_.onClick, OnPressJoin);
			EventDelegate.Set(howToPlayButton_.onClick, OnPressHowToPlay);
			EventDelegate.Set(ranking_howToPlayButton_.onClick, OnPressHowToPlay);
			EventDelegate.Set(prizeButton_.onClick, OnPressPrize);
			EventDelegate.Set(ranking_prizeButton_.onClick, OnPressPrize);
			EventDelegate.Set(ranking_rankingButton_.onClick, OnPressRanking);
			EventDelegate.Set(limitedStoryButton_.onClick, OnPressEventStory);
			EventDelegate.Set(ranking_limitedStoryButton_.onClick, OnPressEventStory);
			OnSetUpButtonDelegate();
		}

		/// <summary>
		/// Checks the time again at the moment of the press, so a button left enabled past EndDate
		/// opens the end popup instead of joining.
		/// </summary>
		protected void OnPressJoin()
		{
			EventTimeState eventOpenTimeState = GetEventOpenTimeState();
			if (eventOpenTimeState == EventTimeState.Now)
			{
				TransitionPressJoinEvent();
			}
			else
			{
				OpenEventEndPopup();
			}
		}

		protected abstract void SetUpSpecialItemTexture();

		protected abstract void TransitionPressJoinEvent();

		protected abstract void TransitionEventPrize();

		protected abstract void TransitionRanking();

		protected abstract void TransitionEventStory();

		/// <summary>
		/// Ignored while a transition is running. After the dialog opens, the matching "new" icon
		/// is hidden right away.
		/// </summary>
		protected void OnPressHowToPlay()
		{
			if (!waitExecButton_)
			{
				if (CheckOpenEvent())
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok);
					EventHowToPlayDialog eventHowToPlayDialog = Dialog.DialogsManager.CreateDialog<EventHowToPlayDialog>(EventHowToPlayDialog.PREFAB_PATH);
					eventHowToPlayDialog.SetUp();
					GameObject gameObject = howToPlayNewIcon_;
					if (Data.DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
					{
						gameObject = ranking_howToPlayNewIcon_;
					}
					if (gameObject.activeInHierarchy)
					{
						gameObject.SetActive(value: false);
					}
				}
				else
				{
					OpenEventEndPopup();
				}
			}
		}

		/// <summary>
		/// The character voice is stopped before the check, even if the end popup is shown instead
		/// of the transition.
		/// </summary>
		protected void OnPressPrize()
		{
			MainSoundManager.Instance_.StopVoice(true);
			if (CheckOpenEvent())
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				TransitionEventPrize();
			}
			else
			{
				OpenEventEndPopup();
			}
		}

		/// <summary>
		/// While results are Compiling, an aggregate popup opens, and closing it fades back to the
		/// MyPage top.
		/// </summary>
		protected void OnPressRanking()
		{
			RankingTimeState rankingOpenTimeState = GetRankingOpenTimeState();
			if (rankingOpenTimeState != RankingTimeState.Compiling)
			{
				if (CheckOpenEvent())
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok);
					TransitionRanking();
				}
				else
				{
					OpenEventEndPopup();
				}
			}
			else
			{
				EventAggregatePopup eventAggregatePopup = Dialog.DialogsManager.CreateDialog<EventAggregatePopup>("Prefab/EventScene/EventAggregatePopup");
				eventAggregatePopup.OpenDialog(null, null);
				EventAggregatePopup eventAggregatePopup2 = eventAggregatePopup;
				eventAggregatePopup2.SetCloseAction(delegate
				{
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
				});
			}
		}

		protected void OnPressEventStory()
		{
			MainSoundManager.Instance_.StopVoice(true);
			if (CheckOpenEvent())
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				TransitionEventStory();
			}
			else
			{
				OpenEventEndPopup();
			}
		}

		/// <summary>
		/// Opens the costume limit popup with no callbacks.
		/// </summary>
		protected void OnCostumeLimitOver()
		{
			Dialog.MusicPlay.MusicPlayCostumeLimitOverPopup musicPlayCostumeLimitOverPopup = Dialog.DialogsManager.CreateDialog<Dialog.MusicPlay.MusicPlayCostumeLimitOverPopup>(Dialog.MusicPlay.MusicPlayCostumeLimitOverPopup.PREFAB_PATH);
			musicPlayCostumeLimitOverPopup.OpenDialog(null, null);
		}

		/// <summary>
		/// Opens the character limit popup with no callbacks.
		/// </summary>
		protected void OnGirlsLimitOver()
		{
			Dialog.MusicPlay.MusicPlayGirlsLimitOverPopup musicPlayGirlsLimitOverPopup = Dialog.DialogsManager.CreateDialog<Dialog.MusicPlay.MusicPlayGirlsLimitOverPopup>(Dialog.MusicPlay.MusicPlayGirlsLimitOverPopup.PREFAB_PATH);
			musicPlayGirlsLimitOverPopup.OpenDialog(null, null);
		}
	}
}
