using Valdezo.Utility;

/// <summary>
/// One material a costume limit break needs: its kind and how many.
/// </summary>
public class MiracleSenseIconData
{
    public LevelUpMaterialCategory category_;
    public LevelUpMaterialRarity rarity_;
    public int necessaryCount_;
}
