/*
 * Runs the marathon-event version of the in-game play scene. InitData builds the event data from
 * the prepared event id, music id and difficulty after the base setup. OnAwakeEnd reads that data
 * to load and place the event logo, whose text is the event's date range, before the base awake
 * end runs, so InitData must have run first. OnOPDirecter drives the opening: it hides buttons,
 * notes, UI and logo, unloads unused assets, fades out the curtain, then plays two start
 * sequences. It waits on game state changes between them, shows the logo during the first and
 * restores notes, UI and buttons afterwards.
 */
using Valdezo.Data;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Event.Marathon
{
  public class MarathonEventPlayManager : Valdezo.Scene.InGame.InGamePlayManager
  {
    private const string LogoPath = "Prefab/InGame/Marathon/EventLogo";

    /// <summary>
    /// マラソンイベントのロゴ.
    /// OPでのみ登場するのでメンバで保持しなくても良いが便宜上.
    /// </summary>
    private EventLogo eventLogo_;

    /// <summary>
    /// ゲーム情報.
    /// </summary>
    public Valdezo.Scene.Event.InGameEventData InGameEventData_
    { get; private set; }

    protected override IEnumerator OnAwakeEnd()
    {
      var obj = Instantiate( Resources.Load( LogoPath ), Vector3.zero, Quaternion.identity ) as GameObject;
      eventLogo_ = obj.GetComponent<EventLogo>();

      var parent = gameStartMainAnim_.transform;
      var horizontal = GetNGUIScreenSize();
      // The logo sits 10 units in from the left edge and 250 up; e.g. on a 1920-wide NGUI screen x
      // is -960 + 10 = -950.
      var position = new Vector2( horizontal.x * -0.5f + 10, 250f );

      // Scale is relative to a 1920 width, so a 1280-wide screen gives 1280 / 1920 ≈ 0.667.
      var scale = GetNGUIScreenSize().x / 1920f;

      var eventId = InGameEventData_.MasterEventStage_.Event_id.ToString();

      var message = Valdezo.Utility.TimeUtility.CreateEventDurationStr(InGameEventData_.MasterEvent_.Start_date,
                             InGameEventData_.MasterEvent_.End_date);
      // The logo finishes initializing before the base awake end begins.
      yield return StartCoroutine( eventLogo_.Initialize( parent, position, scale, eventId, message ) );
      yield return StartCoroutine( base.OnAwakeEnd() );
    }
    protected override void InitData()
    {
      base.InitData();

      // ゲーム情報更新
      InGameEventData_ = new InGameEventData(
        DataManager.InGamePrepareData.EventId_,
        DataManager.InGamePrepareData.MusicId_,
        DataManager.InGamePrepareData.Difficulty_);
    }
    protected override IEnumerator OnOPDirecter()
    {
      // 初期処理が終わったのでボタンとノートを消す
      ButtonManager_.UpdateGirlButtonAlpha( 0f );
      ButtonManager_.ChangeSkillButtonSpriteEnabled( false );
      NoteManager_.ExecHide();
      UIManager_.ChangeUIAlpha( 0f );
      eventLogo_.SetAlpha( 0f );

      // スピナー非アクティブ
      Spinner_.Deactive();

      // 不要なグラフィックをアンロード.
      System.GC.Collect();
      // The loop polls the unload operation each frame until it is done.
      var sync = Resources.UnloadUnusedAssets();
      while( sync.isDone == false ) { yield return null; }

      // カーテンすーっと.
      yield return DG.Tweening.DOTween.To( () => {
        return curtain_.alpha;
      }, x => {
        curtain_.alpha = x;
      }, 0, 1 ).WaitForCompletion();

      // Runs once the curtain's fade from its current alpha to 0 over one second has completed.
      curtain_.cachedGameObject.SetActive( false );

      // OP-フェード開始
      ChangeGameState( InGame.GameState.OPFirstAnimStart );

      eventLogo_.SetAlpha( 1f );

      if( IsStagePerformance_ ) {
        StageManager_.PlayStagePreviewMotion();
      }

      gameStartMainAnim_.Play( "GameStart_Sequence_1" );
      // This loop only waits; the state must be changed to OPFirstAnimEnd elsewhere or the opening
      // does not move on.
      while( GameStateCurrent_ != InGame.GameState.OPFirstAnimEnd ) {
        yield return null;
      }

      // ノート表示
      NoteManager_.ExecShow();

      // GIRLとかランクポイントとか表示
      UIManager_.ChangeUIAlpha( 1f );
      ButtonManager_.ChangeSkillButtonSpriteEnabled( true );

      eventLogo_.SetAlpha( 0f );
      // The logo is only hidden and the reference dropped; its object is parented under
      // gameStartMainAnim_, which is destroyed below.
      eventLogo_ = null;

      // OP-最後のアニメ
      ChangeGameState( InGame.GameState.OPLastAnimStart );
      gameStartMainAnim_.Play( "GameStart_Sequence_3" );
      while( GameStateCurrent_ != InGame.GameState.OPLastAnimEnd ) {
        yield return null;
      }
      GameObject.Destroy( gameStartMainAnim_.gameObject );

      // スキル＆ガールボタン表示
      ButtonManager_.ChangeGirlAndMirrorBallButtonView( true );
      ButtonManager_.GetMirrorBallButton().ChangePos( false );
    }
  }
}
