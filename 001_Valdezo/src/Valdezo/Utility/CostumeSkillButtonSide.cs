namespace Valdezo.Utility
{
    /// <summary>
    /// The side of a costume skill button.
    /// </summary>
    public enum CostumeSkillButtonSide : int
    {
        Left,
        Right,
    }
}
