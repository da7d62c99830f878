namespace Valdezo.Utility
{
    /// <summary>
    /// The effect of a leader skill.
    /// </summary>
    public enum CardLeaderSkillType : int
    {
        None = 0,
        Attack = 1,
        Heal = 2,
    }
}
