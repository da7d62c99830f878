/*
 * Debug dialog that lists login-bonus dummy entries in a scroll view, lets a tester tick some of
 * them, and starts the login-bonus flow from the ticked ones. CreateDialog instantiates the prefab
 * under a parent and calls OpenDialog, which stores the save callback and fills the scroll view.
 * The close button and the end of ExecuteLoginBonus both go through CloseDialogWithSaveData. That
 * method hands the scroll view's current list to the callback and then destroys the dialog, so the
 * caller keeps the tick states for the next opening.
 */
using UnityEngine;


using System.Collections.Generic;


using System;


using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Title;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;


// ログインボーナスデバッグ　デバッグダイアログ

namespace Valdezo.Debug.LoginBonusDebugDialog
{
	public class LoginBonusDebugDialog : MonoBehaviour
	{
	    [SerializeField]
	    LoginBonusDebugScrollView scrollView_;
	    /// <summary>
	    /// Receives the edited list when the dialog closes; OpenDialog sets it.
	    /// </summary>
	    public Action<List<LoginBonusDummyData>> dataListSaveAction_;

	    [SerializeField]
	    UIButton closeButton_;
	    [SerializeField]
	    UIButton executeButton_;


	    private void Awake()
	    {
	        // EventDelegate.Set replaces any delegates already on the button, so handlers assigned
	        // in the prefab are not kept alongside these.
	        EventDelegate.Set(closeButton_.onClick, CloseDialogWithSaveData);
	        EventDelegate.Set(executeButton_.onClick, ExecuteLoginBonus);
	    }

	    /// <summary>
	    /// 開く
	    /// </summary>
	    public static LoginBonusDebugDialog CreateDialog(LoginBonusDebugDialog prefab, Transform parent, List<LoginBonusDummyData> list
	        , Action<List<LoginBonusDummyData>> dataListSaveAction)
	    {
	        // If either reference is missing, nothing is instantiated and null is returned, so
	        // callers must handle a null dialog.
	        if (prefab == null || parent == null)
	        {
	            return null;
	        }
	        LoginBonusDebugDialog dialog = Instantiate(prefab, Vector3.zero, Quaternion.identity) as LoginBonusDebugDialog;
	        // Assigning the parent keeps the world values, so localScale is reset to one
	        // afterwards to match the parent's scale.
	        dialog.transform.parent = parent;
	        dialog.transform.localScale = Vector3.one;

	        dialog.OpenDialog(list, dataListSaveAction);

	        return dialog;
	    }

	    public void OpenDialog(List<LoginBonusDummyData> list, Action<List<LoginBonusDummyData>> dataListSaveAction)
	    {
	        dataListSaveAction_ = dataListSaveAction;

	        scrollView_.PanelActivate(list);
	    }

	    void CloseDialogWithSaveData()
	    {
	        // A new list is passed so the receiver does not hold the scroll view's own list
	        // object.
	        if (scrollView_.DataSortList_ != null)
	            dataListSaveAction_.ExecuteAction(new List<LoginBonusDummyData>(scrollView_.DataSortList_));
	        Destroy(gameObject);
	    }



	    public void ExecuteLoginBonus()
	    {
	        // When the login-bonus display is already current, nothing is started and the dialog
	        // only saves and closes.
	        if ( GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.LoginBonus )
	        {
	            Log.Debug( "LoginBonus now" );
	            CloseDialogWithSaveData();
	            return;
	        }


	        // チェックされてるもの抽出
	        List<LoginBonusDummyData> dataList = new List<LoginBonusDummyData>( scrollView_.DataSortList_ );

	        // Only non-null, checked entries are added, and their count alone decides below
	        // whether anything happens.
	        List<LoginBonusInfo> infoList = new List<LoginBonusInfo>();
	        foreach( LoginBonusDummyData data in dataList )
	        {
	            if ( data == null )
	            {
	                continue;
	            }
	            if ( !data.IsCheck_ ) 
	            {
	                continue;
	            }

	            infoList.Add( data.DammyInfo_ );
	        }

	        // With nothing checked, the method returns without closing, so the dialog stays open
	        // for another try.
	        if ( infoList.Count <= 0 )
	        {
	            // チェックされてない
	            return;
	        }


	        // ログイン画面へ戻る
	        if ( GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.None || GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.TitleTop)
	        {
	            // なぜかログイン後にトップ画面へ遷移しない不具合があるので、
	            // ログイン後に推奨起動されるトライアルＰＶ再生後を呼び出すことで遷移させる

	            TitleSceneTopDisplay display = FindObjectOfType<TitleSceneTopDisplay>();
	            if ( display != null )
	            {
	                display.PressedButton();
	            }
	        }
	        else
	        {
	            // マイページ画面から呼ばれた場合ログイン後はマイページへ戻る
	            DataManager.LoginBonusPrepareData.GoToDisplay_ = GameManager.Displays.MyPageTop;
	            // GoToDisplay_ is written before the transition starts, so it is already in place
	            // when the LoginBonus display is reached.
	            GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.LoginBonus, Color.black, false, null );
	        }

	        // Reached on both branches, including when no TitleSceneTopDisplay was found.
	        CloseDialogWithSaveData();
	    }
	}
}
