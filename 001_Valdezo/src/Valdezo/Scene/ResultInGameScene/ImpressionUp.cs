/*
 * Shows the post-song affection results: it counts up combo and gained affection, slides in seven
 * deck cards, fills their heart gauges, floats gain balloons and may play a voice, then routes
 * through goal, reward and friend popups to music select, event screens or the top page. CallApi
 * fills the lists, flags and targets that the coroutine chain started by UpAnimation reads:
 * count-up, slide, scale, balloons, hearts, then the tap prompt. Taps reach OnButtonAction, which
 * fast-forwards while isAnimation_ is set and otherwise advances. The static voiceVisited flag
 * separates this full pass from the hearts-only replay after the voice screen.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Card;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.EventScript;
using Valdezo.Scene.ResultInGameScene;
using Valdezo.Scene.Home.Girls;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.IntroduceAnimation;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Scene.tutorial;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Dialog.Friend;
using Valdezo.Dialog.ResultInGame;
using Valdezo.Dialog.Beginner;
using DG.Tweening;
using PopUpDefinition = Valdezo.Scene.CommonUI.PopUpDefinition;
using HasVoice = ViewModel.MasterType.HasVoice;

namespace Valdezo.Scene.ResultInGameScene {
/// <summary>
/// Screen component for affection results; most deck loops assume seven entries in the response
/// deck lists, girlsList_, maxIconList_ and the balloon list, indexed in MyCardNum order with the
/// leader at 0.
/// </summary>
public class ImpressionUp : DisplayBase {
  private const string frameBlue_ = "GirlIcon_FrameBlue";
  private const string frameGreen_ = "GirlIcon_FrameGreen";
  private const string frameOrange_ = "GirlIcon_FrameOrange";
  private const string framePink_ = "GirlIcon_FramePink";
  private const string frameYellow_ = "GirlIcon_FrameYellow";
  /// <summary>
  /// Rarity badge sprite names picked by RaritySpriteConverter from attribute colour and rarity;
  /// each plus rank holds the same name as its base rank, so N and N+ share one badge, and so on up
  /// to SSR+.
  /// </summary>
  private const string rarityBlueN_ = "img_rarity_n_blue";
  private const string rarityBlueNPlus_ = "img_rarity_n_blue";
  private const string rarityBlueR_ = "img_rarity_r_blue";
  private const string rarityBlueRPlus_ = "img_rarity_r_blue";
  private const string rarityBlueSR_ = "img_rarity_sr_blue";
  private const string rarityBlueSRPlus_ = "img_rarity_sr_blue";
  private const string rarityBlueSSR_ = "img_rarity_ssr_blue";
  private const string rarityBlueSSRPlus = "img_rarity_ssr_blue";
  private const string rarityBlueUR_ = "img_rarity_ur_blue";
  private const string rarityGreenN_ = "img_rarity_n_green";
  private const string rarityGreenNPlus_ = "img_rarity_n_green";
  private const string rarityGreenR_ = "img_rarity_r_green";
  private const string rarityGreenRPlus_ = "img_rarity_r_green";
  private const string rarityGreenSR_ = "img_rarity_sr_green";
  private const string rarityGreenSRPlus_ = "img_rarity_sr_green";
  private const string rarityGreenSSR_ = "img_rarity_ssr_green";
  private const string rarityGreenSSRPlus = "img_rarity_ssr_green";
  private const string rarityGreenUR_ = "img_rarity_ur_green";
  private const string rarityOrangeN_ = "img_rarity_n_orange";
  private const string rarityOrangeNPlus_ = "img_rarity_n_orange";
  private const string rarityOrangeR_ = "img_rarity_r_orange";
  private const string rarityOrangeRPlus_ = "img_rarity_r_orange";
  private const string rarityOrangeSR_ = "img_rarity_sr_orange";
  private const string rarityOrangeSRPlus_ = "img_rarity_sr_orange";
  private const string rarityOrangeSSR_ = "img_rarity_ssr_orange";
  private const string rarityOrangeSSRPlus = "img_rarity_ssr_orange";
  private const string rarityOrangeUR_ = "img_rarity_ur_orange";
  private const string rarityPinkN_ = "img_rarity_n_pink";
  private const string rarityPinkNPlus_ = "img_rarity_n_pink";
  private const string rarityPinkR_ = "img_rarity_r_pink";
  private const string rarityPinkRPlus_ = "img_rarity_r_pink";
  private const string rarityPinkSR_ = "img_rarity_sr_pink";
  private const string rarityPinkSRPlus_ = "img_rarity_sr_pink";
  private const string rarityPinkSSR_ = "img_rarity_ssr_pink";
  private const string rarityPinkSSRPlus = "img_rarity_ssr_pink";
  private const string rarityPinkUR_ = "img_rarity_ur_pink";
  private const string rarityYellowN_ = "img_rarity_n_yellow";
  private const string rarityYellowNPlus_ = "img_rarity_n_yellow";
  private const string rarityYellowR_ = "img_rarity_r_yellow";
  private const string rarityYellowRPlus_ = "img_rarity_r_yellow";
  private const string rarityYellowSR_ = "img_rarity_sr_yellow";
  private const string rarityYellowSRPlus_ = "img_rarity_sr_yellow";
  private const string rarityYellowSSR_ = "img_rarity_ssr_yellow";
  private const string rarityYellowSSRPlus = "img_rarity_ssr_yellow";
  private const string rarityYellowUR_ = "img_rarity_ur_yellow";
  /// <summary>
  /// Deck size: loops over the response deck lists and girlsList_ run indices 0 to 6, with 0 as the
  /// leader.
  /// </summary>
  private readonly int myCardMax_ = 7;
  /// <summary>
  /// Affection points per heart, recomputed for each card as Friendly_max divided by its heart
  /// count; a card with no master entry reuses the value left by the previous card, or 40 for the
  /// first.
  /// </summary>
  private float favorabilityUpInterval_ = 40;
  /// <summary>
  /// Positions in the array returned by GetComponentsInChildren&lt;UILabel&gt; on a girl cell, so
  /// the current-value label must come before the max label in that cell's hierarchy.
  /// </summary>
  private enum GirlCardCellLabelOrder {
    NowFavorability = 0,
    MaxFavorability = 1,
  }
  private enum GirlCardCellSpriteOrder {
    HeartMaxIcon = 0,
  }
  /// <summary>
  /// Static, so it outlives one activation: false means the next activation runs the full count-up
  /// pass; OnButtonAction sets it true on the first advance after the chain and back to false on
  /// the advance after that, and OnAwake clears it.
  /// </summary>
  public static bool voiceVisited = false;
  /// <summary>
  /// Set once a goal popup or profile request starts, so repeated taps and the event timer cannot
  /// open a second flow; OnButton ignores taps while it is set, and OnActivateComplete clears it.
  /// </summary>
  public bool popupOpened_;
  public FriendStatus guestStatus_;
  /// <summary>
  /// Per-frame balloon rise, per-frame alpha step and the pause in seconds at full opacity; with a
  /// step of 0.04 a balloon reset to alpha 0.0001 needs 25 frames to reach 1 (0.0001 + 25 × 0.04 =
  /// 1.0001).
  /// </summary>
  float balloonAnimationAddY_ = 0.01f;
  float balloonAddAlpha_ = 0.04f;
  float balloonStopTime_ = 1f;
  /// <summary>
  /// Set in CallApi when a maxed card with fresh gains has a line in the group for its heart count;
  /// together with the SSR flag below it sends the first advance to the voice screen.
  /// </summary>
  private bool isFaborabilityMax_ = false;
  /// <summary>
  /// Set when an SSR-or-higher card gains a whole heart and has a line in the group for its new
  /// heart count.
  /// </summary>
  private bool isSSRGirlFavorabilityUp_ = false;
  private const float leaderAnimationDuration_ = 0.3f;
  /// <summary>
  /// Leader slide x range: the leader is snapped to the start value and tweened to the end value
  /// over leaderAnimationDuration_.
  /// </summary>
  private const float leaderGirlStartPositon_ = -900;
  private const float leaderGirlEndPosition_ = -29.5f;
  /// <summary>
  /// Peak vertical offset of the leader's one-cycle-per-second bobbing after it lands.
  /// </summary>
  private const int leaderGirlWaveAmplitude = 5;
  public UITexture leaderGirlTexture_;
  /// <summary>
  /// Card id string of deck slot 0; it both names the texture container and selects the texture to
  /// load.
  /// </summary>
  private string leaderGirlTextureKey_;
  /// <summary>
  /// Card ids of slots 1 to 6 in order, so entry i belongs to girlsList_[i + 1].
  /// </summary>
  public List<string> iconTextureCardIdList_;
  /// <summary>
  /// Queue handle of the last leader texture load, passed to StopLoad before a new load starts.
  /// </summary>
  private string leaderGirlRoadQueue_ = string.Empty;
  private readonly string leaderGirlLoadCountainerName_ = "GetLeaderGirlTexture_FavorabilityDisplay";
  /// <summary>
  /// Queue handle shared by all six icon loads; each new load stops the handle left by the one
  /// before it.
  /// </summary>
  private string iconLoadQueue_ = string.Empty;
  private const float memberAnimationDuration_ = 0.3f;
  /// <summary>
  /// Member group slide x range; the group is snapped to the start value and tweened to the end
  /// value.
  /// </summary>
  private const float memberGirlStartPositon_ = 1100;
  private const float memberGirlEndPosition_ = -29.5f;
  /// <summary>
  /// Slot order matching girlsList_ as built in OnAwake; SetGirlIcons casts loop indices straight
  /// to this enum.
  /// </summary>
  private enum MyCardNum {
    CardLeader_ = 0,
    CardTL_ = 1,
    CardTC_ = 2,
    CardTR_ = 3,
    CardBL_ = 4,
    CardBC_ = 5,
    CardBR_ = 6,
  }
  /// <summary>
  /// Cards whose first already-open line in the matching after-music group has an unlocked voice;
  /// PlayRandomVoice draws from these, max first, then level-up, then friendly-up.
  /// </summary>
  private List<CardInfo> friendlyUpCardListV_ = new List<CardInfo>();
  private List<CardInfo> levelUpCardListV_ = new List<CardInfo>();
  private List<CardInfo> maxCardListV_ = new List<CardInfo>();
  /// <summary>
  /// Lines entries found by GetLinesCard for each case, kept in deck order.
  /// </summary>
  private List<MasterLinesCard> friendlyUpLinesList_ = new List<MasterLinesCard>();
  private List<MasterLinesCard> friendlyLevelUpLinesList_ = new List<MasterLinesCard>();
  private List<MasterLinesCard> friendlyMaxLinesList_ = new List<MasterLinesCard>();
  private BaseDialog nowOpenPopup;
  [SerializeField]
  private GameObject leaderGirl_;
  private Transform cachedLeaderGirlTransform_;
  [SerializeField]
  private GameObject girlTopLeft_;
  [SerializeField]
  private UISprite raritySpriteTL_;
  [SerializeField]
  private UISprite frameSpriteTL_;
  [SerializeField]
  private UILabel levelLabelMainTL_;
  [SerializeField]
  private UILabel levelLabelBackTL_;
  [SerializeField]
  private GameObject girlTopCenter_;
  [SerializeField]
  private UISprite raritySpriteTC_;
  [SerializeField]
  private UISprite frameSpriteTC_;
  [SerializeField]
  private UILabel levelLabelMainTC_;
  [SerializeField]
  private UILabel levelLabelBackTC_;
  [SerializeField]
  private GameObject girlTopRight_;
  [SerializeField]
  private UISprite raritySpriteTR_;
  [SerializeField]
  private UISprite frameSpriteTR_;
  [SerializeField]
  private UILabel levelLabelMainTR_;
  [SerializeField]
  private UILabel levelLabelBackTR_;
  [SerializeField]
  private GameObject girlBottomLeft_;
  [SerializeField]
  private UISprite raritySpriteBL_;
  [SerializeField]
  private UISprite frameSpriteBL_;
  [SerializeField]
  private UILabel levelLabelMainBL_;
  [SerializeField]
  private UILabel levelLabelBackBL_;
  [SerializeField]
  private GameObject girlBottomCenter_;
  [SerializeField]
  private UISprite raritySpriteBC_;
  [SerializeField]
  private UISprite frameSpriteBC_;
  [SerializeField]
  private UILabel levelLabelMainBC_;
  [SerializeField]
  private UILabel levelLabelBackBC_;
  [SerializeField]
  private GameObject girlBottomRight_;
  [SerializeField]
  private UISprite raritySpriteBR_;
  [SerializeField]
  private UISprite frameSpriteBR_;
  [SerializeField]
  private UILabel levelLabelMainBR_;
  [SerializeField]
  private UILabel levelLabelBackBR_;
  /// <summary>
  /// Seven cell roots in MyCardNum order, filled in OnAwake from the serialized slot objects.
  /// </summary>
  private List<GameObject> girlsList_;
  [SerializeField]
  private GameObject memberGirls_;
  [SerializeField]
  private List<GameObject> maxIconList_;
  [SerializeField]
  private UISprite TouchScreenSprite_;
  [SerializeField]
  private GameObject SpreadHeart_;
  /// <summary>
  /// Gain balloons by slot index; index 0 is the leader's, the only one BalloonAnimationReady
  /// places away from the origin.
  /// </summary>
  public List<GameObject> balloons_;
  [SerializeField]
  private List<CardInfo> maxCardList_;
  [SerializeField]
  private List<CardInfo> levelUpCardList_;
  [SerializeField]
  private List<CardInfo> friendlyUpCardList_;
  /// <summary>
  /// Counters animated from 0 up to the combo count and the summed affection gains by
  /// CountUpAnimation.
  /// </summary>
  private int comboCount_;
  private int comboMax_;
  private int getFavorabilityCount_;
  private int getFavorabilityMax_;
  [SerializeField]
  private UILabel comboLabel_;
  [SerializeField]
  private UILabel getFavorabilityLabel_;
  [SerializeField]
  private GameObject dialogYard_;
  /// <summary>
  /// Created in OnAwake with its close action routed through BeginnerPopupCloseAction to
  /// TransitionToMusicSelect.
  /// </summary>
  private BeginnerImagePopupManager beginnerImagePopupManager_;
  private GoalClearRewardsPop goalClearRewardsPop_;
  private FriendRequestPopupDialog friendRequestPopup_;
  /// <summary>
  /// True when the stored tutorial state is still before TutorialEnd at activation; it switches
  /// OpenPlayGoalPopup to the tutorial exit path.
  /// </summary>
  private bool tutorialFlag_;
  /// <summary>
  /// Handles kept so OnButtonAction can stop whichever stage of the chain is running when the
  /// player skips.
  /// </summary>
  private Coroutine countUpAnimationCoroutine;
  private Coroutine slideInAnimationCoroutine;
  private Coroutine scaleUpAnimationCoroutine;
  private Coroutine balloonAnimationCoroutine;
  private Coroutine heartAnimationStartCoroutine;
  private Coroutine heartAddAnimationCoroutine;
  [SerializeField]
  private bool isAnimation_;
  /// <summary>
  /// Caches the leader's transform on first use and returns the cached one afterwards.
  /// </summary>
  public Transform CachedLeaderGirlTransform_ {
    get {
      if (cachedLeaderGirlTransform_ == null) {
        cachedLeaderGirlTransform_ = leaderGirl_.transform;
      }
      return cachedLeaderGirlTransform_;
    }
  }
  void Update () {
  }
  /// <summary>
  /// Resets the pass flag, allocates the lists and builds girlsList_ in MyCardNum order, so later
  /// index casts and the i + 1 icon offset line up.
  /// </summary>
  protected override void OnAwake () {
    ImpressionUp.voiceVisited = false;
    iconTextureCardIdList_ = new List<string> ();
    maxCardList_ = new List<CardInfo> ();
    levelUpCardList_ = new List<CardInfo> ();
    friendlyUpCardList_ = new List<CardInfo> ();
    girlsList_ = new List<GameObject> ();
    girlsList_.Add (leaderGirl_);
    girlsList_.Add (girlTopLeft_);
    girlsList_.Add (girlTopCenter_);
    girlsList_.Add (girlTopRight_);
    girlsList_.Add (girlBottomLeft_);
    girlsList_.Add (girlBottomCenter_);
    girlsList_.Add (girlBottomRight_);
    beginnerImagePopupManager_ = new BeginnerImagePopupManager ();
    beginnerImagePopupManager_.closeAction_ = BeginnerPopupCloseAction;
  }
  /// <summary>
  /// Closes the foreground event timer, if enabled, when the screen starts to go away.
  /// </summary>
  public override IEnumerator OnDeactivateStart () {
    if (EventUtility.IsTimerEnable ()) {
      EventUtility.ForeGroundTimer.CloseTimer ();
    }
    yield break;
  }
  public override IEnumerator OnDeactivateComplete () {
    yield break;
  }
  /// <summary>
  /// Logs the tutorial completion-screen event on each activation.
  /// </summary>
  public override IEnumerator OnActivateStart () {
    tutorialScript.Logger4TutorialEvent (TutorialData.tutorialStatusType.TutorialCompleteScreen1);
    yield break;
  }
  /// <summary>
  /// Starts the event timer, works out the tutorial flag and runs either the full first pass or, on
  /// return from the voice screen, only the heart replay.
  /// </summary>
  public override IEnumerator OnActivateComplete () {
    if (EventUtility.IsTimerEnable ()) {
      // On timer expiry the animation flag is cleared first, so OnButton advances the screen
      // instead of merely fast-forwarding it.
      EventUtility.ForeGroundTimer.StartTimer (gameObject, delegate () {
        if (isAnimation_ == true) {
          isAnimation_ = false;
        }
        OnButton ();
      });
    }
    tutorialFlag_ = false;
    if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialEnd) {
      tutorialFlag_ = true;
    }
    popupOpened_ = false;
    // First pass: CallApi must run before UpAnimation, since the count-up targets, lists and flags
    // it fills are what the coroutine chain reads.
    if (ImpressionUp.voiceVisited == false) {
      CallApi ();
      UpAnimation ();
    } else {
      //ハートアニメーション
      for (int i = 0; i < myCardMax_; i++) {
        // Return pass after the voice screen: each slot's heart gauge is rebuilt from the same
        // response and replayed without the count-up, slides or balloons.
        int maxFavorability = 0;
        int maxHeartCount = 0;
        int evolveLevel = 0;
        Log.DebugHR ("最大好感度取得開始");
        // Linear search of the master list by card id; the first match sets the max, evolve level,
        // heart count and points per heart.
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (DataManager.ResponseStageClose.DeckCardList[i].CardId == card.Card_id) {
            maxFavorability = card.Friendly_max;
            evolveLevel = card.Evolve_level;
            maxHeartCount = GetHeartValue (evolveLevel);
            favorabilityUpInterval_ = (float)maxFavorability / maxHeartCount;
            Log.DebugHR (i.ToString () + "のカードの最大好感度取得成功");
            break;
          }
        }
        // This is the affection before this song: the current total minus what was gained now. It
        // is then turned into whole hearts, rounded down, so 119 points at 40 per heart
        // gives 2 hearts.
        int beforeFriendly = DataManager.ResponseStageClose.DeckCardList[i].Friendly - DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly;
        if (beforeFriendly > 0) {
          beforeFriendly = (int)(beforeFriendly / favorabilityUpInterval_);
        } else {
          beforeFriendly = 0;
        }
        // Despite its name this holds the card's current total converted to hearts; a card at 150
        // points that gained 40 shows 110 before (2 hearts) and 150 now (3 hearts) at 40 per
        // heart.
        int addedFriendly = DataManager.ResponseStageClose.DeckCardList[i].Friendly;
        if (addedFriendly > 0) {
          addedFriendly = (int)(addedFriendly / favorabilityUpInterval_);
        } else {
          addedFriendly = 0;
        }
        Log.DebugHR ("beforeFriendly:" + beforeFriendly.ToString ());
        Log.DebugHR ("addedFriendly:" + addedFriendly.ToString ());
        Log.DebugHR ("maxHeartCount:" + maxHeartCount.ToString ());
        Log.DebugHR ("evolveLevel:" + evolveLevel.ToString ());
        girlsList_[i].GetComponentInChildren<GirlsFavoriteHeart>().SetFavoriteParameter(beforeFriendly, maxHeartCount, evolveLevel, addedFriendly, true);
      }
      // Hearts start at once here, because HeartAnimationStart only waits on the first pass.
      HeartAnimation ();
    }
    yield break;
  }
  /// <summary>
  /// Identifies this screen as the Favorability display, which OnApplicationPause compares against
  /// the current display.
  /// </summary>
  protected override GameManager.Displays Displays_ {
    get { return GameManager.Displays.Favorability; }
  }
  /// <summary>
  /// Entry point for screen taps and the event timer; it plays the OK sound and acts only while no
  /// popup flow has started.
  /// </summary>
  public void OnButton () {
    if (!popupOpened_) {
      MainSoundManager.Instance_.PlaySE (SeConst.Ok, null);
      OnButtonAction ();
    }
  }
  /// <summary>
  /// Builds all first-pass state from the stage-close response: hides the heart spray and tap
  /// prompt, zeroes the counters, parks leader and members at their slide start, then walks the
  /// seven slots to fill labels, icons, voice lists and flags before starting the texture loads.
  /// </summary>
  private void CallApi () {
    maxCardList_.Clear ();
    levelUpCardList_.Clear ();
    SpreadHeart_.SetActive (false);//ハート散らす
    TouchScreenSprite_.gameObject.SetActive (false);//タップしてください
    // The combo target comes straight from the response; the affection target is summed per slot
    // in the loop below.
    comboMax_ = DataManager.ResponseStageClose.PlayCombo;
    comboCount_ = 0;
    comboLabel_.text = comboCount_.ToString ();
    getFavorabilityMax_ = 0;
    getFavorabilityCount_ = 0;
    getFavorabilityLabel_.text = getFavorabilityCount_.ToString ();
    // Parked at the start x so the slides begin from the same place each pass; y and z are kept.
    CachedLeaderGirlTransform_.localPosition = new Vector3 (leaderGirlStartPositon_, CachedLeaderGirlTransform_.localPosition.y, CachedLeaderGirlTransform_.localPosition.z);
    memberGirls_.transform.localPosition = new Vector3 (memberGirlStartPositon_, memberGirls_.transform.localPosition.y, memberGirls_.transform.localPosition.z);
    iconTextureCardIdList_.Clear ();
    for (int i = 0; i < myCardMax_; i++) {
      if (i == 0) {
        leaderGirlTextureKey_ = DataManager.ResponseStageClose.DeckCardList[i].CardId.ToString ();
      } else {
        iconTextureCardIdList_.Add (DataManager.ResponseStageClose.DeckCardList[i].CardId.ToString ());
      }
      //カード報酬好感度
      getFavorabilityMax_ += DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly;
      // Only positive gains get a '+N' balloon text, and only when a balloon exists for the slot;
      // balloons with empty text are left alone by BalloonAnimation.
      if (i < balloons_.Count && DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly > 0) {
        balloons_[i].GetComponentInChildren<UILabel>().text = "+" + DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly.ToString ();
      }
      //ハートアニメーション関連
      int maxFavorability = 0;
      int rarity = 0;
      int maxHeartCount = 0;
      int evolveLevel = 0;
      // Starts as a blank card so the group comparisons below still run when no master entry
      // matches.
      MasterCard masterCard = new MasterCard ();
      Log.DebugHR ("最大好感度取得開始");
      foreach (MasterCard card in DataManager.MasterData.MasterCard) {
        if (DataManager.ResponseStageClose.DeckCardList[i].CardId == card.Card_id) {
          rarity = card.Rarity;
          maxFavorability = card.Friendly_max;
          evolveLevel = card.Evolve_level;
          maxHeartCount = GetHeartValue (evolveLevel);
          favorabilityUpInterval_ = (float)maxFavorability / maxHeartCount;
          masterCard = card;
          Log.DebugHR ("masterCardテスト出力：" + masterCard.Card_id);
          Log.DebugHR (i.ToString () + "のカードの最大好感度取得成功");
          break;
        }
      }
      // Labels are picked by position in the cell's child order: current value first, then '/max'.
      girlsList_[i].GetComponentsInChildren<UILabel>()[(int)GirlCardCellLabelOrder.NowFavorability].text = DataManager.ResponseStageClose.DeckCardList[i].Friendly.ToString ();
      girlsList_[i].GetComponentsInChildren<UILabel>()[(int)GirlCardCellLabelOrder.MaxFavorability].text = "/" + maxFavorability.ToString ();
      // A card at or above its max shows the icon; lines and voice lists are collected only when
      // it also gained affection this song.
      if (DataManager.ResponseStageClose.DeckCardList[i].Friendly >= maxFavorability) {
        maxIconList_[i].SetActive (true);
        if (DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly > 0) {
          MasterLinesCard acLinesCard = GetLinesCard (DataManager.ResponseStageClose.DeckCardList[i].CardId, ValdezoCardLinesGroupId.AfterMusic_FavoriteMax);
          if (acLinesCard != null) {
            friendlyMaxLinesList_.Add (acLinesCard);
          }
          foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
            // The first line for the card's group in the group for its full heart count is enough
            // to add the card to maxCardList_ and set the max flag, whether or not it has a voice.
            if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == GetVoiceGroupId (maxHeartCount)) {
              maxCardList_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
              Log.DebugHR (GetVoiceGroupId (5) + "のセリフがフラグを立てる(ボイスの存在は問わない)");
              isFaborabilityMax_ = true;
              break;
            }
          }
          //好感度MAXボイスリストに加える
          System.DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime ();
          foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
            if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteMax && line.Open_date <= gameTime) {
              if (line.Has_voice == (int)HasVoice.ExistAndUnlock) {
                maxCardListV_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
              }
              break;
            }
          }
        }
      } else {
        maxIconList_[i].SetActive (false);
      }
      //ハートアニメーション
      int beforeFriendly = DataManager.ResponseStageClose.DeckCardList[i].Friendly - DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly;
      if (beforeFriendly > 0) {
        beforeFriendly = (int)(beforeFriendly / favorabilityUpInterval_);
      } else {
        beforeFriendly = 0;
      }
      int addedFriendly = DataManager.ResponseStageClose.DeckCardList[i].Friendly;
      if (addedFriendly > 0) {
        addedFriendly = (int)(addedFriendly / favorabilityUpInterval_);
      } else {
        addedFriendly = 0;
      }
      Log.DebugHR ("beforeFriendly:" + beforeFriendly.ToString ());
      Log.DebugHR ("addedFriendly:" + addedFriendly.ToString ());
      Log.DebugHR ("maxHeartCount:" + maxHeartCount.ToString ());
      Log.DebugHR ("evolveLevel:" + evolveLevel.ToString ());
      girlsList_[i].GetComponentInChildren<GirlsFavoriteHeart>().SetFavoriteParameter(beforeFriendly, maxHeartCount, evolveLevel, addedFriendly, true);
      // More whole hearts now than before means the card crossed a heart boundary; from 2 to 3
      // hearts counts, from 110 to 115 points at 40 per heart does not.
      if (beforeFriendly < addedFriendly) {
        //対象カードの好感度レベルアップのセリフ取得
        MasterLinesCard acLinesCard = GetLinesCard (DataManager.ResponseStageClose.DeckCardList[i].CardId, ValdezoCardLinesGroupId.AfterMusic_FavoriteLevelUp);
        if (acLinesCard != null) {
          friendlyLevelUpLinesList_.Add (acLinesCard);
        }
        // Only SSR and above are checked for a line in the group matching the new heart count;
        // GetVoiceGroupId gives 0 for counts outside 1 to 5.
        if (RarityConverter.ConvertRarityFromInt (rarity) >= Rarity.SSR) {
          //SSR以上はセリフボイス判定
          foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
            if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == GetVoiceGroupId (addedFriendly)) {
              levelUpCardList_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
              Log.DebugHR (GetVoiceGroupId (addedFriendly) + "のセリフがあるのでフラグを立てる");
              isSSRGirlFavorabilityUp_ = true;
              break;
            }
          }
        }
        //好感度UPボイスリストに加える
        System.DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime ();
        foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
          if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteLevelUp && line.Open_date <= gameTime) {
            if (line.Has_voice == (int)HasVoice.ExistAndUnlock) {
              levelUpCardListV_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
            }
            break;
          }
        }
      }
      // Slot 0 hits no case in SetGirlIcons, so only the six members get level, colour and badge
      // set here.
      SetGirlIcons ((MyCardNum)i, DataManager.ResponseStageClose.DeckCardList[i]);
      // Any positive gain, maxed or not, puts the card in the friendly-up lists.
      if (DataManager.ResponseStageClose.DeckCardRoseList[i].Friendly > 0) {//フレンド報酬
        friendlyUpCardList_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
        //好感度UPボイスリストに加える
        System.DateTime gameTime = Singleton<DataManager>.Instance.GetGameTime ();
        foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
          if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteUp && line.Open_date <= gameTime) {
            if (line.Has_voice == (int)HasVoice.ExistAndUnlock) {
              friendlyUpCardListV_.Add (DataManager.ResponseStageClose.DeckCardList[i]);
            }
            break;
          }
        }
        MasterLinesCard acLinesCard = GetLinesCard (DataManager.ResponseStageClose.DeckCardList[i].CardId, ValdezoCardLinesGroupId.AfterMusic_FavoriteUp);
        if (acLinesCard != null) {
          friendlyUpLinesList_.Add (acLinesCard);
        }
      }
    }
    // Texture loads start only after the loop, once the leader key and all six icon ids are known.
    SetLeaderGirlCardTexture ();
    SetOtherGirlIconTexture ();
  }
  private void SetLeaderGirlCardTexture () {
    GetLeaderGirlCardTexture ();
  }
  /// <summary>
  /// The container is named by prefix plus card id; any earlier load in it is stopped before the
  /// new one, and the callback clears the container named by the id it receives.
  /// </summary>
  private void GetLeaderGirlCardTexture () {
    Singleton<TextureCacher>.Instance.GetContainer (leaderGirlLoadCountainerName_ + leaderGirlTextureKey_).StopLoad (leaderGirlRoadQueue_);
    leaderGirlRoadQueue_ = Singleton<TextureCacher>.Instance.GetContainer (leaderGirlLoadCountainerName_ + leaderGirlTextureKey_).LoadTexture (leaderGirlTexture_, Format.GirlsCard, leaderGirlTextureKey_, GetLeaderGirlCardTextureCallBack);
  }
  private void GetLeaderGirlCardTextureCallBack (string id) {
    TextureCacher.ClearByKey (leaderGirlLoadCountainerName_ + id);
  }
  private void SetOtherGirlIconTexture () {
    GetOtherGirlIconTexture ();
  }
  private void GetOtherGirlIconTexture () {
    //リーダーを除くキャラクター数分テクスチャを取得
    for (int i = 0; i < (myCardMax_ - 1); i++) {
      CallTextureCacher (i);
    }
  }
  private void CallTextureCacher (int i) {
    // Entry i maps to girlsList_[i + 1] because slot 0 is the leader; member icons use the same
    // container prefix with their own card id.
    Singleton<TextureCacher>.Instance.GetContainer (leaderGirlLoadCountainerName_ + iconTextureCardIdList_[i]).StopLoad (iconLoadQueue_);
    iconLoadQueue_ = Singleton<TextureCacher>.Instance.GetContainer (leaderGirlLoadCountainerName_ + iconTextureCardIdList_[i]).LoadTexture (girlsList_[i + 1].GetComponentInChildren<UITexture>(), Format.GirlsRoundIcon, iconTextureCardIdList_[i], GetOtherGirlIconTextureCallBack);
  }
  private void GetOtherGirlIconTextureCallBack (string id) {
    TextureCacher.ClearByKey (leaderGirlLoadCountainerName_ + id);
  }

  /// <summary>
  /// Clears both flags that send the first advance to the voice screen.
  /// </summary>
  private void InitFaborabilityFlags () {
    isFaborabilityMax_ = false;
    isSSRGirlFavorabilityUp_ = false;
  }
  /// <summary>
  /// Maps an evolve level of 0 to 3 to its heart count from HeartValue; any other level logs an
  /// error and returns 0.
  /// </summary>
  public int GetHeartValue (int evolveLevel) {
    int heartValue = 0;
    switch (evolveLevel) {
      case 0:
        heartValue = (int)HeartValue.RankPlus0;
        break;
      case 1:
        heartValue = (int)HeartValue.RankPlus1;
        break;
      case 2:
        heartValue = (int)HeartValue.RankPlus2;
        break;
      case 3:
        heartValue = (int)HeartValue.RankPlus3;
        break;
      default:
        Log.Error ("The evolve level exceeds the specified range. : " + evolveLevel);
        break;
    }
    return heartValue;
  }
  private void HeartAnimation () {
    Log.DebugHR ("ハートアニメーション開始命令");
    heartAnimationStartCoroutine = StartCoroutine (HeartAnimationStart ());
  }
  /// <summary>
  /// On the first pass the start is held back 0.84 seconds; on the return pass every cell's hearts
  /// start at once.
  /// </summary>
  private IEnumerator HeartAnimationStart () {
    if (ImpressionUp.voiceVisited == false) {//1周目は遅らせる
      yield return new WaitForSeconds (0.84f);
    }
    foreach (GameObject girl in girlsList_) {
      Log.DebugHR (girl.name + "のハートアニメーション開始");
      girl.GetComponentInChildren<GirlsFavoriteHeart>().StartHeartAnimation();
    }
  }
  /// <summary>
  /// Both coroutines start in the same frame: one snaps the leader to its start x, the other plays
  /// the slide sound and tweens it in.
  /// </summary>
  private void LeaderAnimation () {
    StartCoroutine (LeaderSlideAnimationSet ());
    StartCoroutine (LeaderSlideAnimationStart ());
  }
  private IEnumerator LeaderSlideAnimationSet () {
    leaderGirl_.transform.DOLocalMoveX (leaderGirlStartPositon_, 0f);//初期配置
    yield return null;
  }
  private IEnumerator LeaderSlideAnimationStart () {
    MainSoundManager.Instance_.PlaySE (SeConst.Slide);
    // After the 0.3 second tween the leader begins bobbing; the bob coroutine is not stored, so
    // nothing in this class stops it.
    leaderGirl_.transform.DOLocalMoveX (leaderGirlEndPosition_, leaderAnimationDuration_);//スライドアニメーション開始
    yield return new WaitForSeconds (leaderAnimationDuration_);
    //--- リーダーウェーブアニメーション ---
    StartCoroutine (LeaderGirlWaveAnimation ());
  }
  //ウェーブアニメーション用コルーチン
  private IEnumerator LeaderGirlWaveAnimation () {
    // x and z are frozen at the landed position; only y is rewritten each frame.
    Vector3 tempVec = CachedLeaderGirlTransform_.localPosition;
    while (true) {
      //                (振幅)                 (周波数)
      tempVec.y = leaderGirlWaveAmplitude * Mathf.Sin (Time.time * 2 * Mathf.PI * 1);
      CachedLeaderGirlTransform_.localPosition = tempVec;
      yield return null;
    }
  }
  /// <summary>
  /// Same snap-and-tween pattern as the leader, but the member tween starts after a 0.3 second
  /// wait, so members land about 0.6 seconds after the slide stage begins.
  /// </summary>
  private void MemberAnimation () {
    StartCoroutine (MemberSlideAnimationSet ());
    StartCoroutine (MemberSlideAnimationStart ());
  }
  private IEnumerator MemberSlideAnimationSet () {
    memberGirls_.transform.DOLocalMoveX (memberGirlStartPositon_, 0f);//初期配置
    yield return null;
  }
  private IEnumerator MemberSlideAnimationStart () {
    yield return new WaitForSeconds (memberAnimationDuration_);
    MainSoundManager.Instance_.PlaySE (SeConst.Slide);
    memberGirls_.transform.DOLocalMoveX (memberGirlEndPosition_, memberAnimationDuration_);//スライドアニメーション開始
  }

  //スライドアニメーション完了後にポップアップを開く
  private void OpenPlayGoalPopup () {
    // Tutorial path: it runs only if the stored state is still before TutorialEnd; otherwise this
    // call does nothing.
    if (tutorialFlag_) {
      if (DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialEnd) {//チュートリアルクリア以前ならば画面遷移する
        Menu_.gameObject.SetActive (true);//チュートリアル階層でメニュー非表示なので強制表示
        Menu_.Hide ();
        DisplayHeader_.gameObject.SetActive (true);//チュートリアル階層でヘッダー非表示なので強制表示
        DisplayHeader_.ResetTutorialState ();
        DisplayHeader_.Hide ();
        UserStatusHeader_.gameObject.SetActive (true);//チュートリアル階層でUserStatusHeader非表示なので強制表示
        UserStatusHeader_.Hide ();
        //画面遷移前にSECの再生と音量調整をするとライブ画面で曲が途切れる現象が発生したので画面遷移後にSEC再生するように対応
        if (IntroduceJudgement.NewIntroduceJudgement () > 0) {
          DataManager.LoginBonusPrepareData.GoToDisplay_ = GameManager.Displays.IntroduceAnimationTop;
        }
        // The clear flag is saved and the tutorial script started only in the callback of the
        // clear-screen log.
        tutorialScript.Logger4TutorialEvent (TutorialData.tutorialStatusType.TutorialClearScreen, delegate () {
          DataManager.UserPreference.TutorialClearFlag = true;
          UserPreferenceUtility.Save (DataManager.UserPreference);
          Singleton<EventManager2>.Instance.StartScript (EventManager2.EventType.Tutorial, -1, (int)TutorialData.tutorialStatusType.CampaignActEvent, null, GameManager.Displays.CampaignAct);
        });
      }
    } else {
      if (!popupOpened_) {
        // Set before the popup is built so a second tap or timer expiry cannot start another.
        popupOpened_ = true;
        PlayType confirmedPlayType = PlayType.None;
        //PlayTypeの合わせ直し
        var sp = (PlayType)DataManager.ResponseStageClose.PlayType;
        // Soul variants are folded into their plain types before the music set is built; SoulDaily
        // becomes Daily, and any other value passes through unchanged.
        switch (sp) {
          case PlayType.SoulNormal://魂(ノーマル)
            confirmedPlayType = PlayType.Normal;
            break;
          case PlayType.SoulDaily://魂(デイリー)
            confirmedPlayType = PlayType.Daily;
            break;
          case PlayType.SoulSpecial://魂(スペシャル)
            confirmedPlayType = PlayType.Special;
            break;
          default:
            confirmedPlayType = sp;
            break;
        }
        //MusicSelectで使用してるメソッドをそのまま使用
        //長いのでローカルに格納
        MusicSet make = MusicSelect.MusicSet.CreateMusicSet (
                          DataManager.ResponseStageClose.MusicId, confirmedPlayType);
        var dialog = DialogsManager.CreateDialog<NewMusicPlayGoalsPopup>
                     ("Prefab/Dialog/Dialogs/MusicPlay/NewMusicPlayGoalsPopup");
        // The difficulty is passed one lower than the response value.
        dialog.Init (make, DataManager.ResponseStageClose.Difficulty - 1, true);
        //ポップアップを開けるか判定を行ってからOpen＆CloseButton登録
        if (dialog.NeedOpen ()) {
          // The close button hands the OK sound and the reward and friend checks to the dialog's
          // own close routine as its continuation.
          EventDelegate.Set (dialog.closeButton_.onClick, () => {
            dialog.OnCloseButton (() => {
              MainSoundManager.Instance_.PlaySE (SeConst.Ok);
              OnPlayGoalPopupCloseButton ();
            });
          });
          dialog.OpenDialog (null);
        } else {
          OnPlayGoalPopupCloseButton ();
        }
      }
    }
  }
  //NewMusicPlayGoalsPopupからの閉じる処理
  public void OnPlayGoalPopupCloseButton () {
    //ドーム報酬
    if (DataManager.ResponseStageClose.StageRewardInfo.StageFirstRewardCount > 0) {
      // A stage first-clear reward count above 0 shows the rewards popup first; its OK leads to
      // the same friend check that runs directly when there is none.
      Log.DebugHR ("獲得報酬一覧ポップアップを開く");
      OpenGoalClearRewardsPopup ();
    } else {//ステージ報酬無しでのフレンド申請判定
      // The guest's profile is fetched; a friend request is offered only when the guest is not yet
      // a friend and can take a request, otherwise beginner popups open and end in
      // TransitionToMusicSelect.
      RequestProfileOther request = new RequestProfileOther ();
      request.PlayerCode = DataManager.ResponseStageClose.GuestInviteCode;
      Singleton<ApiManager>.Instance.ProfileOther (request, () => {
        if (DataManager.ResponseProfileOther.GuestProfile.IsFriend == 0 && DataManager.ResponseProfileOther.GuestProfile.IsFriendApplyReady == 1) {
          Log.DebugHR ("フレンドリクエスト");
          OpenFriendRequestPopup ();
        } else {
          BeginnerImagePopupManager.OpenAllPopup (TransitionToMusicSelect);
        }
      });
    }
  }
  //獲得報酬一覧ポップアップ表示
  public void OpenGoalClearRewardsPopup () {
    //ポップアップ起動
    goalClearRewardsPop_ = DialogsManager.CreateDialog<GoalClearRewardsPop> (GoalClearRewardsPop.popupPath_);
    //ポップアップボタン
    EventDelegate.Set (goalClearRewardsPop_.okButton_.onClick, OnGoalClearRewardsPopupOKButton);
    // OK, close and back all run the same handler.
    EventDelegate.Set (goalClearRewardsPop_.closeButton_.onClick, OnGoalClearRewardsPopupOKButton);
    goalClearRewardsPop_.backButtonAction_ = OnGoalClearRewardsPopupOKButton;
    goalClearRewardsPop_.OpenDialog (null);
  }
  //獲得報酬一覧ポップアップOKボタン
  public void OnGoalClearRewardsPopupOKButton () {
    // Closes the rewards popup, then runs the friend check with the same rule as
    // OnPlayGoalPopupCloseButton.
    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
    goalClearRewardsPop_.CloseDialog ();
    RequestProfileOther request = new RequestProfileOther ();
    request.PlayerCode = DataManager.ResponseStageClose.GuestInviteCode;
    Singleton<ApiManager>.Instance.ProfileOther (request, () => {
      if (DataManager.ResponseProfileOther.GuestProfile.IsFriend == 0 && DataManager.ResponseProfileOther.GuestProfile.IsFriendApplyReady == 1) {
        Log.DebugHR ("フレンド申請");
        OpenFriendRequestPopup ();
      } else {
        BeginnerImagePopupManager.OpenAllPopup (TransitionToMusicSelect);
      }
    });
  }
  public void OpenFriendRequestPopup () {
    // Built from the guest's invite code and card id in the stage response, and shown with the
    // profile just fetched.
    FriendStatus friend = new FriendStatus (DataManager.ResponseStageClose.GuestInviteCode, DataManager.ResponseStageClose.GuestCardMasterId);
    friendRequestPopup_ = DialogsManager.CreateDialog<FriendRequestPopupDialog> (FriendRequestPopupDialog.popupPath_, dialogYard_);
    // After opening, the event timer is restarted so that its expiry acts like the back button.
    friendRequestPopup_.OpenDialog (() => {
      if (EventUtility.IsTimerEnable ()) {
        EventUtility.ForeGroundTimer.RestartTimer (gameObject, delegate () {
          friendRequestPopup_.backButtonAction_.Invoke ();
        });
      }
    }, friend, DataManager.ResponseProfileOther);
    // Request, cancel and back all end by leaving the screen; play type 10 goes to MoveEventTop,
    // any other type to the beginner popups.
    EventDelegate.Set (friendRequestPopup_.requestButton_.onClick, OnRequestButton);
    EventDelegate.Set (friendRequestPopup_.cancelButton_.onClick, OnCancelButton);
    friendRequestPopup_.backButtonAction_ = OnFriendRequestBackButton;
  }
  private void OnRequestButton () {
    MainSoundManager.Instance_.PlaySE (SeConst.Ok);
    RequestFriendSendapply request = new RequestFriendSendapply ();
    request.PlayerCode = friendRequestPopup_.friendStatus_.UserCode_;
    // The apply call must complete before the screen moves on and the popup closes.
    Singleton<ApiManager>.Instance.FriendSendapply (request, () => {
      Log.DebugHR ("フレンド申請を行いました");
      if (DataManager.ResponseStageClose.PlayType != 10 /* イベントソウル以外 */) {
        BeginnerImagePopupManager.OpenAllPopup (TransitionToMusicSelect);
      } else {
        MoveEventTop ();
      }
      friendRequestPopup_.CloseDialog ();
    });
  }
  private void OnCancelButton () {
    MainSoundManager.Instance_.PlaySE (SeConst.Cancel);
    if (DataManager.ResponseStageClose.PlayType != 10 /* イベントソウル以外 */) {
      BeginnerImagePopupManager.OpenAllPopup (TransitionToMusicSelect);
    } else {
      MoveEventTop ();
    }
    friendRequestPopup_.CloseDialog ();
  }
  private void OnFriendRequestBackButton () {
    MainSoundManager.Instance_.PlaySE (SeConst.PopupClose);
    if (DataManager.ResponseStageClose.PlayType != 10 /* イベントソウル以外 */) {
      BeginnerImagePopupManager.OpenAllPopup (TransitionToMusicSelect);
    } else {
      MoveEventTop ();
    }
    friendRequestPopup_.CloseDialog ();
  }
  /// <summary>
  /// Sets one member slot's level labels, frame tint, level text tint and rarity badge from the
  /// card's master entry; only the main label is tinted, the back label keeps its colour.
  /// </summary>
  private void SetGirlIcons (MyCardNum cardNum, CardInfo cardInfo) {
    switch (cardNum) {
      case MyCardNum.CardTL_://カードスロット 左上
        levelLabelBackTL_.text = "Lv." + cardInfo.Level;
        levelLabelMainTL_.text = "Lv." + cardInfo.Level;
        // A card with no master entry keeps whatever frame, colour and badge the slot already had.
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteTL_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);//枠色
            levelLabelMainTL_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);//レベルのテキスト色
            raritySpriteTL_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);//レアリティ
            break;
          }
        }
        break;
      case MyCardNum.CardTC_:
        levelLabelBackTC_.text = "Lv." + cardInfo.Level;
        levelLabelMainTC_.text = "Lv." + cardInfo.Level;
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteTC_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            levelLabelMainTC_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            raritySpriteTC_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);
            break;
          }
        }
        break;
      case MyCardNum.CardTR_:
        levelLabelMainTR_.text = "Lv." + cardInfo.Level;
        levelLabelBackTR_.text = "Lv." + cardInfo.Level;
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteTR_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            levelLabelMainTR_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            raritySpriteTR_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);
            break;
          }
        }
        break;
      case MyCardNum.CardBL_:
        levelLabelBackBL_.text = "Lv." + cardInfo.Level;
        levelLabelMainBL_.text = "Lv." + cardInfo.Level;
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteBL_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            levelLabelMainBL_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            raritySpriteBL_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);
            break;
          }
        }
        break;
      case MyCardNum.CardBC_:
        levelLabelBackBC_.text = "Lv." + cardInfo.Level;
        levelLabelMainBC_.text = "Lv." + cardInfo.Level;
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteBC_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            levelLabelMainBC_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            raritySpriteBC_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);
            break;
          }
        }
        break;
      case MyCardNum.CardBR_:
        levelLabelBackBR_.text = "Lv." + cardInfo.Level;
        levelLabelMainBR_.text = "Lv." + cardInfo.Level;
        foreach (MasterCard card in DataManager.MasterData.MasterCard) {
          if (cardInfo.CardId == card.Card_id) {
            frameSpriteBR_.color = ValdezoColor.GetFaintColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            levelLabelMainBR_.color = ValdezoColor.GetThinColorByValdezoAttribute ((ValdezoAttribute)card.Category);
            raritySpriteBR_.spriteName = RaritySpriteConverter (card.Category, card.Rarity);
            break;
          }
        }
        break;
    }
  }
  /// <summary>
  /// Marks the chain as running, starts the count-up and plays the celebrate sound if any SSR
  /// level-up was found.
  /// </summary>
  private void UpAnimation () {
    isAnimation_ = true;//これが起動の合図
    if (isAnimation_) {
      Log.DebugHR ("もろもろのアニメーションを開始");
      countUpAnimationCoroutine = StartCoroutine (CountUpAnimation ());
      PlaylevelUpSE ();
    }
  }
  /// <summary>
  /// Each frame adds 1 and then, if it still fits, 10 to each counter; a combo of 25 shows 11, 22,
  /// 23, 24, 25, so large totals rise by 11 a frame and finish by ones.
  /// </summary>
  private IEnumerator CountUpAnimation () {
    if (isAnimation_) {
      Log.DebugHR ("カウントアップ開始");
      while (isAnimation_) {
        if (comboCount_ < comboMax_) {
          if (comboCount_ + 1 <= comboMax_) {
            comboCount_ += 1;
          }
          comboLabel_.text = comboCount_.ToString ();
        }
        if (comboCount_ < comboMax_) {
          if (comboCount_ + 10 <= comboMax_) {
            comboCount_ += 10;
          }
          comboLabel_.text = comboCount_.ToString ();
        }
        if (getFavorabilityCount_ < getFavorabilityMax_) {
          if (getFavorabilityCount_ + 1 <= getFavorabilityMax_) {
            getFavorabilityCount_ += 1;
          }
          getFavorabilityLabel_.text = getFavorabilityCount_.ToString ();
        }
        if (getFavorabilityCount_ < getFavorabilityMax_) {
          if (getFavorabilityCount_ + 10 <= getFavorabilityMax_) {
            getFavorabilityCount_ += 10;
          }
          getFavorabilityLabel_.text = getFavorabilityCount_.ToString ();
        }
        //数値が追いついたら
        if (comboMax_ <= comboCount_ && getFavorabilityMax_ <= getFavorabilityCount_) {
          Log.DebugHR ("カウントアップ終了");
          comboCount_ = comboMax_;
          getFavorabilityCount_ = getFavorabilityMax_;
          slideInAnimationCoroutine = StartCoroutine (SlideInAnimation ());
          yield break;
        }
        PlayCountUpSE ();
        yield return null;
      }
    }
  }
  /// <summary>
  /// Starts both slides, waits 0.3 seconds, then starts the scale stage.
  /// </summary>
  private IEnumerator SlideInAnimation () {
    if (isAnimation_) {
      Log.DebugHR ("スライドアニメーション開始");
      LeaderAnimation ();
      MemberAnimation ();
      yield return new WaitForSeconds (0.3f);//スライドアニメーション用
      scaleUpAnimationCoroutine = StartCoroutine (ScaleUpAnimation ());
    }
  }
  /// <summary>
  /// Timeline after the slide wait: the label grows to 1.2 over 0.4 s, hearts spray at 0.8 s, the
  /// label shrinks back over 0.4 s from 1.2 s, and balloons start at 1.6 s.
  /// </summary>
  private IEnumerator ScaleUpAnimation () {
    if (isAnimation_) {
      Log.DebugHR ("スケールアニメーション開始");
      getFavorabilityLabel_.transform.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 0.4f);
      yield return new WaitForSeconds (0.8f);
      HeartSpreadAnimation ();//ハート散らす
      yield return new WaitForSeconds (0.4f);//スケールアニメーション
      getFavorabilityLabel_.transform.DOScale (Vector3.one, 0.4f);
      yield return new WaitForSeconds (0.4f);
      balloonAnimationCoroutine = StartCoroutine (BalloonAnimation ());
    }
  }
  private void HeartSpreadAnimation () {
    // The spray shows only when the summed gain is positive.
    if (isAnimation_ && getFavorabilityMax_ > 0) {
      Log.DebugHR ("ハート散らすアニメーション開始");
      SpreadHeart_.SetActive (true);
    }
  }
  private IEnumerator BalloonAnimation () {
    if (isAnimation_) {
      // The heart gauges start before the balloon check, so the tap prompt still arrives when no
      // card gained affection.
      heartAddAnimationCoroutine = StartCoroutine (HeartAddAnimation ());
      //そもそも好感度が一つでも上がっているキャラがいるかどうか
      bool isSameOneGetted = false;
      GameObject baseBalloon = balloons_[0];
      // The first slot with a positive gain supplies the balloon whose alpha times both fades; the
      // deck index is used directly as the balloon index.
      for (int ind = 0; ind < DataManager.ResponseStageClose.DeckCardRoseList.Count; ind++) {
        if (DataManager.ResponseStageClose.DeckCardRoseList[ind].Friendly > 0) {
          baseBalloon = balloons_[ind];
          isSameOneGetted = true;
          break;
        }
      }
      if (!isSameOneGetted) {
        Log.DebugHR ("吹き出し中止");
        yield break;
      }
      Log.DebugHR ("吹き出し開始");
      // Fade in: every balloon with text gains 0.04 alpha and rises 0.01 per frame until the base
      // balloon reaches 1, about 25 frames from 0.0001.
      while (!(baseBalloon.GetComponent<UIWidget> ().alpha >= 1f)) {
        Log.DebugHR ("加算中");
        foreach (GameObject balloon in balloons_) {
          var text = balloon.GetComponentInChildren<UILabel>();
          if (text != null) {
            if (!string.IsNullOrEmpty (text.text)) {
              balloon.GetComponent<UIWidget> ().alpha += balloonAddAlpha_;
              balloon.transform.Translate (0, balloonAnimationAddY_, 0);
            }
          } else {
            // A balloon without a label resets all balloons and ends the stage.
            Log.DebugHR ("吹き出しnullった。BalloonAnimationコルーチン停止");
            BalloonAnimationReady ();
            yield break;
          }
        }
        yield return null;
      }
      Log.DebugHR ("停止中");
      yield return new WaitForSeconds (balloonStopTime_);
      Log.DebugHR ("停止解除");
      // Fade out mirrors fade in, still rising, until the base balloon is at or below 0.0001.
      while (!(baseBalloon.GetComponent<UIWidget> ().alpha <= 0.0001f)) {
        Log.DebugHR ("減算中");
        foreach (GameObject balloon in balloons_) {
          var text = balloon.GetComponentInChildren<UILabel>();
          if (text != null) {
            if (!string.IsNullOrEmpty (text.text)) {
              balloon.GetComponent<UIWidget> ().alpha -= balloonAddAlpha_;
              balloon.transform.Translate (0, balloonAnimationAddY_, 0);
            }
          } else {
            Log.DebugHR ("吹き出しnullった。BalloonAnimationコルーチン停止");
            BalloonAnimationReady ();
            yield break;
          }
        }
        yield return null;
      }
    }
  }
  //ドームシーンからハートアニメーションスタート
  private IEnumerator HeartAddAnimation () {
    //ハートアニメーション
    Log.DebugHR ("ハート増加アニメーション開始");
    // Starts every cell's hearts, then polls each frame and ends the chain through
    // ActiveTapScreenSprite as soon as any animator is not started, not in the Up state, or
    // looping.
    foreach (GameObject girl in girlsList_) {
      Log.DebugHR (girl.name + "のハートアニメーション開始");
      girl.GetComponentInChildren<GirlsFavoriteHeart>().StartHeartAnimation();
    }
    while (true) {
      foreach (GameObject girl in girlsList_) {
        Animator[] anims = girl.GetComponentsInChildren<Animator> ();
        foreach (Animator anim in anims) {
          // One failing animator is enough to end the wait; it continues only while every animator
          // in every cell is started, in Up and not looping.
          if (!anim.GetBool ("isStart") || anim.GetInteger ("state") != (int)GirlsFavoriteHeart.HeartState.Up || anim.GetBool ("isLoop")) {
            ActiveTapScreenSprite ();
            yield break;
          }
        }
      }
      yield return null;
    }
  }
  /// <summary>
  /// Resets the voice cache for each deck card's group, skipping ids with no master entry.
  /// </summary>
  private void VoiceCacheClear () {
    foreach (var row in DataManager.ResponseStageClose.DeckCardList) {
      MasterCard master = DataManager.MasterData.MasterCard.Find (obj => obj.Card_id == row.CardId);
      if (master != null) {
        Singleton<CardVoiceLibraryManager>.Instance.CacheResetBy (master.Group_id);
      }
    }
  }
  /// <summary>
  /// Tries voice sources in the order max, level-up, friendly-up, then all deck cards; an empty
  /// tier is skipped, and a tier whose pick has no master entry falls through to the next.
  /// </summary>
  private void PlayRandomVoice () {
    //キャッシュをクリアする
    VoiceCacheClear ();
    // Voices play only while the chain flag is set.
    if (isAnimation_) {
      //好感度最大のカードがあるかどうか
      if (maxCardListV_.Count > 0) {
        if (PlayRandomVoiceFromMax ()) {
          return;
        }
      }
      //好感度レベルアップのカードがあるかどうか
      if (levelUpCardListV_.Count > 0) {
        if (PlayRandomVoiceFromLevelUp ()) {
          return;
        }
      }
      //フレンド報酬によって好感度上がっているカードがあるかどうか
      if (friendlyUpCardListV_.Count > 0) {
        if (PlayRandomVoiceFromFriendlyUp ()) {
          return;
        }
      }
      PlayRandomVoiceFromAll ();
    }
  }
  private void PlaylevelUpSE () {
    //SE
    if (levelUpCardList_.Count > 0) {
      //好感度レベルアップはお祝いSE
      MainSoundManager.Instance_.PlaySE (SeConst.Celebrate);
    }
  }
  private bool PlayRandomVoiceFromMax () {
    // Random.Range with int bounds excludes the upper bound, so any index can be drawn; with 3
    // cards it returns 0, 1 or 2.
    CardInfo card = maxCardListV_[Random.Range (0, maxCardListV_.Count)];
    foreach (MasterCard master in DataManager.MasterData.MasterCard) {
      if (master.Card_id == card.CardId) {
        int lineId = (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteMax;
        // The voice is looked up by the card's group id and the lines group id, both passed as
        // strings.
        MainSoundManager.Instance_.PlayVoiceByCardId (master.Group_id.ToString (), lineId.ToString ());
        return true;
      }
    }
    return false;
  }
  private bool PlayRandomVoiceFromLevelUp () {
    CardInfo card = levelUpCardListV_[Random.Range (0, levelUpCardListV_.Count)];
    foreach (MasterCard master in DataManager.MasterData.MasterCard) {
      if (master.Card_id == card.CardId) {
        int lineId = (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteLevelUp;
        MainSoundManager.Instance_.PlayVoiceByCardId (master.Group_id.ToString (), lineId.ToString ());
        return true;
      }
    }
    return false;
  }
  private bool PlayRandomVoiceFromFriendlyUp () {
    CardInfo card = friendlyUpCardListV_[Random.Range (0, friendlyUpCardListV_.Count)];
    foreach (MasterCard master in DataManager.MasterData.MasterCard) {
      if (master.Card_id == card.CardId) {
        int lineId = (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteUp;
        MainSoundManager.Instance_.PlayVoiceByCardId (master.Group_id.ToString (), lineId.ToString ());
        return true;
      }
    }
    return false;
  }
  /// <summary>
  /// Gathers deck cards whose first friendly-up line has an unlocked voice, without checking open
  /// dates, and plays one at random; with none it stays silent.
  /// </summary>
  private void PlayRandomVoiceFromAll () {
    List<CardInfo> hasVoiceCards = new List<CardInfo> ();
    for (int i = 0; i < myCardMax_; i++) {
      foreach (MasterCard masterCard in DataManager.MasterData.MasterCard) {
        if (DataManager.ResponseStageClose.DeckCardList[i].CardId == masterCard.Card_id) {
          foreach (MasterLinesCard line in DataManager.MasterData.MasterLinesCard) {
            if (line.Card_group_id == masterCard.Group_id && line.Lines_group_id == (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteUp) {
              if (line.Has_voice == (int)HasVoice.ExistAndUnlock) {
                hasVoiceCards.Add (DataManager.ResponseStageClose.DeckCardList[i]);
                Log.DebugHR ("ボイスある" + line.Subtitle);
              }
              break;
            }
          }
          break;
        }
      }
    }
    if (hasVoiceCards.Count <= 0) {
      return;
    }
    int cardInt = Random.Range (0, hasVoiceCards.Count);
    foreach (MasterCard master in DataManager.MasterData.MasterCard) {
      if (master.Card_id == hasVoiceCards[cardInt].CardId) {
        int lineId = (int)ValdezoCardLinesGroupId.AfterMusic_FavoriteUp;
        MainSoundManager.Instance_.PlayVoiceByCardId (master.Group_id.ToString (), lineId.ToString ());
        break;
      }
    }
  }
  /// <summary>
  /// Final chain step: shows the tap prompt, tries a voice and clears the flag so the next tap
  /// advances.
  /// </summary>
  private void ActiveTapScreenSprite () {
    Log.DebugHR ("タップしてください開始");
    TouchScreenSprite_.gameObject.SetActive (true);
    PlayRandomVoice ();
    isAnimation_ = false;
  }
  /// <summary>
  /// Three outcomes: during the chain, jump to the end state; on the first pass afterwards, go to
  /// the voice screen or the popups; on the return pass, reset the flag and go to the popups.
  /// </summary>
  private void OnButtonAction () {//ボタンのコールバック
    if (isAnimation_) {//カウントアップ等のアニメーション中
      // Counters and labels jump to their targets before the chain's coroutines are stopped.
      comboCount_ = comboMax_;
      comboLabel_.text = comboMax_.ToString ();
      getFavorabilityCount_ = getFavorabilityMax_;
      getFavorabilityLabel_.text = getFavorabilityMax_.ToString ();
      isAnimation_ = false;
      if (countUpAnimationCoroutine != null) {
        StopCoroutine (countUpAnimationCoroutine);
      }
      if (slideInAnimationCoroutine != null) {
        StopCoroutine (slideInAnimationCoroutine);
      }
      if (scaleUpAnimationCoroutine != null) {
        StopCoroutine (scaleUpAnimationCoroutine);
      }
      if (balloonAnimationCoroutine != null) {
        StopCoroutine (balloonAnimationCoroutine);
      }
      //表示位置
      leaderGirl_.transform.localPosition = new Vector3 (leaderGirlEndPosition_, leaderGirl_.transform.localPosition.y, leaderGirl_.transform.localPosition.z);
      memberGirls_.transform.localPosition = new Vector3 (memberGirlEndPosition_, memberGirls_.transform.localPosition.y, memberGirls_.transform.localPosition.z);
      //好感度獲得報酬の吹き出しのスケールをリセット
      getFavorabilityLabel_.transform.DOScale (Vector3.one, 0f);
      //ハートアニメーションの中身を種類してアニメ止める
      if (heartAnimationStartCoroutine != null) {
        StopCoroutine (heartAnimationStartCoroutine);
      }
      if (heartAddAnimationCoroutine != null) {
        StopCoroutine (heartAddAnimationCoroutine);
      }
      // Each cell's hearts are reset and then shown in their end state.
      foreach (GameObject girl in girlsList_) {
        girl.GetComponentInChildren<GirlsFavoriteHeart>().ResetAnimation();
        girl.GetComponentInChildren<GirlsFavoriteHeart> ().ResultAnimation ();
      }
      TouchScreenSprite_.gameObject.SetActive (true);
      PlayRandomVoice ();
    } else if (ImpressionUp.voiceVisited == false) {
      // Marking the pass now means the voice screen, on return, gets only the heart replay.
      ImpressionUp.voiceVisited = true;
      Log.DebugHR ("max" + isFaborabilityMax_);
      Log.DebugHR ("up" + isSSRGirlFavorabilityUp_);
      // A max line or an SSR level-up line sends the player to the voice screen with the spray
      // hidden; otherwise play type 10 checks the guest for a friend request and other types open
      // the goal popup.
      if (isFaborabilityMax_ || isSSRGirlFavorabilityUp_) {
        SpreadHeart_.SetActive (false);
        GameManager.Instance_.SlideTransitionDisplay (GameManager.Displays.FavorabilityVoice);
      } else if (DataManager.ResponseStageClose.PlayType == 10 /* イベントソウル */) {
        if (!popupOpened_) {
          popupOpened_ = true;
          RequestProfileOther request = new RequestProfileOther ();
          request.PlayerCode = DataManager.ResponseStageClose.GuestInviteCode;
          Singleton<ApiManager>.Instance.ProfileOther (request, () => {
            if (DataManager.ResponseProfileOther.GuestProfile.IsFriend == 0 && DataManager.ResponseProfileOther.GuestProfile.IsFriendApplyReady == 1) {
              Log.DebugHR ("フレンド申請");
              OpenFriendRequestPopup ();
            } else {
              MoveEventTop ();
            }
          });
        }
      } else {
        OpenPlayGoalPopup ();
      }
    } else {
      // Return pass: the flag goes back to false so the next visit runs the full pass, then the
      // same exit as the first pass without the voice-screen check.
      ImpressionUp.voiceVisited = false;
      if (DataManager.ResponseStageClose.PlayType == 10 /* イベントソウル */) {
        if (!popupOpened_) {
          popupOpened_ = true;
          RequestProfileOther request = new RequestProfileOther ();
          request.PlayerCode = DataManager.ResponseStageClose.GuestInviteCode;
          Singleton<ApiManager>.Instance.ProfileOther (request, () => {
            if (DataManager.ResponseProfileOther.GuestProfile.IsFriend == 0 && DataManager.ResponseProfileOther.GuestProfile.IsFriendApplyReady == 1) {
              Log.DebugHR ("フレンド申請");
              OpenFriendRequestPopup ();
            } else {
              MoveEventTop ();
            }
          });
        }
      } else {
        OpenPlayGoalPopup ();
      }
    }
  }
  /// <summary>
  /// Runs when the beginner popups close and continues to TransitionToMusicSelect.
  /// </summary>
  private void BeginnerPopupCloseAction () {
    Log.DebugHR ("BeginnerPopupCloseActionが呼ばれた");
    TransitionToMusicSelect ();
  }
  /// <summary>
  /// Maps rarity and attribute to a badge sprite name; a rarity or attribute outside the listed
  /// cases returns an empty string.
  /// </summary>
  private string RaritySpriteConverter (int attribute, int rarity) {
    switch ((Rarity)rarity) {
      case Rarity.N:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkN_;
          case ValdezoAttribute.Orange:
            return rarityOrangeN_;
          case ValdezoAttribute.Yellow:
            return rarityYellowN_;
          case ValdezoAttribute.Green:
            return rarityGreenN_;
          case ValdezoAttribute.Blue:
            return rarityBlueN_;
        }
        break;
      case Rarity.NPlus:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkNPlus_;
          case ValdezoAttribute.Orange:
            return rarityOrangeNPlus_;
          case ValdezoAttribute.Yellow:
            return rarityYellowNPlus_;
          case ValdezoAttribute.Green:
            return rarityGreenNPlus_;
          case ValdezoAttribute.Blue:
            return rarityBlueNPlus_;
        }
        break;
      case Rarity.R:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkR_;
          case ValdezoAttribute.Orange:
            return rarityOrangeR_;
          case ValdezoAttribute.Yellow:
            return rarityYellowR_;
          case ValdezoAttribute.Green:
            return rarityGreenR_;
          case ValdezoAttribute.Blue:
            return rarityBlueR_;
        }
        break;
      case Rarity.RPlus:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkRPlus_;
          case ValdezoAttribute.Orange:
            return rarityOrangeRPlus_;
          case ValdezoAttribute.Yellow:
            return rarityYellowRPlus_;
          case ValdezoAttribute.Green:
            return rarityGreenRPlus_;
          case ValdezoAttribute.Blue:
            return rarityBlueRPlus_;
        }
        break;
      case Rarity.SR:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkSR_;
          case ValdezoAttribute.Orange:
            return rarityOrangeSR_;
          case ValdezoAttribute.Yellow:
            return rarityYellowSR_;
          case ValdezoAttribute.Green:
            return rarityGreenSR_;
          case ValdezoAttribute.Blue:
            return rarityBlueSR_;
        }
        break;
      case Rarity.SRPlus:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkSRPlus_;
          case ValdezoAttribute.Orange:
            return rarityOrangeSRPlus_;
          case ValdezoAttribute.Yellow:
            return rarityYellowSRPlus_;
          case ValdezoAttribute.Green:
            return rarityGreenSRPlus_;
          case ValdezoAttribute.Blue:
            return rarityBlueSRPlus_;
        }
        break;
      case Rarity.SSR:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkSSR_;
          case ValdezoAttribute.Orange:
            return rarityOrangeSSR_;
          case ValdezoAttribute.Yellow:
            return rarityYellowSSR_;
          case ValdezoAttribute.Green:
            return rarityGreenSSR_;
          case ValdezoAttribute.Blue:
            return rarityBlueSSR_;
        }
        break;
      case Rarity.SSRPlus:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkSSRPlus;
          case ValdezoAttribute.Orange:
            return rarityOrangeSSRPlus;
          case ValdezoAttribute.Yellow:
            return rarityYellowSSRPlus;
          case ValdezoAttribute.Green:
            return rarityGreenSSRPlus;
          case ValdezoAttribute.Blue:
            return rarityBlueSSRPlus;
        }
        break;
      case Rarity.UR:
        switch ((ValdezoAttribute)attribute) {
          case ValdezoAttribute.Pink:
            return rarityPinkUR_;
          case ValdezoAttribute.Orange:
            return rarityOrangeUR_;
          case ValdezoAttribute.Yellow:
            return rarityYellowUR_;
          case ValdezoAttribute.Green:
            return rarityGreenUR_;
          case ValdezoAttribute.Blue:
            return rarityBlueUR_;
        }
        break;
    }
    return string.Empty;
  }
  /// <summary>
  /// Adds the count-up sound only while fewer than 12 effects are reported playing.
  /// </summary>
  private void PlayCountUpSE () {
    if (MainSoundManager.Instance_.PlaySeCount () < 12) {
      MainSoundManager.Instance_.PlaySE (SeConst.CountUp);
    }
  }
  /// <summary>
  /// Play type 10 goes to the event screens; other types pass through the lesson-time and event
  /// data checks before music select.
  /// </summary>
  private void TransitionToMusicSelect () {
    if (DataManager.ResponseStageClose.PlayType == 10) {
      //イベントソウルのとき
      MoveEventTop();
      return;
    }
    //遷移前に新曲開放のお知らせのチェック
    CheckNewMusicData ();
  }

  //楽曲追加・更新情報ポップアップ
  private void CheckNewMusicData () {
    // Default finish: updates event data from the stage response and fades to music select from
    // either callback.
    System.Action complete = () => {
      var data = DataManager.ResponseStageClose;
      Valdezo.Scene.EventScene.EventUtility.UpdateSoulEventDataOnClose(
        data,
        () => {
          GameManager.Instance_.FadeTransitionDisplay(
            GameManager.Displays.MusicSelectRotate, Color.black);
        },
        () => {
          GameManager.Instance_.FadeTransitionDisplay(
            GameManager.Displays.MusicSelectRotate, Color.black);
        });
    };
    CheckNewLessonTimeMusicData (complete);
  }
  private void CheckNewLessonTimeMusicData (System.Action complete) {
    // A missing or empty lesson time list skips the lesson check.
    if (DataManager.ResponseHomeGethomeinfo.LessonTimeList == null) {
      complete ();
      return;
    }
    if (DataManager.ResponseHomeGethomeinfo.LessonTimeList.Count == 0) {
      complete ();
      return;
    }
    // A lesson time started by this stage opens a forced popup whose button marks lesson-time
    // music and fades to music select; that path skips the complete action and its event data
    // update.
    if (DataManager.ResponseStageClose.IsLessonTimeStart == 1) {
      var onClick = new EventDelegate.Callback (() => {
        GameManager.Instance_.isLessonTimeMusic = true;
        GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MusicSelectRotate, Color.black);
      });
      OpenForceMusicSelectPopup (onClick);
    } else {
      complete ();
    }
  }

  //楽曲選択へ強制遷移するポップアップを開く
  private void OpenForceMusicSelectPopup (EventDelegate.Callback buttonCallBack) {
    // Shows a normal-size common popup with one pink button that runs the given callback; it is
    // closable and not blocking.
    Scene.CommonUI.PopUpDefinition.PopUp popup = Valdezo.Scene.CommonUI.CommonUIManager.Instance_.PopUp_;
    int size = (int)PopUpDefinition.PopUp.Size.Normal;//サイズ
    // Title text is prefixed with two spaces.
    string title = "  " + Localization.Get ("Soul_Event_UpdateDataPopup_Title");
    string description = Localization.Get ("Soul_Event_UpdateDataPopup_Detail");
    List<PopUpDefinition.ButtonData> buttons = new List<PopUpDefinition.ButtonData> ();
    buttons.Add (new PopUpDefinition.ButtonData (PopUpDefinition.ButtonData.Type.Pink,
                         Localization.Get ("Soul_Event_UpdateDataPopup_Ok"), new EventDelegate (buttonCallBack)));
    popup.Activate ((PopUpDefinition.PopUp.Size)size, title, description, buttons, /*closable*/true, /*blocking*/false);
  }

  /// <summary>
  /// Stops the balloon stage and moves every balloon up by 10000 units.
  /// </summary>
  private void BalloonAnimationSkip () {
    StopCoroutine (balloonAnimationCoroutine);
    balloons_.ForEach ((balloon) => {
      balloon.transform.Translate (0, 10000, 0);
    });
  }

  /// <summary>
  /// Sets every balloon to alpha 0.0001, the level the fade-out stops at, and puts the leader's at
  /// (-709, 300) and the members' at the origin; balloons_ must hold at least seven entries.
  /// </summary>
  private void BalloonAnimationReady () {
    for (int i = 0; i < myCardMax_; i++) {
      balloons_[i].GetComponent<UIWidget> ().alpha = 0.0001f;
      if (i == 0) {//リーダー
        balloons_[i].transform.localPosition = new Vector3 (-709f, 300f, 0f);
      } else {//メンバー
        balloons_[i].transform.localPosition = new Vector3 (0, 0, 0);
      }
    }
  }
  //周回演出用微修正
  private int GetVoiceGroupId (int heartCount) {
    // Maps a heart count of 1 to 5 to its lines group id; any other count returns 0.
    switch (heartCount) {
      case 1:
        return (int)ValdezoHeartGroupId.One;
      case 2:
        return (int)ValdezoHeartGroupId.Two;
      case 3:
        return (int)ValdezoHeartGroupId.Three;
      case 4:
        return (int)ValdezoHeartGroupId.Four;
      case 5:
        return (int)ValdezoHeartGroupId.Five;
      default:
        return 0;
    }
  }
  // カードIDからマスターを検索
  // マスターからカードグループIDを取得してMasterLinesCard探す
  private MasterLinesCard GetLinesCard (int cardId, ValdezoCardLinesGroupId linesGroupId) {
    // cardIDかから検索
    int cardGroupId = -1;
    // cardGroupId stays -1 when the card is not in the master list, and then only a lines entry
    // with group -1 could match.
    foreach (MasterCard card in DataManager.MasterData.MasterCard) {
      if (cardId == card.Card_id) {
        cardGroupId = card.Group_id;
        break;
      }
    }
    // 固有の関係ないのは読まれないはず
    foreach (MasterLinesCard linesCard in DataManager.MasterData.MasterLinesCard) {
      if (linesCard.Card_group_id == cardGroupId && linesCard.Lines_group_id == (int)linesGroupId) {
        return linesCard;
      }
    }
    return null;
  }
  /// <summary>
  /// Picks the exit after an event-soul play or friend flow from the open-event response.
  /// </summary>
  private void MoveEventTop () {
    System.DateTime today = Singleton<DataManager>.Instance.GetGameTime ();
    // The event must exist with id 1 or more, have started and not passed its reward end date, all
    // compared with game time.
    if (DataManager.ResponseEventGetopenevent.ValdezoEvent != null &&
    //イベントIDが発生している
    1 <= DataManager.ResponseEventGetopenevent.ValdezoEvent.Id &&
    //イベント開催中
    TimeUtility.GetDateTimeFromString (DataManager.ResponseEventGetopenevent.ValdezoEvent.StartDate) <= today &&
    //ランキング報酬締め切り前
    TimeUtility.GetDateTimeFromString (DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardEndDate) >= today) {
      // Background events fetch event top data and fade there; Ghost events go to the double-up
      // select when the next stage is playable, or else transition by the 'event' key; other types
      // start no transition.
      if (DataManager.ResponseEventGetopenevent.ValdezoEvent.Type == (int)ValdezoEventEventType.Background) {
        //イベント有
        Singleton<ApiManager>.Instance.EventGeteventtop (() => {
          GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.EventTop, Color.black, true);
        });
      } else if (DataManager.ResponseEventGetopenevent.ValdezoEvent.Type == (int)ValdezoEventEventType.Ghost) {
        //アワレポ強制遷移確認
        if (EventUtility.IsNextStagePlay ()) {
          GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.EventGhostDoubleUpSelect, Color.black, true);
        } else {
          TransitionUtility transition = new TransitionUtility ();
          transition.TransitionDisplay ("event");
        }
      }
    } else {
      //イベント無
      GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MyPageTop, Color.black);
    }
  }
  /// <summary>
  /// Pauses and resumes the background event timer with the app, only while this display is the
  /// current one.
  /// </summary>
  public void OnApplicationPause (bool pauseStatus) {
    if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.Favorability) {
      return;
    }
    if (pauseStatus) {
      //background
      if (EventUtility.IsTimerEnable ()) {
        EventUtility.BackGroundTimer.OnPause ();
      }
    } else {
      //foreground
      if (EventUtility.IsTimerEnable ()) {
        EventUtility.BackGroundTimer.OnRestart ();
      }
    }
  }
}
}
