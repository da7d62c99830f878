/*
 * Gives the score ranks C through SS the event stage's master targets rather than the base ones,
 * by fetching the event manager from the in-game manager's object at awake.
 */
namespace Valdezo.Scene.InGame.Event
{
    public class EventScore : Score
    {
        protected InGameEventManager eventManager_ = null;

        public EventScore()
            : base()
        {
        }

        /// <summary>
        /// These overrides hold no values of their own; each call reads the target again from
        /// MasterEventStage_.
        /// </summary>
        protected override int ScoreTargetC_ { get { return eventManager_.MasterEventStage_.Score_target_c; } }
        protected override int ScoreTargetB_ { get { return eventManager_.MasterEventStage_.Score_target_b; } }
        protected override int ScoreTargetA_ { get { return eventManager_.MasterEventStage_.Score_target_a; } }
        protected override int ScoreTargetS_ { get { return eventManager_.MasterEventStage_.Score_target_s; } }
        protected override int ScoreTargetSS_ { get { return eventManager_.MasterEventStage_.Score_target_ss; } }

        protected override void DerivedAwake(InGameManagerBase inGameManager)
        {
            base.DerivedAwake(inGameManager);
            // Until DerivedAwake has set this field, any call to the target getters above throws a
            // NullReferenceException.
            eventManager_ = inGameManager.GetComponent<InGameEventManager>();
        }
    }
}
