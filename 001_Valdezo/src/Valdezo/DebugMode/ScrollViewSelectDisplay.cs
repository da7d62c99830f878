/*
 * Scroll view that lists GameManager.Displays values in the given order, one per
 * DisplaySelectCellParts cell.
 */
using UnityEngine;
using System.Collections.Generic;

using Valdezo.Scene;
using Valdezo.Scene.Common.UI.ScrollView;


namespace Valdezo.DebugMode
{
	/// <summary>
	/// Scroll view select display.
	/// </summary>
	public class ScrollViewSelectDisplay : ScrollViewWrapper<DisplaySelectCellParts, GameManager.Displays>
	{
        /// <summary>
        /// Normal taps are forwarded to this action with the tapped cell; a second call replaces
        /// the previous action.
        /// </summary>
        public void SetDelegate( System.Action<DisplaySelectCellParts> action )
        {
            NormalTapAction_ = action;
        }

        protected override List<GameManager.Displays> SortData(List<GameManager.Displays> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void SetTheContents(DisplaySelectCellParts cell, int index, GameManager.Displays data)
        {
            cell.SetData(data);
        }
	}
}
