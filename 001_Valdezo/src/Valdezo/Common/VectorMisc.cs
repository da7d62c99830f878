using UnityEngine;

namespace Valdezo.Common
{
	/// <summary>
	/// Vector helpers.
	/// </summary>
	public static class VectorMisc
	{
		/// <summary>
		/// True when the point lies inside the polygon whose corners are given in order (a widget's
		/// four corners), edges included.
		/// </summary>
		public static bool CointainPoint2D(Vector2[] polygon, Vector2 point)
		{
			bool inside = false;
			for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
			{
				Vector2 a = polygon[i];
				Vector2 b = polygon[j];
				float cross = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);
				if (cross == 0f && Mathf.Min(a.x, b.x) <= point.x && point.x <= Mathf.Max(a.x, b.x)
					&& Mathf.Min(a.y, b.y) <= point.y && point.y <= Mathf.Max(a.y, b.y))
				{
					return true;
				}
				if ((a.y > point.y) != (b.y > point.y)
					&& point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
				{
					inside = !inside;
				}
			}
			return inside;
		}
	}
}
