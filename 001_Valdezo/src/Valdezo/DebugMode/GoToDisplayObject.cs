/*
 * Fills the scroll view with every GameManager.Displays value except None. Tapping a cell starts a
 * fade to that display and destroys this panel; the close button only destroys it.
 */
using System;
using System.Linq;
using UnityEngine;

using Valdezo.Scene;

namespace Valdezo.DebugMode
{
    /// <summary>
    /// Debug panel listing every display; tapping one fades to it and closes the panel.
    /// </summary>
    public class GoToDisplayObject : MonoBehaviour
    {
        [SerializeField]
        ScrollViewSelectDisplay scrollView_;

        [SerializeField]
        UIButton closeButton_;

        void Start()
        {
            EventDelegate.Set( closeButton_.onClick, () => Destroy( gameObject ) );
            scrollView_.SetDelegate( OnSelectDisplay );
            // Rows follow the order Enum.GetValues returns, with None filtered out.
            scrollView_.PanelActivate( Enum.GetValues( typeof( GameManager.Displays ) ).Cast<GameManager.Displays>()
                .Where( display => display != GameManager.Displays.None ).ToList() );
        }

        void OnSelectDisplay( DisplaySelectCellParts cell )
        {
            GameManager.Instance_.FadeTransitionDisplay( cell.TargetDisplays_, Color.black, false, null );
            Destroy( gameObject );
        }
    }
}
