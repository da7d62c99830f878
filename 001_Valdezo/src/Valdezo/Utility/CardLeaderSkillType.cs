namespace Valdezo.Utility
{
    public enum CardLeaderSkillType : int
    {
        None = 0,
        Attack = 1,
        Heal = 2,
    }
}
