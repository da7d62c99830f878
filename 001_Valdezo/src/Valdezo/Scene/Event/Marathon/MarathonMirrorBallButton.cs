/*
 * Specializes the mirror-ball play button for marathon events, taking its count from the event
 * stage's Mirror_combo_count found through the enclosing play manager.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.Event.Marathon
{
  public class MarathonMirrorBallButton : Valdezo.Scene.InGame.MirrorBallPlayButton
  {
    //
    // メンバ
    //
    private MarathonEventPlayManager mm_;

    //
    // プロパティ
    // 
    private MarathonEventPlayManager MarathonManager_ {
      get {
        if( !mm_ ) {
          mm_ = NGUITools.FindInParents<MarathonEventPlayManager>( this.gameObject );
        }

        return mm_;
      }
    }
    protected override int MirrorBallCount_ {
      get{
        // If the event data or its stage is missing, an error is logged and -9999 is returned in
        // place of a count.
        if( MarathonManager_.InGameEventData_ == null ||
            MarathonManager_.InGameEventData_.MasterEventStage_ == null ) {
          Debug.Log.Error( "error" );  
          return -9999;
        }

        return MarathonManager_.InGameEventData_.MasterEventStage_.Mirror_combo_count;
      }
    }

    //
    // 関数
    //
    private void Awake() {
      // Radius 1.3 and the MirrorBall type are set when this button awakes.
      Radius_ = 1.3f;
      ButtonType_ = InGame.ButtonType.MirrorBall;
    }

  
  }
}
