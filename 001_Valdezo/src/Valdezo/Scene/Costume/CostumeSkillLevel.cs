namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Blow skill levels; None is the maximum of a costume whose blow skill has no levels.
    /// </summary>
    public enum CostumeSkillLevel
    {
        None = 0,
    }
}
