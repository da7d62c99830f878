namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    /// <summary>
    /// Base of the avatar behaviour conditions: one shared instance per condition, whose Judge
    /// checks the option with Valid before judging it.
    /// </summary>
    public abstract class ConditionBase<T> : AvatarBehaviourConditionImpl where T : ConditionBase<T>, new()
    {
        private static T instance_;

        public static T Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new T();
                }
                return instance_;
            }
        }

        /// <summary> False when the option is not valid for this condition. </summary>
        public bool Judge(int conditionOption = 0)
        {
            if (!Valid(conditionOption))
            {
                return false;
            }
            return Judgment(conditionOption);
        }

        public abstract void Initalize();

        protected abstract bool Judgment(int conditionOption);

        protected abstract bool Valid(int conditionOption);
    }
}
