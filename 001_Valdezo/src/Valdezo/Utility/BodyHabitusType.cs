namespace Valdezo.Utility
{
    /// <summary>
    /// Body build classes of a character model.
    /// </summary>
    public enum BodyHabitusType : int
    {
        First = 0,
        Second,
        Third,
        Fourth,
    }
}
