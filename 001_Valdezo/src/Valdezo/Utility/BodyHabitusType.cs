namespace Valdezo.Utility
{
    public enum BodyHabitusType : int
    {
        First = 0,
        Second,
        Third,
        Fourth,
    }
}
