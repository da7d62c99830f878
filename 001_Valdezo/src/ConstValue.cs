/// <summary>
/// Fixed values of the play rules.
/// </summary>
public static class ConstValue
{
	/// <summary> Play rate (LP cost and reward multiplier) of a normal event play. </summary>
	public const int MUSIC_SELECT_RATE_1 = 1;
	/// <summary> Play rate of a double event play. </summary>
	public const int MUSIC_SELECT_RATE_2 = 2;
}
