/*
 * Contract for avatar behaviour conditions: an initialise step, and a true or false check chosen
 * by an option number.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    public interface AvatarBehaviourConditionImpl
    {
        /// <summary>
        /// 条件判定
        /// </summary>
        /// <param name="conditionOption">判定パターンが複数ある場合に使用する判定用番号</param>
        /// <returns>条件を満たしていた場合はtrue、満たしていなかった場合はfalse</returns>
        bool Judge(int conditionOption);
        void Initalize();
    }
}
