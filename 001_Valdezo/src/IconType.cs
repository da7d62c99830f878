/// <summary>
/// Texture keys of the first-time explanation popups of the Girls screens.
/// </summary>
public enum IconType
{
    GirlsTopFirst = 1,
    GirlsLessonFirst = 2,
    GirlsEvolveFirst = 3,
}
