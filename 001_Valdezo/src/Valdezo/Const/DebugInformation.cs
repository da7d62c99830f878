/*
 * Integer debug display switches, all 0. Since they are const, callers copy the value in, so a
 * change needs every user recompiled.
 */
namespace Valdezo.Const
{
	/// <summary>
	/// デバッグ表示ON/OFF
	/// </summary>
	public static class DebugInformation
	{
		public const int fujita = 0;

		public const int aoyagi = 0;

		public const int goda = 0;

		public const int kawano = 0;

		public const int onishi = 0;

		public const int kurimoto = 0;

		public const int misawa = 0;

		public const int hiroi = 0;

		public const int takemura = 0;

		public const int ebisawa = 0;

		public const int imaoka = 0;

		public const int arai = 0;
	}
}
