using System.Collections.Generic;

namespace Valdezo.ScrollView
{
	/// <summary>
	/// Helpers for a drag panel's cell groups (CellGroupList_).
	/// </summary>
	public static class CellGroupListExtension
	{
		/// <summary>
		/// Every cell of every group, group by group.
		/// </summary>
		public static IEnumerable<T> SelectManyCells<T>(this LinkedList<List<T>> cellGroupList)
		{
			foreach (List<T> cellGroup in cellGroupList)
			{
				foreach (T cell in cellGroup)
				{
					yield return cell;
				}
			}
		}
	}
}
