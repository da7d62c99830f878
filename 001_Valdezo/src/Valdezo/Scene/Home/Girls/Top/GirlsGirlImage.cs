namespace Valdezo.Scene.Home.Girls.Top
{
	/// <summary>
	/// The blinking girl image of the girls top screen.
	/// </summary>
	public class GirlsGirlImage : GirlsBlinkTexture
	{
		/// <summary>
		/// Loads the card's image (loadKey is the card id) and starts blinking.
		/// </summary>
		public void LoadAndStartBlink(string loadKey)
		{
			SetTexture(loadKey);
			StartBlink();
		}
	}
}
