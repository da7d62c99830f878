/*
 * True only when the previous scene was neither game play nor the room. It judges both of those
 * conditions' singletons with the same option and requires each to be false.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionPreviousScenesElseMusicPlayAndRoom : ConditionBase<ConditionPreviousScenesElseMusicPlayAndRoom>
	{
		public ConditionPreviousScenesElseMusicPlayAndRoom() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			
			bool ccmp = ConditionBase<ConditionPreviousScenesMusicPlay>.Instance.Judge(conditionOption);
			bool ccr = ConditionBase<ConditionPreviousScenesRoom>.Instance.Judge(conditionOption);
			result = !ccmp && !ccr;
			
			return result;
		}
		protected override bool  Valid ( int conditionOption  )
		{
			return true;
		}
	}
}
