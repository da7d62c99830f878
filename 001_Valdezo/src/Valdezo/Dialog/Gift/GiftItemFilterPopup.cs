/*
 * Holds the selection state of a gift kind filter. Each check sprite's active flag is that kind's
 * selection, and no separate value is kept. The kind buttons toggle their own mark, and the all
 * mark is cleared whenever a kind is turned on. The all button clears every kind mark.
 * CheckToggleEmpty turns the all mark back on whenever no mark is left, so the popup always shows
 * at least one selection. The two CheckMarkSet overloads rebuild the marks from outside state,
 * either one saved condition or a parameter's list of conditions.
 */
using System;
using Valdezo.Scene.Gift;
using UnityEngine;

namespace Valdezo.Dialog.Gift
{
    public class GiftItemFilterPopup : BaseDialog
    {
	//ボタン
	public UIButton okButton_;
	//ラジオボタン
	public UISprite allKindCheck_;
	/// <summary>
	/// The handlers read and write gameObject.activeSelf on these sprites directly as the selection
	/// flags.
	/// </summary>
	public UISprite gallCheck_;
	public UISprite luckStoneCheck_;
	public UISprite friendPtCheck_;
	public UISprite mensHeartCheck_;
	public UISprite miracleSenseCheck_;
	public UISprite otherCheck_;
	//設定しているフィルタの状態
	public GiftTopDisplay.FilterCondition_Other condition_;

	//閉じる
	public void OnCloseButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.PopupClose);
	    CloseDialog();
	}

	/// <summary>
	/// Passes the base OpenDialog a wrapper that calls complete only when it is non-null, so
	/// callers may pass null.
	/// </summary>
	public void OpenDialog(Action complete){
	    base.OpenDialog(()=>{
		    if(complete != null){
			complete();
		    }
		});
	}

	//「すべて」が押された
	public void OnAllButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    // Choosing all is exclusive: every kind mark is cleared. It does not toggle, so pressing
	    // it while it is already on leaves it on.
	    allKindCheck_.gameObject.SetActive (true);
	    luckStoneCheck_.gameObject.SetActive (false);
	    gallCheck_.gameObject.SetActive (false);
	    friendPtCheck_.gameObject.SetActive (false);
	    mensHeartCheck_.gameObject.SetActive (false);
	    miracleSenseCheck_.gameObject.SetActive (false);
	    otherCheck_.gameObject.SetActive (false);
	}
	//「えんぎぼし」が押された
	public void OnLuckStoneButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    // An active mark is turned off, and CheckToggleEmpty then restores the all mark if this
	    // was the last selection. For example, with only luck stone on, a press leaves no mark, so
	    // all comes back on.
	    if (luckStoneCheck_.gameObject.activeSelf) {
		luckStoneCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		// Turning a kind on clears the all mark. Other kind marks are left as they are, so several
		// kinds can be checked together, but never together with all.
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (true);
	    }
	}
	//「ガール」が押された
	public void OnGallButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    // Same toggle rule as the luck stone handler, applied to the gall mark.
	    if (gallCheck_.gameObject.activeSelf) {
		gallCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		allKindCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (true);
	    }
	}
	//「ともだちpt」が押された
	public void OnFriendPointButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    if (friendPtCheck_.gameObject.activeSelf) {
		friendPtCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		allKindCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (true);
	    }
	}
	//「メンズハート」が押された
	public void OnMensHeartButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    if (mensHeartCheck_.gameObject.activeSelf) {
		mensHeartCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		allKindCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (true);
	    }
	}
	//「ミラクルセンス」が押された
	public void OnMiracleSenseButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    if (miracleSenseCheck_.gameObject.activeSelf) {
		miracleSenseCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		allKindCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (true);
	    }
	}
	//「その他」が押された
	public void OnOtherButton(){
	    MainSoundManager.Instance_.PlaySE (SeConst.Selection);
	    if (otherCheck_.gameObject.activeSelf) {
		otherCheck_.gameObject.SetActive (false);
		CheckToggleEmpty ();
	    }
	    else {
		allKindCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (true);
	    }
	}

	//保存していたフィルタの情報からチェックマークをセットさせる処理
	public void CheckMarkSet(GiftTopDisplay.FilterCondition_Other condition){
	    // Only this overload records the condition; the GiftParameter overload leaves condition_
	    // as it was.
	    condition_ = condition;
	    // Each of the seven listed values leaves exactly one mark active. A value that matches no
	    // case changes no mark, though condition_ has already been set.
	    switch (condition){
	    case GiftTopDisplay.FilterCondition_Other.All:
		allKindCheck_.gameObject.SetActive (true);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.LuckStone:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (true);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.Gall:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (true);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.FriendPoint:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (true);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.MensHeart:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (true);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.MiracleSence:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (true);
		otherCheck_.gameObject.SetActive (false);
		break;
	    case GiftTopDisplay.FilterCondition_Other.Other:
		allKindCheck_.gameObject.SetActive (false);
		luckStoneCheck_.gameObject.SetActive (false);
		gallCheck_.gameObject.SetActive (false);
		friendPtCheck_.gameObject.SetActive (false);
		mensHeartCheck_.gameObject.SetActive (false);
		miracleSenseCheck_.gameObject.SetActive (false);
		otherCheck_.gameObject.SetActive (true);
		break;
	    }
	}

	public void CheckMarkSet(GiftParameter parameter){
	    // Every mark is cleared first, so only entries found in OtherList end up checked.
	    allKindCheck_.gameObject.SetActive (false);
	    luckStoneCheck_.gameObject.SetActive (false);
	    gallCheck_.gameObject.SetActive (false);
	    friendPtCheck_.gameObject.SetActive (false);
	    mensHeartCheck_.gameObject.SetActive (false);
	    miracleSenseCheck_.gameObject.SetActive (false);
	    otherCheck_.gameObject.SetActive (false);

	    // Entries are applied in list order. An All entry clears the kind marks set by earlier
	    // entries, while any other entry only switches its own mark on. For example, {Gall,
	    // FriendPoint} leaves those two marks on and the all mark off.
	    parameter.OtherList.ForEach(other => {
		    switch(other){
			//何もかかっていないor「すべて」にチェックが入っていた場合は「すべて」にチェックが入る
		    case GiftTopDisplay.FilterCondition_Other.All:
			allKindCheck_.gameObject.SetActive(true);
			luckStoneCheck_.gameObject.SetActive (false);
			gallCheck_.gameObject.SetActive (false);
			friendPtCheck_.gameObject.SetActive (false);
			mensHeartCheck_.gameObject.SetActive (false);
			miracleSenseCheck_.gameObject.SetActive (false);
			otherCheck_.gameObject.SetActive (false);
			break;
		    default:
			if(other == GiftTopDisplay.FilterCondition_Other.FriendPoint){
			    friendPtCheck_.gameObject.SetActive (true);
			}
			if(other == GiftTopDisplay.FilterCondition_Other.Gall){
			    gallCheck_.gameObject.SetActive (true);
			}
			if(other == GiftTopDisplay.FilterCondition_Other.LuckStone){
			    luckStoneCheck_.gameObject.SetActive (true);
			}
			if(other == GiftTopDisplay.FilterCondition_Other.MensHeart){
			    mensHeartCheck_.gameObject.SetActive (true);
			}
			if(other == GiftTopDisplay.FilterCondition_Other.MiracleSence){
			    miracleSenseCheck_.gameObject.SetActive (true);
			}
			if(other == GiftTopDisplay.FilterCondition_Other.Other){
			    otherCheck_.gameObject.SetActive (true);
			}
			break;
		    }
		});

	    // An empty OtherList, or one holding no recognised value, leaves every mark off at this
	    // point, so this call turns the all mark on.
	    CheckToggleEmpty ();
	}


	/// <summary>
	/// Only ever turns the all mark on, and only when none of the seven marks is active; it never
	/// clears a mark.
	/// </summary>
	private void CheckToggleEmpty(){
	    if (!allKindCheck_.gameObject.activeSelf
		&& !friendPtCheck_.gameObject.activeSelf
		&& !gallCheck_.gameObject.activeSelf
		&& !luckStoneCheck_.gameObject.activeSelf
		&& !mensHeartCheck_.gameObject.activeSelf
		&& !miracleSenseCheck_.gameObject.activeSelf
		&& !otherCheck_.gameObject.activeSelf) {
		allKindCheck_.gameObject.SetActive (true);
	    }
	}
    }
}
