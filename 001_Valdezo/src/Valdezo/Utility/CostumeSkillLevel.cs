namespace Valdezo.Utility
{
    /// <summary>
    /// The blow skill level of a costume; None marks a costume without one (MasterCostumeSkill.Blow_level_max).
    /// </summary>
    public enum CostumeSkillLevel : int
    {
        None = 0,
    }
}
