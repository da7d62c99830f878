/*
 * Drives the top screen of the soul event. It counts visits and uses that count to rotate through
 * the server's music list and pick a task music. It then shows that music's jacket, the player's
 * note-soul stock, and a highlight effect when any music's soul requirement is met, and it loads
 * the prize textures. The base-class hooks are overridden to route the buttons. The task-music
 * button opens music select with the chosen id, and the other transitions first fetch card or
 * ranking data, then fade to the prize, story or ranking screen. OnSetUp increments
 * VisitEventTopCount before the music is picked, and selectTaskMusicId_ carries the choice from
 * setup to the button press.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.Scene.EventScene.Base;
using Valdezo.Scene.Home.Girls.Top;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo
{
    namespace Scene
    {
        namespace EventScene.Soul
        {
            public class EventSoulTopDisplay : EventTopDisplayBase
            {
                /// <summary>
                /// Inspector-assigned widgets for the task-music panel. Every field is referenced
                /// directly, so each must be assigned.
                /// </summary>
                [Serializable]
                public class TaskMusicParts
                {
                    public Animator jacketShowAnimater_;
                    public UITextureCacher jacketTexture_;
                    public UIButton transitionButton_;
                    public UILabel soulNumLabel_;
                    public UITextureCacher soulIconTexture_;
                    public UISprite effectSprite_;
                }

                #region Inspector
                /// <summary>
                /// Indexes 0, 1 and 2 are read directly, so this list needs at least three entries:
                /// the event avatar and two lucky costumes.
                /// </summary>
                [Header("目玉報酬画像群")]
                [SerializeField]
                private List<UITextureCacher> specialPrizeTextures_;

                [SerializeField]
                [Header("音符魂画像")]
                private UITextureCacher soulPrizeTexture_;

                [SerializeField]
                [Header("課題曲情報部品")]
                TaskMusicParts taskMusicParts_;

                /// <summary>
                /// Hidden by default. It is shown instead of the three special prizes when
                /// AlterDisplay is 1 or the event has no top costume.
                /// </summary>
                [SerializeField]
                UITextureCacher autoEventPrize;
                #endregion

                #region MEMBER

                /// <summary>
                /// Set by SetUpTaskMusicParts and read by OnPressTaskMusicParts. It is 0 when no
                /// music could be chosen.
                /// </summary>
                int selectTaskMusicId_;

                [SerializeField]
                UILabel eventStoryButtonLabel;

                [SerializeField]
                UISprite eventStoryButtonSprite;

                #endregion

                #region PROPERTY

                /// <summary>
                /// Casts the player's event info with "as". If the info is some other event type,
                /// it logs with a stack trace and returns null.
                /// </summary>
                EventSoulInfo EventSoulInfo_
                {
                    get
                    {
                        var info = DataManager.PlayerData.EventInfo as EventSoulInfo;

                        if (info == null)
                        {
                            Log.WithStack("EventInfo != EventSoulInfo!!", true);
                        }

                        return info;
                    }
                }

                protected override GameManager.Displays Displays_
                {
                    get
                    {
                        return GameManager.Displays.EventSoulTop;
                    }
                }
                #endregion

                public override IEnumerator OnTransitionEnd()
                {
                    // The jacket animation is advanced only after the screen transition ends.
                    taskMusicParts_.jacketShowAnimater_.SetInteger ("isNext", 1);
                    yield break;
                }

                protected override void OnSetUp()
                {
                    // The increment comes before SetUpTaskMusicParts, so each visit moves
                    // GetRandomTaskMusicId on to the next SortValue.
                    EventSoulInfo_.VisitEventTopCount++;

                    // Preferences are saved only when the stored event id differs, so the write
                    // happens once per newly visited event.
                    if (DataManager.UserPreference.VisitEventTopEventId != EventSoulInfo_.EventId)
                    {
                        DataManager.UserPreference.VisitEventTopEventId = EventSoulInfo_.EventId;
                        UserPreferenceUtility.Save(DataManager.UserPreference);
                    }

                    SetUpTaskMusicParts();
                    SetEventStoryButton ();
                }

                /// <summary>
                /// Event time states other than Now and Closed leave the button's enabled state
                /// unchanged.
                /// </summary>
                protected override void OnUpdateEventTimeDisplay(EventTimeState eventTime)
                {
                    switch (eventTime)
                    {
                        case EventTimeState.Now:
                            SetActiveTaskMusicParts(true);
                            break;
                        case EventTimeState.Closed:
                            SetActiveTaskMusicParts(false);
                            break;
                    }
                }

                protected override void OnSetUpButtonDelegate()
                {
                    // EventDelegate.Set replaces any existing onClick handlers rather than adding
                    // to them.
                    EventDelegate.Set(taskMusicParts_.transitionButton_.onClick, OnPressTaskMusicParts);
                }

                private void SetActiveTaskMusicParts(bool isActive)
                {
                    taskMusicParts_.transitionButton_.isEnabled = isActive;
                }

                protected override void SetUpSpecialItemTexture()
                {
                    // The note-soul prize image is named from AlterEventId and shares this
                    // screen's texture container key.
                    string jacketFolder = EventUtility.GetNoteSoulFileName(DataManager.PlayerData.EventInfo.AlterEventId);
                    soulPrizeTexture_.ContainerKey_ = TextureContainerKey;
                    soulPrizeTexture_.LoadTexture (jacketFolder, null, null, null);

                    // Hidden first so that it appears only in the alternate branch below.
                    autoEventPrize.gameObject.SetActive (false);

                    int avatarID = 0;
                    int lucky1CostumeID = 0;
                    int lucky2CostumeID = 0;
                    // The three ids start at 0 and are filled by reference from the event's
                    // costume data.
                    FindData.GetEventCostumeId(DataManager.PlayerData.EventInfo.EventId, ref avatarID, ref lucky1CostumeID, ref lucky2CostumeID);

                    // In the alternate case, all three slots are hidden and autoEventPrize loads a
                    // texture named by AlterEventId. Otherwise each slot loads an Avatar-type
                    // texture: slot 0 gets the event avatar, slots 1 and 2 get the lucky costumes.
                    if (DataManager.PlayerData.EventInfo.AlterDisplay == 1 || DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume) {
                        specialPrizeTextures_[0].gameObject.SetActive (false);
                        specialPrizeTextures_[1].gameObject.SetActive (false);
                        specialPrizeTextures_[2].gameObject.SetActive (false);

                        autoEventPrize.gameObject.SetActive (true);
                        autoEventPrize.LoadTexture (DataManager.PlayerData.EventInfo.AlterEventId.ToString (), null, null, null);

                    }
                    else {
                        specialPrizeTextures_[0].ContainerKey_ = TextureContainerKey;
                        specialPrizeTextures_[1].ContainerKey_ = TextureContainerKey;
                        specialPrizeTextures_[2].ContainerKey_ = TextureContainerKey;
                        specialPrizeTextures_[0].LoadTexture(((int)GiftItemType.Avatar).ToString(), avatarID.ToString(), null, null);
                        specialPrizeTextures_[1].LoadTexture(((int)GiftItemType.Avatar).ToString(), lucky1CostumeID.ToString(), null, null);
                        specialPrizeTextures_[2].LoadTexture(((int)GiftItemType.Avatar).ToString(), lucky2CostumeID.ToString(), null, null);
                    }



                }

                private void SetUpTaskMusicParts()
                {
                    int noteSoulId = DataManager.PlayerData.EventInfo.AlterEventId;
                    int noteSoulStock = DataManager.PlayerData.EventInfo.EventSoul;

                    string jacketFolder;
                    // The choice is not random. It is derived from the visit count, so it changes
                    // by one step on each visit.
                    selectTaskMusicId_ = GetRandomTaskMusicId();
                    MasterMusic masterMusic = FindData.GetMasterMusic(selectTaskMusicId_);
                    // When no master music is found, including id 0, the jacket texture is left
                    // unchanged.
                    if (masterMusic != null)
                    {
                        // Pads the resource id to three digits. For example, 7 becomes "007",
                        // while 1234 stays "1234".
                        var formattedMusicId = string.Format("{0:000}", masterMusic.Music_recouce_id);
                        jacketFolder = formattedMusicId;
                        taskMusicParts_.jacketTexture_.LoadTexture (jacketFolder, null, null, null);
                    }

                    var folderName = EventUtility.GetNoteSoulFileName (noteSoulId);
                    taskMusicParts_.soulIconTexture_.LoadTexture (((int)GiftItemType.NoteSoul).ToString (), folderName, null, null);
                    // For example, a stock of 25 shows "x25".
                    taskMusicParts_.soulNumLabel_.text = "x" + noteSoulStock;

                    SetUpEffectTaskMusic ();
                }

                void SetUpEffectTaskMusic() {
                    // The effect is turned off first, so it stays hidden unless some requirement
                    // below is met.
                    taskMusicParts_.effectSprite_.cachedGameObject.SetActive (false);

                    var eventSoul = DataManager.PlayerData.EventInfo.ValdezoEventSoul;
                    if (eventSoul == null || eventSoul.ValdezoEventMusicList == null) {
                        Log.WithStack("ValdezoEventSoul is null.", true);
                        return;
                    }

                    // Scans every music's need-soul entries. The first entry whose NeedSoul is at
                    // or below the player's stock turns the effect on and stops the scan. Null
                    // lists are logged and skipped.
                    foreach (var musicList in eventSoul.ValdezoEventMusicList) {
                        if (musicList == null || musicList.NeedSoulList == null) {
                            Log.WithStack("musicList or NeedSoulList is null.", true);
                            continue;
                        }

                        for (int i = 0; i < musicList.NeedSoulList.Count; i++) {
                            if (musicList.NeedSoulList[i].NeedSoul <= DataManager.PlayerData.EventInfo.EventSoul) {
                                taskMusicParts_.effectSprite_.cachedGameObject.SetActive (true);
                                return;
                            }
                        }
                    }
                }

                /// <summary>
                /// Finds the largest SortValue in the event-top response, then picks the entry
                /// whose SortValue equals (visitCount % max) + 1. The result cycles through 1 to
                /// max as visits grow. Returns 0 when the list is empty, the maximum is not
                /// positive, or no entry has the selected value.
                /// </summary>
                int GetRandomTaskMusicId()
                {
                    var maxValue = 0;
                    var visitTopCount = EventSoulInfo_.VisitEventTopCount;

                    List<ValdezoEventMusicList> musicList = DataManager.ResponseEventSoulGeteventtop.ValdezoEventMusicList;
                    if (musicList == null || musicList.Count<=0)
                    {
                        return 0; // 曲情報取れなかった場合
                    }

                    // そーとが最大値を取得
                    for (int i = 0; i < musicList.Count; i++)
                    {
                        // maxValue starts at 0, so the entry seen while it is still 0 seeds it.
                        // After that, only larger SortValues replace it.
                        if (maxValue == 0 || maxValue < musicList[i].SortValue)
                        {
                            maxValue = musicList[i].SortValue;
                        }
                    }

                    if (maxValue <= 0)
                    {
                        return 0;
                    }

                    // Example: with max 3, visit counts 1, 2, 3 and 4 select 2, 3, 1 and 2.
                    var selectValue = (visitTopCount % maxValue) + 1;
                    for (int i = 0; i < musicList.Count; i++)
                    {
                        if (musicList[i] != null && musicList[i].SortValue == selectValue)
                        {
                            return musicList[i].MusicId;
                        }
                    }

                    return 0;
                }

                protected override void TransitionEventPrize()
                {
                    List<ValdezoEventRewardAll> rewards = DataManager.ResponseEventSoulGeteventtop.ValdezoEventRewardAll;

                    // The reward cards are downloaded first. The fade to the prize screen runs
                    // only in the completion callback.
                    DownloadCardData(rewards, true, delegate() {
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventSoulPrize, Color.black, false);    
                    });
                }

                protected override void TransitionEventStory()
                {
                    // With AlterDisplay 1, the story button plays the prologue script instead.
                    // Otherwise the reward girl's card is downloaded before the story screen
                    // opens, which is the card EventSoulStoryDisplay shows.
                    if (DataManager.PlayerData.EventInfo.AlterDisplay == 1) {
                        PlayPrologue (GameManager.Displays.EventSoulTop);
                    }
                    else {
                        MasterEvent masterEvent = Valdezo.Utility.FindData.GetMasterEvent(Valdezo.Data.DataManager.PlayerData.EventInfo.EventId);

                        List<int> rewardCardIdList = new List<int> ();
                        rewardCardIdList.Add (masterEvent.Reward_girl_id);

                        DownloadCardData(rewardCardIdList, true, delegate() {
                            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventSoulStory, Color.black, false);
                        });
                    }
                }

                protected override void TransitionPressJoinEvent()
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, false);
                }

                protected override void TransitionRanking()
                {
                    // Two requests are chained: the rival ranking with a count of 100, then the
                    // reward ranking list. The ranking screen fades in only after both callbacks
                    // have run.
                    var requestOther = new RequestEventSoulrankingGeteventrival();
                    requestOther.Count = 100;
                    requestOther.EventId = DataManager.PlayerData.EventInfo.EventId;
                    Singleton<ApiManager>.Instance.EventSoulrankingGeteventrival(requestOther, delegate() {

                        var requestEvent = new RequestEventSoulrankingGetrewardrankingall();
                        requestEvent.EventId = DataManager.PlayerData.EventInfo.EventId;
                        Singleton<ApiManager>.Instance.EventSoulrankingGetrewardrankingall(requestEvent, delegate() {
                            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventSoulRanking, Color.black, false);
                        });
                    });                   
                        
                }

                private void OnPressTaskMusicParts()
                {
                    // The event state is checked again at press time. Outside the Now state, the
                    // end-of-event popup is shown instead of starting a song.
                    EventTimeState eventOpenTimeState = GetEventOpenTimeState();
                    if (eventOpenTimeState == EventTimeState.Now)
                    {
                        MainSoundManager.Instance_.PlaySE(SeConst.Ok);

                        // The music is preselected with the chosen id, difficulty argument 0 and
                        // PlayType.SoulTask before fading to music select.
                        MusicSelect.MusicSelectScene.DisableKickStart ();
                        MusicSelect.MusicSelectScene.SetSelectedMusic(selectTaskMusicId_, 0, PlayType.SoulTask);
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, false);
                    }
                    else
                    {
                        OpenEventEndPopup();
                    }
                }

                void PlayPrologue(GameManager.Displays eventTopDisplay) {
                    int type = 0;
                    // Keeps the last four digits of the event id. For example, 120005 gives script
                    // number 5.
                    int eventNo = Valdezo.Data.DataManager.PlayerData.EventInfo.EventId % 10000;

                    // The display passed in, EventSoulTop when called from TransitionEventStory,
                    // is handed to StartScript with type 0.
                    Singleton<EventManager2>.Instance.StartScript (EventManager2.EventType.Event, 0, type, eventNo, null, eventTopDisplay);
                }

                void SetEventStoryButton()
                {
                    // Only the AlterDisplay 1 case is relabelled. Otherwise the label and sprite
                    // keep their inspector values.
                    if (DataManager.PlayerData.EventInfo.AlterDisplay == 1)
                    {
                        eventStoryButtonLabel.text = "プロローグ";
                        eventStoryButtonSprite.spriteName = "sprite/Home_NextMusicFooter";
                    }
                }
            }
        }
    }
}
