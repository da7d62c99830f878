/*
 * Holds inspector references to the all-girl icon and all-costume icon drag panels and exposes
 * them through read-only properties.
 */
using UnityEngine;

namespace Valdezo.ScrollView
{
	public class ScrollViewManager : MonoBehaviour
	{
		[SerializeField]
		private AllGirlIconDragPanel allGirlIconDragPanel_;
		[SerializeField]
		private AllCostumeIconCellDragPanel allCostumeIconDragPanel_;
		
		
		public AllGirlIconDragPanel AllGirlIconDragPanel_
		{
			get
			{
				return allGirlIconDragPanel_;
			}
		}
		
		
		public AllCostumeIconCellDragPanel AllCostumeIconDragPanel_
		{
			get
			{
				return allCostumeIconDragPanel_;
			}
		}



	}
}
