/*
 * Counts down skill and blow effect timers during live play and records each skill and blow start
 * and end into the replay log. Once the game has started, each update subtracts the frame's delta
 * time from the effect durations and intervals. The start and end hooks, called from the base
 * class, each add an entry stamped with the current sound time, the button type and the new state,
 * so replay data can tell when each effect ran.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
    public class ButtonPlayManager : ButtonManagerBase {
        public ButtonPlayManager() : base() { }

        protected override void OnExecUpdate( float deltaTime ) {
            // Until the game has started, no duration or interval is counted down, so effects
            // neither expire nor retrigger.
            if ( InGameManager_.IsGameStart_ == false ) { return; }
            
            // カードスキル、Blowの効果時間を減らす
            this.DecreaseRemainEndValue( deltaTime );
            this.DecreaseRemainEndValue( BlowEndType.Second, deltaTime );

            // カードスキル、Blowの効果間隔を減らす
            this.DecreaseRemainTermValue( CardSkillTermType.Second, deltaTime );
            this.DecreaseRemainTermValue( BlowTermType.Second, deltaTime );
        }

        protected override void OnSkillStart( GirlButton girl ) {
            this.ReplayLog_.skillList.Add( 
                new SkillGhostData( this.InGameManager_.GetSoundSec(), girl.ButtonType_,  GhostSkillState.Running ) 
            );
        }

        protected override void OnSkillEnd( GirlButton girl ) {
            this.ReplayLog_.skillList.Add( 
                new SkillGhostData( this.InGameManager_.GetSoundSec(), girl.ButtonType_, GhostSkillState.Finish ) 
            );
        }

        protected override void OnBlowStart( SkillButtonBase skill ) {
            this.ReplayLog_.blowList.Add( 
                new BlowGhostData( this.InGameManager_.GetSoundSec(), skill.ButtonType_, GhostBlowState.Enabled ) 
            );
        }

        protected override void OnBlowEnd( SkillButtonBase skill ) {
            this.ReplayLog_.blowList.Add( 
                new BlowGhostData( this.InGameManager_.GetSoundSec(), skill.ButtonType_, GhostBlowState.Finish ) 
            );
        }
    }
}
