namespace Valdezo.Utility
{
    public enum CostumeSkillButtonSide : int
    {
        Left,
        Right,
    }
}
