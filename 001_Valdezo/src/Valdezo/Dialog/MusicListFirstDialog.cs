/*
 * Popup whose decide and cancel handlers close it and run the actions given to Initialize.
 * Initialize also hides the animator object and loads the same id into three texture cachers.
 * Calling StartPopUpAnimation afterwards shows the object that Initialize hid.
 */
using System;
using Valdezo.Common;

using UnityEngine;

namespace Valdezo.Dialog
{
    public class MusicListFirstDialog : BaseDialog
    {
	//アニメーション用アニメーター
        [SerializeField]
	private UnityEngine.Animator popupAnimation_;
	//ぷち娘画像
        [SerializeField]
	private UITextureCacher puchiGirlTexture_;
	//コメント欄の画像
        [SerializeField]
	private UITextureCacher messageTexture_;
	//説明欄の画像
        [SerializeField]
	private UITextureCacher explanationTexture_;

	//アクションの保持
	private Action DecidedAction_;
	private Action CanceledAction_;

	//OK押下
	public void OnDecisionButton()
	{
	    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
	    CloseDialog(DecidedAction_);
	}

	//キャンセル押下
	public void OnCancelButton()
	{
	    // Unlike decide, cancel plays no sound here and passes true as CloseDialog's third
	    // argument; the hardware back button also goes through this path.
	    CloseDialog(CanceledAction_, null, true);
	}

	public void Initialize(Action decidedAction = null, Action canceledAction = null)
	{
	    DecidedAction_ = decidedAction;
	    CanceledAction_= canceledAction;

	    popupAnimation_.gameObject.SetActive(false);

	    // The same id string is handed to all three texture cachers.
	    int id = 22;
	    puchiGirlTexture_.LoadTexture(id.ToString());
	    messageTexture_.LoadTexture(id.ToString());
	    explanationTexture_.LoadTexture(id.ToString());
	}

	public void StartPopUpAnimation()
	{
	    popupAnimation_.gameObject.SetActive(true);
	}

	public override void TouchBackButtonOnHard(){
	    OnCancelButton ();
	}
    }
}
