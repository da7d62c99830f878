/*
 * Supplies the C, B, A, S and SS combo thresholds from the current event stage's master data, in
 * place of the base class's values, by way of the event manager found at awake.
 */
namespace Valdezo.Scene.InGame.Event
{
    public class EventCombo : Combo
    {
        protected InGameEventManager eventManager_ = null;

        public EventCombo()
            : base()
        {
        }

        /// <summary>
        /// Each getter reads through eventManager_ and MasterEventStage_ every time it is called,
        /// so nothing is cached here.
        /// </summary>
        protected override int ScoreTargetC_ { get { return eventManager_.MasterEventStage_.Score_target_c; } }
        protected override int ScoreTargetB_ { get { return eventManager_.MasterEventStage_.Score_target_b; } }
        protected override int ScoreTargetA_ { get { return eventManager_.MasterEventStage_.Score_target_a; } }
        protected override int ScoreTargetS_ { get { return eventManager_.MasterEventStage_.Score_target_s; } }
        protected override int ScoreTargetSS_ { get { return eventManager_.MasterEventStage_.Score_target_ss; } }

        protected override void OnAwakeStart(InGameManagerBase inGameManager)
        {
            base.OnAwakeStart(inGameManager);
            // The threshold getters dereference this field, so reading them before OnAwakeStart
            // has run throws a NullReferenceException.
            eventManager_ = inGameManager.GetComponent<InGameEventManager>();
        }
    }
}
