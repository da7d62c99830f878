/*
 * Defines a menu cell and a menu drag panel for the AbstractValdezoDragPanel base. MenuCell caches
 * its required UIWidget and reports that widget's game object, transform and current width and
 * height to the base class, so its size follows the widget rather than a fixed value.
 * MenuDragPanel appends eight serialized MenuCell instances to CellGroupList_, each as its own
 * one-cell group, in the order written in CreateCell. It leaves scroll bar updating and
 * UpdateCellGroupList empty, and it looks up its ValdezoSceneManagerBase lazily from its parents
 * on first access.
 */
using UnityEngine;

using Valdezo.Scene.HomeDialog;
using System.Collections.Generic;

namespace Valdezo.ScrollView
{
	[RequireComponent(typeof(UIWidget))]
	public class MenuCell : AbstractValdezoCell
	{
		/// <summary>
		/// Filled in Awake, and also on demand by CachedUIWidget_ in case a caller reads it before
		/// Awake has run.
		/// </summary>
		private UIWidget mWidget_;

		public UIWidget CachedUIWidget_
		{
			get
			{
				if(mWidget_ == null)
				{
					mWidget_ = this.GetComponent<UIWidget>();
				}
				return mWidget_;
			}
		}
		
		public override GameObject CachedGameObject_
		{
			get
			{
				return CachedUIWidget_.cachedGameObject;
			}
		}
		
		public override Transform CachedTransform_
		{
			get
			{
				return CachedUIWidget_.cachedTransform;
			}
		}

        public override Vector2 Size_
        {
            get
            {
                // Read on every access, so a change to the widget's width or height is reflected
                // at once.
                return new Vector2(CachedUIWidget_.width, CachedUIWidget_.height);
            }
        }
        
		void Awake()
		{
			mWidget_ = this.GetComponent<UIWidget>();
		}
	} 

	public class MenuDragPanel : AbstractValdezoDragPanel<MenuCell>
	{



		Valdezo.Scene.ValdezoSceneManagerBase sceneManagerBase_;
		public Valdezo.Scene.ValdezoSceneManagerBase SceneManagerBase_
		{
			get
			{
				// Unity's bool conversion treats a destroyed manager as false as well as null, so
				// the search repeats in either case. If no parent has the component, the null
				// result is kept and the search runs again on the next access.
				if(!sceneManagerBase_)
				{
					sceneManagerBase_ = NGUITools.FindInParents<Valdezo.Scene.ValdezoSceneManagerBase>(this.gameObject);
				}

				return sceneManagerBase_;
			}
		}

		[SerializeField]
		private MenuCell playCell_;
		[SerializeField]
		private MenuCell theaterCell_;
		[SerializeField]
		private MenuCell closetCell_;
		[SerializeField]
		private MenuCell girlsCell_;
		[SerializeField]
		private MenuCell inviteCell_;
		[SerializeField]
		private MenuCell shopCell_;
		[SerializeField]
		private MenuCell friendCell_;
		[SerializeField]
		private MenuCell OtherCell_;
		

		

		/// <summary>
		/// AddLast appends, so groups end up in the same order as these lines; an unassigned field
		/// adds a group holding null.
		/// </summary>
		protected override void CreateCell()
		{
			CellGroupList_.AddLast(new List<MenuCell>{ playCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ theaterCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ closetCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ girlsCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ inviteCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ shopCell_ });
			CellGroupList_.AddLast(new List<MenuCell>{ friendCell_});
			CellGroupList_.AddLast(new List<MenuCell>{ OtherCell_ });
		}
		
		public override void UpdateScrollBar()
		{
			// 何もしない
		}

		/// <summary>
		/// Left empty, so calls to UpdateCellGroupList do not change the groups built in
		/// CreateCell.
		/// </summary>
		public override void UpdateCellGroupList()
		{

		}
	}
}
