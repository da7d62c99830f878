/*
 * Scroll view of login-bonus dummy entries that keeps them in the order given and binds each entry
 * to a cell.
 */
using UnityEngine;
using System.Collections.Generic;

using Valdezo.Scene.Common.UI.ScrollView;

// ログインボーナスデバッグ　スクロールビュー

namespace Valdezo.Debug.LoginBonusDebugDialog
{
    public class LoginBonusDebugScrollView : ScrollViewWrapper<LoginBonusDebugCell, LoginBonusDummyData>
    {
        protected override List<LoginBonusDummyData> SortData( List<LoginBonusDummyData> dataCopy )
        {
            return dataCopy;
        }

        /// <summary>
        /// Clears the cell's stored touch position before binding the new data.
        /// </summary>
        protected override void SetTheContents( LoginBonusDebugCell cell, int index, LoginBonusDummyData data )
        {
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.SetData( data );
        }
    }
}
