namespace Valdezo.Utility {
	/// <summary>
	/// 進化レベル.
	/// </summary>
	public enum EvolveLevel : int {
		/// <summary>
		/// なし.
		/// </summary>
		None		= 0,
		/// <summary>
		/// 1次進化.
		/// </summary>
		First		= 1,
		/// <summary>
		/// 2次進化.
		/// </summary>
		Second		= 2,
		/// <summary>
		/// 3次進化.
		/// </summary>
		Third		= 3,
	}
}
