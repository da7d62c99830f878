namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// What a costume limit break works on.
    /// </summary>
    public class CostumeExceedLimitData
    {
        public PlayerCostumeInfo BaseCostume { get; set; }
    }
}
