/*
 * Adds event combo milestones to the in-game combo counter: a point animation replays each time
 * the combo passes the next target from the event's master combo list. Awake creates the point
 * object from a prefab under this object and keeps its Animator. Each combo update checks targets
 * in list order through index_, which only moves forward. The event data is reached through the
 * enclosing play manager.
 */
using UnityEngine;

namespace Valdezo.Scene.Event.Marathon
{
  public class MarathonEventCombo : Valdezo.Scene.InGame.Combo
  {
    private const string AnimatorKey = "Event_combo_point";
    private const string PrefabPath = "Prefab/InGame/Marathon/EventComboPoint";

    private int index_;
    private MarathonEventPlayManager marathonManager_;
    private Animator animator_;
    private MarathonEventPlayManager MarathonManager_ {
      get {
        if( !marathonManager_ ) {
          // Searched for among the parents on each access until found, then cached.
          marathonManager_ = NGUITools.FindInParents<MarathonEventPlayManager>( this.gameObject );
        }

        return marathonManager_;
      }
    }
    private InGameEventData EventData_ {
      get {
        return MarathonManager_.InGameEventData_;
      }
    }

    protected override void DerivedAwake()
    {
      index_ = 0;

      // コンボ表示用ポイント
      GameObject point = Instantiate( Resources.Load( PrefabPath ), Vector3.one, Quaternion.identity ) as GameObject;
      point.layer = this.gameObject.layer;
      point.transform.parent = this.transform;
      point.transform.localScale = Vector3.one;
      point.transform.localPosition = new Vector2( 90f, -25f );

      animator_ = point.GetComponent<Animator>();
    }

    protected override void DerivedExecUpdate( int addCombo )
    {
      RecursiveUpdateScoreTarget( addCombo );
    }

    /// <summary>
    /// スコアターゲットを更新する.
    ///   </summary>
    /// <param name="addCombo">現在のaddCombo数</param>
    private void RecursiveUpdateScoreTarget(int addCombo ){
      // -1 means every target in the list has already been passed.
      var targetCombo = GetTargetCombo();
      if( targetCombo == -1 ) {
        return;
      }

      // Stops at the first target not yet passed; later targets are not checked.
      if( !InGame.InGameUtility.IsOverTarget(targetCombo, addCombo, inGameRecord_.maxCombo_) ) {
        return;
      }

      // 目標コンボ数を達成.
      // ターゲットを更新する.
      animator_.Play( AnimatorKey, 0, 0 );

      // Advancing and recursing lets one update pass several targets; e.g. with targets 10 and 20,
      // if IsOverTarget holds for both, the animation restarts twice and index_ ends 2 higher.
      ++index_;

      // 次のターゲットでまたオーバーする処理
      RecursiveUpdateScoreTarget( addCombo );
    }

    /// <summary>
    /// ターゲットコンボ数を取得する.
    /// </summary>
    /// <returns>The target.</returns>
    private int GetTargetCombo()
    {
      // 指定インデックスを超えた場合
      if( index_ >= EventData_.MasterEventCombo_.Count ) {
        // もう無いので-1を返す.
        return -1;
      }

      return EventData_.MasterEventCombo_[index_].Combo;
    }
  }
}
