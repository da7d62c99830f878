/// <summary>
/// Game constants named by kind.
/// </summary>
public static class Constant
{
	/// <summary> MasterCostume.Type of a costume; Skill raises a costume's skill level. </summary>
	public enum CostumeCharacterType : int
	{
		Skill = 3,
	}
}
