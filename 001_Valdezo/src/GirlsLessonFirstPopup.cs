/*
 * Shows a two-button popup for the lesson-girl screen, made of three textures and an animator that
 * is hidden at first. Initialize stores the callbacks, hides the animator object and loads every
 * texture under one key. StartPopUpAnimation reveals the animator once the dialog has opened.
 * GirlsPopupManager passes the same callback as both the decide and the cancel action, so either
 * button leads to the same follow-up.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Dialog;

/// <summary>
/// ガールレッスンガールの初回ポップアップ
/// </summary>
public class GirlsLessonFirstPopup : BaseDialog
{
	[SerializeField]
	private Animator popupAnimation_;
	[SerializeField]
	private UITextureCacher puchiGirlTexture_;
	[SerializeField]
	private UITextureCacher messageTexture_;
	[SerializeField]
	private UITextureCacher explanationTexture_;
	
	/// <summary>
	/// 決定ボタンのアクション
	/// </summary>
	private Action DecidedAction_ = null;

	/// <summary>
	/// キャンセルボタンのアクション
	/// </summary>
	private Action CanceledAction_ = null;

	public void Initialize(System.Action decidedAction = null, System.Action canceledAction = null)
	{
		this.DecidedAction_ = decidedAction;
		this.CanceledAction_ = canceledAction;
		popupAnimation_.gameObject.SetActive(false);

		// The numeric value of IconType.GirlsLessonFirst, turned into a string, is the shared
		// lookup key for all three texture cachers.
		int keyNo = (int)IconType.GirlsLessonFirst;

		puchiGirlTexture_.LoadTexture(keyNo.ToString());
		messageTexture_.LoadTexture(keyNo.ToString());
		explanationTexture_.LoadTexture(keyNo.ToString());
	}

	public void StartPopUpAnimation() {
		popupAnimation_.gameObject.SetActive(true);
	}

	/// <summary>
	/// ハードバックボタンがタッチされた場合に呼び出されます
	/// </summary>
	public override void TouchBackButtonOnHard()
	{
		OnCancelButton();
	}

	/// <summary>
	/// ボタン DecisionButton_ClickDelegateの処理
	/// 決定ボタン処理
	/// </summary>
	public void OnDecisionButton()
	{
		// Decide plays the OK sound effect before closing. Cancel closes silently and passes true
		// as the extra argument.
		MainSoundManager.Instance_.PlaySE(SeConst.Ok);

		this.CloseDialog(this.DecidedAction_, null);
	}

	/// <summary>
	/// ボタン CancelButton_ClickDelegateの処理
	/// キャンセルボタン処理
	/// </summary>
	public void OnCancelButton()
	{
		this.CloseDialog(this.CanceledAction_, null, true);
	}
}
