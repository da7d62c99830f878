/*
 * Registers the main menu's eleven action cells with the base drag panel, each as its own
 * single-cell group in a fixed order, and overrides scroll bar updating with an empty body so the
 * base class's version does not run for this panel.
 */
using UnityEngine;
using System.Collections.Generic;





namespace Valdezo.Scene.ScrollView
{
	public class MenuDragPanel : ValdezoSimpleDragPanelBase
	{
		[SerializeField]
		private MenuPlayCell playCell_;
		[SerializeField]
		private MenuInviteCell inviteCell_;
		[SerializeField]
		private MenuFormUnitCell formUnitCell_;
		[SerializeField]
		private MenuGirlsCell girlsCell_;
		[SerializeField]
		private MenuClosetCell closetCell_;
		[SerializeField]
		private MenuTheatorCell theatorCell_;
		[SerializeField]
		private MenuAvatarCell avatarCell_;
		[SerializeField]
		private MenuShopCell shopCell_;
		[SerializeField]
		private MenuFriendCell friendCell_;
		[SerializeField]
		private MenuProfileCell profileCell_;
		[SerializeField]
		private MenuOtherCell otherCell_;
        

        /// <summary>
        /// Each Add wraps one serialized cell in a new list, so every group holds exactly one cell.
        /// Reordering these lines reorders the groups in CellGroupList_. A field left unassigned in
        /// the inspector is still added as a null entry.
        /// </summary>
        protected sealed override void RegistCellGroupList()
        {
            CellGroupList_.Add(new List<ValdezoActionCellBase> { playCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { inviteCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { formUnitCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { girlsCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { closetCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { theatorCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { avatarCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { shopCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { friendCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { profileCell_ });
            CellGroupList_.Add(new List<ValdezoActionCellBase> { otherCell_ });
        }

        protected sealed override void UpdateScrollBar()
        {
            // 何もしない
        }
	}
}
