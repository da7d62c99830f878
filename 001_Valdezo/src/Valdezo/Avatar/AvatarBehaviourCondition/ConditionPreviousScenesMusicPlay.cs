/*
 * Asks GameManager whether the previous scene was game play. The option value plays no part, and
 * every value is valid.
 */
using Valdezo.Scene;
namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionPreviousScenesMusicPlay : ConditionBase<ConditionPreviousScenesMusicPlay>
	{
		public ConditionPreviousScenesMusicPlay() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			return GameManager.Instance_.IsPreviousSceneGamePlay();
		}
		protected override bool  Valid ( int conditionOption  )
		{
			return true;
		}
	}
}
