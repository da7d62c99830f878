using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo;
using Valdezo.Card;
using Valdezo.Character;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Top {
/// @~japanese
/// @brief      ギャルズTOP画面クラス
/// @~english
/// @brief      Girls Top Display Class
/// @chinese
/// @brief      美少女顶部界面
/// @~
public class GirlsTopDisplay : DisplayBase
{
  // ---------------------------------------------------------------
  // 定数
  // ---------------------------------------------------------------

  // プレハブのパス
  private const string GirlsTop_ = "GirlsTopCharacter";

  // ---------------------------------------------------------------
  // Editor から設定するフィールド
  // ---------------------------------------------------------------
  [SerializeField]
  private GirlsGirlImage girlImage = null;

  [SerializeField]
  private UIWidget lessonWidget_;

  [SerializeField]
  private UIWidget advanceWidget_;

  [SerializeField]
  private UIWidget graduationWidget_;

  [SerializeField]
  private UIWidget girlsListWidget_;

  // マーキー
  [SerializeField]
  private Marquee marquee_ = null;

  // ---------------------------------------------------------------
  // フィールド
  // ---------------------------------------------------------------

  /// 前の画面から受け継がれたキャラ情報
  private PlayerCardInfo standingCard_ = null;

  private string voiceName_ = null;

  #region Private

  /// ゲームオブジェクトのキャッシュ
  private GameObject CachedGameObject_;

  /// ゲームマネージャーのキャッシュ
  private GirlsScene displayManager_;

  /// <summary>
  /// These are the on-screen X position and the off-screen start X position for the menu buttons.
  /// </summary>
  private readonly float InitLocalPosX = 495;
  private readonly float MoveBeforeLocalPosX = 1000;
  /// <summary>
  /// This is never assigned, so it stays 0 and buttons leave toward X 0 while fading out.
  /// </summary>
  private readonly float MoveAfterLocalPosX;
  private readonly float Duration = 0.35f;

  #endregion Private

  #region ~Public

  protected override GameManager.Displays Displays_ {
    get { return GameManager.Displays.GirlsTop; }
  }

  #endregion ~Public

  #region ~Private

  /// Mono:Awakeメソッド
  protected override void OnAwake() {
    // ゲームオブジェクトのキャッシュ：インスタンス唯一のため直接格納
    this.CachedGameObject_ = this.gameObject;
    // ゲームマネージャーのキャッシュ：親のスクリプトから取得
    this.displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
  }

  private Tweener ButtonAnimation(UIWidget w, float localPosX, float alpha, float delay) {
    // The move tween is not returned; only the color tween is awaited. Both use the same duration
    // and delay, so they end together.
    w.cachedTransform.DOLocalMoveX(localPosX, Duration)
      .SetEase(Ease.OutQuart)
      .SetDelay(delay);
    // The SetOptions flag makes the tween change only alpha, so the tint of the widget stays as it
    // is.
    return DOTween.To(() => w.color, x => w.color = x, new Color(1, 1, 1, alpha), Duration)
      .SetOptions(true)
      .SetEase(Ease.OutQuart)
      .SetDelay(delay);
  }

  public override IEnumerator OnDeactivateStart() {
    // Voice and cached textures are released before the buttons animate out.
    MainSoundManager.Instance_.StopVoice(true);
    TextureCacher.ClearByKey(GirlsTop_);
    ButtonAnimation(this.lessonWidget_, this.MoveAfterLocalPosX, 0f, 0.05f);
    ButtonAnimation(this.advanceWidget_, this.MoveAfterLocalPosX, 0f, 0.10f);
    ButtonAnimation(this.graduationWidget_, this.MoveAfterLocalPosX, 0f, 0.15f);
    // The delays are staggered by 0.05 seconds, so the last button ends at 0.20 + 0.35 = 0.55
    // seconds; waiting on it covers all four.
    yield return ButtonAnimation(this.girlsListWidget_, this.MoveAfterLocalPosX, 0f, 0.20f).WaitForCompletion();
  }

  public override IEnumerator OnDeactivateComplete() {
    GirlsCharacterRender.Flush();
    yield break;
  }

  public override IEnumerator OnActivateStart() {
    // Lesson, advance and sell data are cleared every time this screen is entered.
    ResetGirlsData();
    // ボタン初期位置設定
    Vector3 lessonPos = this.lessonWidget_.cachedTransform.localPosition;
    // Each button is placed off screen and made transparent before the first frame so the slide-in
    // does not flicker.
    lessonPos.x = this.MoveBeforeLocalPosX;
    this.lessonWidget_.cachedTransform.localPosition = lessonPos;
    this.lessonWidget_.color = new Color(1, 1, 1, 0);

    Vector3 advancePos = this.advanceWidget_.cachedTransform.localPosition;
    advancePos.x = this.MoveBeforeLocalPosX;
    this.advanceWidget_.cachedTransform.localPosition = advancePos;
    this.advanceWidget_.color = new Color(1, 1, 1, 0);

    Vector3 graduationPos = this.graduationWidget_.cachedTransform.localPosition;
    graduationPos.x = this.MoveBeforeLocalPosX;
    this.graduationWidget_.cachedTransform.localPosition = graduationPos;
    this.graduationWidget_.color = new Color(1, 1, 1, 0);

    Vector3 girlsListPos = this.girlsListWidget_.cachedTransform.localPosition;
    girlsListPos.x = this.MoveBeforeLocalPosX;
    this.girlsListWidget_.cachedTransform.localPosition = girlsListPos;
    this.girlsListWidget_.color = new Color(1, 1, 1, 0);

    // GirlsCharacterが生成されるまで待機
    while (!GirlsCharacterRender.ExistInstance) {
      yield return null;
    }
    // The result may be null when the player owns no cards.
    standingCard_ = ChangeGirlTexture();
  }

  public override IEnumerator OnActivateComplete() {
    // 初回起動時に表示するポップアップの表示
    if (BrowseUtility.IsNew(11, Browse.FirstPopup)) {
      // This is delayed half a second so it opens after the entry animation has started. The
      // method is called by its name as a string, so renaming the method breaks it.
      this.Invoke("ShowFirestPopUp", 0.5f);
    }
    // The voice and subtitle start at the same time as the buttons slide in.
    var speechSound = SetGirlMessage(this.standingCard_);
    ButtonAnimation(this.lessonWidget_, this.InitLocalPosX, 1f, 0.05f);
    ButtonAnimation(this.advanceWidget_, this.InitLocalPosX, 1f, 0.10f);
    ButtonAnimation(this.graduationWidget_, this.InitLocalPosX, 1f, 0.15f);
    yield return ButtonAnimation(this.girlsListWidget_, this.InitLocalPosX, 1f, 0.20f).WaitForCompletion();
    // ボイスを毎回サーバーから取得
    bool isVoiceSendTaskEnd = false;
    // The call is made even when speechSound or standingCard_ is null.
    CardVoiceLibraryManager.Instance.ApiSendServer(
      standingCard_, speechSound, () => {
        isVoiceSendTaskEnd = true;
      });
    // The screen stays in its activating state until the server callback runs; if the callback
    // never runs, this loop never ends.
    while (!isVoiceSendTaskEnd) {
      yield return null;
    }
  }

  #endregion ~Private

  #region ~Public

  /// @~japanese
  /// @brief      キャラクターをランダムで変える
  /// @~english
  /// @brief      Randomly Change The Character
  /// @~chinese
  /// @brief      随机变更角色
  /// @~
  private PlayerCardInfo ChangeGirlTexture() {
    // 使用デッキにあるカードリストを作成
    var cardList = GetUnitGirlCard();
    // Unit内のレアリティ３以上のカードのリストを作成する。
    var raraCardList = GetRareCardList(cardList);

    // ピックアップに突っ込むキャラ(下のifでランダムを代入)
    PlayerCardInfo pickupCharaCardInfo = null;

    // With no deck cards, any owned card is used instead.
    if (cardList.Count == 0) {
      // デッキが空はあり得ないかもなので混沌に対応
      if (DataManager.PlayerData.CardList.Count != 0) {
        pickupCharaCardInfo = DataManager.PlayerData.CardList[
          GetRandomNumber(DataManager.PlayerData.CardList.Count)];
      } else {
        Log.Error("ChangeGirlTexture:No UnitGirl was found");
      }
    } else if (cardList.Count - raraCardList.Count < raraCardList.Count) {
      // レア度３以上のカードリストが等倍以上
      pickupCharaCardInfo = raraCardList[GetRandomNumber(raraCardList.Count)];
    } else {
      pickupCharaCardInfo = cardList[GetRandomNumber(cardList.Count)];
    }
    if (pickupCharaCardInfo != null) {
      // The card id is the texture key.
      this.girlImage.LoadAndStartBlink(pickupCharaCardInfo.MasterCard.Card_id.ToString());
    }
    return pickupCharaCardInfo;
  }

  private PlayerCardInfo GetBeforeBaseGirl() {
    string BaseCardId = DataManager.UserPreference.PastLessonBaseGirlId;
    // A null or empty saved id means no previous lesson base exists.
    if (BaseCardId == null || BaseCardId == string.Empty) {
      return null;
    }
    foreach (var cardInfo in DataManager.PlayerData.CardList) {
      if (BaseCardId.Equals(cardInfo.CardInfo.PlayerCardId)) {
        // The first matching card decides the result: it is returned only if it can still be
        // upgraded, otherwise null.
        if (GirlsScene.girlsData.GirlLessonData_.CheckUpgrade(cardInfo)) {
          return cardInfo;
        } else {
          return null;
        }
      }
    }
    return null;
  }

  /// @~japanese
  /// @brief      プレイヤー所持カードのリストを作成:
  /// @return     デッキにセットしてる３０枚（デッキがない当分は４８枚）の中の、プレイヤー所持カード
  /// @~english
  /// @return     Collection Of Cards That The Player Owns: Of The 30 Cards Set In His Deck (48 For A While If There Are No Decks)
  /// @~chinese
  /// @brief      创建玩家持有卡的清单
  /// @return     设置在牌组中的30张（无牌组的当前为48张）中的、玩家持有的卡牌
  /// @~
  private List<PlayerCardInfo> GetUnitGirlCard() {
    List<PlayerCardInfo> origin = DataManager.PlayerData.CardList;
    List<PlayerCardInfo> result = new List<PlayerCardInfo>();
    for (int i = 0; i < origin.Count; i++) {
      // Only cards with UseDeck set are kept, in their original order.
      if (origin[i].UseDeck == true) {
        result.Add(origin[i]);
      }
    }
    return result;
  }

  /// @~japanese
  /// @brief      レアリティ３以上のカードを抽出
  /// @param[in]   cardList   デッキ内カードリスト
  /// @return     デッキにセットしてる複数枚のカードの中の、レア度Ｓ以上のカード
  /// @~english
  /// @brief      Extract Cards With Rarity Of 3 And Above
  /// @param[in]    cardList    Card List In The Deck
  /// @return     Rare Cards Among Multiple Cards In The Deck
  /// @~chinese
  /// @brief      抽取稀有度3以上的卡牌
  /// @param[in]   cardList   牌组内卡牌清单
  /// @return     设置在牌组中的的复数张卡牌中的、稀有度S以上的卡牌
  /// @~
  private List<PlayerCardInfo> GetRareCardList(List<PlayerCardInfo> cardList) {
    // レアリティ3以上のカードを抽出
    List<PlayerCardInfo> raraCardInfoList = new List<PlayerCardInfo>();
    for (int i = 0; i < cardList.Count; i++) {
      // A rarity of 3 or higher counts as rare.
      if (3 <= cardList[i].MasterCard.Rarity) {
        raraCardInfoList.Add(cardList[i]);
      }
    }
    return raraCardInfoList;
  }

  /// @~japanese
  /// @brief      ランダムの値を作成
  /// @param[in]   count  リストのカウント
  /// @return     リストのカウントの個数以下で0以上の整数をランダムで返す
  /// @~english
  /// @brief      To create a random number
  /// @param[in]  count     List Count
  /// @return     Return A Random Integers That Is 0 Or Above But Equal Or Below The List Count Value
  /// @~chinese
  /// @brief      创建随机的值
  /// @param[in]  count     List 计数
  /// @return     返回设定个数以下且0以上的整数中的随机数
  /// @~
  private int GetRandomNumber(int count) {
    // The upper bound is exclusive, so the result is from 0 to count - 1; a count of 0 returns 0,
    // so callers check for empty lists first.
    return UnityEngine.Random.Range(0, count);
  }

  /// @~japanese
  /// @brief      ギャルメッセージを変える
  /// @param[in]   card   ギャルのカード情報
  /// @return     CueSheetの名前
  /// @~english
  /// @brief      Change Gal Message
  /// @param[in]   card   Gal Card Data
  /// @return     CueSheet Name
  /// @~chinese
  /// @brief      切换美少女消息
  /// @param[in]   card   美少女的卡牌信息
  /// @return     CueSheet的名字
  /// @~
  private MainSoundManager.SpeechSound SetGirlMessage(PlayerCardInfo card) {
    if (card == null) {
      Log.Error("PlayerCardInfo was not found.");
      this.marquee_.setActivate(false);
      return null;
    }
    GirlsUtility girlsUtility = new GirlsUtility();

    //カードの進化度別に相性の良いボイスを引く為に進化度をボイス取得に渡す
    int line_Voice_Evolve_level = 0;
    // Only levels 1 to 3 are passed on; any other value becomes 0.
    if (card.MasterCard.Evolve_level == 1) {
      line_Voice_Evolve_level = 1;
    } else if (card.MasterCard.Evolve_level == 2) {
      line_Voice_Evolve_level = 2;
    } else if (card.MasterCard.Evolve_level == 3) {
      line_Voice_Evolve_level = 3;
    }

    MainSoundManager.SpeechSound girlsTopLines =
      girlsUtility.GetSpeechSound(card.MasterCard.Group_id, line_Voice_Evolve_level);
    // The voice plays only once its open date has been reached; the subtitle below does not check
    // the date.
    if (girlsTopLines.OpenDate <= DataManager.Instance.GetGameTime()) {
      MainSoundManager.Instance_.StopVoice(true);
      // The current voice is stopped even if the new cue name is empty, which leaves the screen
      // silent.
      if (girlsTopLines.CueName != string.Empty) {
        MainSoundManager.Instance_.PlayVoice(girlsTopLines.CueName);
      }
    }

    MasterLinesCard masterLinesCard =
      girlsUtility.GetMasterLinesCard(girlsTopLines);
    // 文字列を取得できた場合
    if (masterLinesCard != null
        && masterLinesCard.Subtitle != string.Empty) {
      string[] texts = new[] {
        masterLinesCard.Subtitle
      };
      this.marquee_.setMarqueeText(
        texts
        , new Vector4(0, 969, 1920, 112)
        , new Vector3(0.75f, 0.2f, 0.8f)
        , 340f, 1266f
        , Marquee.textType.Marquee
        , Marquee.textAline.Left
        , Marquee.actionType.Non
        , 1, 0, 34
      );
      this.marquee_.setActivate(true);
    } else {
      this.marquee_.setActivate(false);
    }
    // The caller receives this even when no voice was played.
    return girlsTopLines;
  }

  /// @~japanese
  /// @brief      ギャルズ進化用にに保存しとくデータのリセット
  /// @~english
  /// @brief      Reset On The Data Stored For The Usage Of Girls Evolution
  /// @chinese
  /// @brief      研究“美少女”进化的时候保存下来数据的重置
  /// @~
  private void ResetGirlsData() {
    GirlsScene.girlsData.GirlLessonData_.ResetMaterialData();
    GirlsScene.girlsData.GirlAdvanceData_.ResetMaterialData();
    GirlsScene.girlsData.GirlGraduationData_.ResetSellData();
  }

  /// @~japanese
  /// @brief      初回起動画面の表示
  /// @~english
  /// @brief      First Time Activation Screen Display
  /// @~chinese
  /// @brief      初次起动界面的显示
  /// @~
  private void ShowFirestPopUp() {
    // Both buttons record the history so the popup shows only once; OK also moves to the advance
    // screen.
    this.displayManager_.GirlsPopup_.OpenGirlsTopFirstPopup(
      ()=>{
        BrowseUtility.AddHistory(11, Browse.FirstPopup);
        GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceBaseSelect);
      }, ()=>{
        BrowseUtility.AddHistory(11, Browse.FirstPopup);
      });
  }

  #endregion ~Public
  
  #region ~Private

  /// Mono:OnDestroyメソッド
  private void OnDestroy() {
    // The cache is also cleared here in case the screen is destroyed without being deactivated.
    TextureCacher.ClearByKey(GirlsTop_);
  }

  #endregion ~Private

  #region Publc

  /// @~japanese
  /// @brief      レッスンボタンが押された時の処理
  /// @~english
  /// @brief      Lesson Button Press Processing
  /// @chinese
  /// @brief      练习按键被压下时的处理
  /// @~
  public void OnLessonButton() {
    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
    // If the saved lesson base can still be upgraded, base selection is skipped.
    var lastGirl = GetBeforeBaseGirl();
    if (lastGirl != null) {
      GirlsScene.girlsData.GirlLessonData_.BaseGirl_ = lastGirl;
      GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonInfo);
    } else {
      GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonBaseSelect);
    }
  }

  /// @~japanese
  /// @brief      レベルアップボタンが押された時の処理
  /// @~english
  /// @brief      Level Up Button Press Processing
  /// @chinese
  /// @brief      成长按键被压下后的处理
  /// @~
  public void OnAdvanceButton() {
    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
    GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceBaseSelect);
  }

  /// @~japanese
  /// @brief      進化ボタンが押された時の処理
  /// @~english
  /// @brief      Evolve Button Press Processing
  /// @chinese
  /// @brief      进化按键被压下时的处理
  /// @~
  public void OnGraduationButton() {
    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
    GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsGraduationSelect);
  }

  /// @~japanese
  /// @brief      ギャルズボタンが押された時の処理
  /// @~english
  /// @brief      Girls Button Press Processing
  /// @chinese
  /// @brief      美少女按键被压下的时候的处理
  /// @~
  public void OnGirlListButton() {
    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
    GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsGirlList);
  }

  /// @~japanese
  /// @brief      ギャルズのアイテムリストボタンが押された時の処理
  /// @~english
  /// @brief      Girls Item List Button Press Processing
  /// @chinese
  /// @brief      美少女的物品清单按键被压下时的处理
  /// @~
  public void OnEvolveItemListButton() {
    this.displayManager_.GirlsPopup_.OpenEvolveItemListPopup();
  }
  #endregion Publc
}
}
