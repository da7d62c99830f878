namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of card in MasterCard.Type.
    /// </summary>
    public enum MasterCardType : int
    {
        GIRL = 1,
        LESSON_EXPERIENCE = 2,
        LESSON_SKILL = 3,
    }
}
