namespace Valdezo.NGUIExtendTools
{
	/// <summary>
	/// A tween button placed on screens that wait for it to be started.
	/// </summary>
	public class NguiTweenButtonExStartWait : NguiTweenButtonEx
	{
	}
}
