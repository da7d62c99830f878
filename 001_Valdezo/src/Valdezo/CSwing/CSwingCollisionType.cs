namespace Valdezo.CSwing
{
	/// <summary>
	/// 当たり判定の形状
	/// </summary>
	public enum CSwingCollisionType
	{
		/// <summary>
		/// SPHERE is 0, so it is the value of any unset field of this type.
		/// </summary>
		SPHERE,		// 球
		CAPSULE,	// カプセル
		LINE,		// 線
	}
}
