/*
 * Manages three costume tabs (head, body and foot), each a root object with an enabled and a
 * disabled sprite child that are switched opposite each other. Awake finds those children by name,
 * sets the position to NONE and selects the head tab with sound turned off. Each Select method
 * skips all work when its tab is current; otherwise it activates one tab, deactivates the others
 * and calls TabChanged. TabChanged plays the selection sound when enabled and passes the current
 * TabPosition_ to the listener, and does nothing while no listener is set. The SetActive methods
 * find missing sprite references on demand, so they also work when called before Awake.
 */
using System;
using UnityEngine;

using Valdezo.Utility;

namespace Valdezo.Scene.FormUnit {

/// <summary>
/// 衣装タブ
/// タブボタン押下時、衣装切り替えフックへ処理を委譲
/// </summary>
public class CostumeDisplayTabSelector : MonoBehaviour
{
    /// <summary>
    /// 頭タブ
    /// </summary>
    [SerializeField]
    protected GameObject CostumeHead;

    /// <summary>
    /// 体タブ
    /// </summary>
    [SerializeField]
    protected GameObject CostumeBody;

    /// <summary>
    /// 脚タブ
    /// </summary>
    [SerializeField]
    protected GameObject CostumeFoot;

    /// <summary>
    /// 頭タブ有効
    /// </summary>
    protected GameObject EnableHead;

    /// <summary>
    /// 頭タブ無効
    /// </summary>
    protected GameObject DisableHead;

    /// <summary>
    /// 体タブ有効
    /// </summary>
    protected GameObject EnableBody;

    /// <summary>
    /// 体タブ無効
    /// </summary>
    protected GameObject DisableBody;

    /// <summary>
    /// 脚タブ有効
    /// </summary>
    protected GameObject EnableFoot;

    /// <summary>
    /// 脚タブ無効
    /// </summary>
    protected GameObject DisableFoot;

    /// <summary>
    /// SEを再生するか
    /// </summary>
    protected bool isPlaySe_ = true;

    /// <summary>
    /// 衣装切り替え時に呼び出されるアクション
    /// </summary>
    public Action<CostumePosition> TabChangedAction_ { get; set; }

    /// <summary>
    /// 現在選択されている衣装の位置状態
    /// </summary>
    public CostumePosition TabPosition_ { get; set; }

    /// <summary>
    /// SEを再生するか
    /// </summary>
    public bool IsPlaySe
    {
        get
        {
            return this.isPlaySe_;
        }
        set
        {
            this.isPlaySe_ = value;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CostumeDisplayTabSelector()
    {
        // No listener is set at first; TabChanged checks for null before calling it.
        this.TabChangedAction_ = null;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected virtual void Awake()
    {
        // NONE makes sure the SelectHeadTab call below is not skipped as already current.
        this.TabPosition_ = CostumePosition.NONE;

        this.EnableHead = CostumeHead.transform.FindChild("SpriteTabHeadEnable").gameObject;
        this.DisableHead = CostumeHead.transform.FindChild("SpriteTabHeadDisable").gameObject;
        this.EnableBody = CostumeBody.transform.FindChild("SpriteBodyEnable").gameObject;
        this.DisableBody = CostumeBody.transform.FindChild("SpriteBodyDisable").gameObject;
        this.EnableFoot = CostumeFoot.transform.FindChild("SpriteFootEnable").gameObject;
        this.DisableFoot = CostumeFoot.transform.FindChild("SpriteFootDisable").gameObject;

        // Sound is off only around the initial selection and on afterwards, which overwrites any
        // IsPlaySe value set before Awake.
        this.isPlaySe_ = false;
        this.SelectHeadTab();
        this.isPlaySe_ = true;
    }

    /// <summary>
    /// 選択: 頭タブ
    /// </summary>
    public virtual void SelectHeadTab()
    {
        if (this.TabPosition_ == CostumePosition.HEAD)
        {
            return;
        }

        // Only the call with true writes TabPosition_, so after these three calls it is HEAD.
        this.HeadTabSetActive(true);
        this.BodyTabSetActive(false);
        this.FootTabSetActive(false);

        this.TabChanged();
    }

    /// <summary>
    /// 選択: 体タブ
    /// </summary>
    public virtual void SelectBodyTab()
    {
        if (this.TabPosition_ == CostumePosition.BODY)
        {
            return;
        }

        this.HeadTabSetActive(false);
        this.BodyTabSetActive(true);
        this.FootTabSetActive(false);

        // TabChanged reads TabPosition_ after the SetActive calls, so the listener receives BODY.
        this.TabChanged();
    }

	/// <summary>
	/// 選択: 脚タブ
	/// </summary>
    public virtual void SelectFootTab()
    {
        // The foot tab is stored as CostumePosition.LEG.
        if (this.TabPosition_ == CostumePosition.LEG)
        {
            return;
        }

        this.HeadTabSetActive(false);
        this.BodyTabSetActive(false);
        this.FootTabSetActive(true);

        this.TabChanged();
    }

	/// <summary>
	/// 衣装切り替えのアクションを呼び出す
	/// </summary>
    protected void TabChanged()
    {
		// The sound is tied to the listener: with none set, neither the sound nor the callback
		// runs, although the sprites have already switched.
		if (null != this.TabChangedAction_)
		{
            if (this.isPlaySe_)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            }

            // Passes the position written by the last SetActive(true) call.
            this.TabChangedAction_(this.TabPosition_);
		}
    }

    /// <summary>
    /// タブの表示・無効を切り替え(頭)
    /// </summary>
    /// <param name="isActive">trueで選択状態 / falseで未選択状態</param>
    public void HeadTabSetActive(bool isActive)
    {
        // The lookup on demand covers calls made before Awake has resolved the sprites.
        if (null == this.EnableHead)
        {
            this.EnableHead = CostumeHead.transform.FindChild("SpriteTabHeadEnable").gameObject;
        }

        if (null == this.DisableHead)
        {
            this.DisableHead = CostumeHead.transform.FindChild("SpriteTabHeadDisable").gameObject;
        }

        this.EnableHead.SetActive(isActive);
        this.DisableHead.SetActive(!isActive);

        // A call with false leaves TabPosition_ unchanged, so it keeps naming the last tab
        // switched on.
        if (isActive)
        {
            this.TabPosition_ = CostumePosition.HEAD;
        }
    }

    /// <summary>
    /// タブの表示・無効を切り替え(体)
    /// </summary>
    /// <param name="isActive">trueで選択状態 / falseで未選択状態</param>
    public void BodyTabSetActive(bool isActive)
    {
        // The same lookup on demand as for the head tab, using the body sprite names.
        if (null == this.EnableBody)
        {
            this.EnableBody = CostumeBody.transform.FindChild("SpriteBodyEnable").gameObject;
        }

        if (null == this.DisableBody)
        {
            this.DisableBody = CostumeBody.transform.FindChild("SpriteBodyDisable").gameObject;
        }

        this.EnableBody.SetActive(isActive);
        this.DisableBody.SetActive(!isActive);

        if (isActive)
        {
            this.TabPosition_ = CostumePosition.BODY;
        }
    }

    /// <summary>
    /// タブの表示・無効を切り替え(脚)
    /// </summary>
    /// <param name="isActive">trueで選択状態 / falseで未選択状態</param>
    public void FootTabSetActive(bool isActive)
    {
        // The same lookup on demand, using the foot sprite names.
        if (null == this.EnableFoot)
        {
            this.EnableFoot = CostumeFoot.transform.FindChild("SpriteFootEnable").gameObject;
        }

        if (null == this.DisableFoot)
        {
            this.DisableFoot = CostumeFoot.transform.FindChild("SpriteFootDisable").gameObject;
        }

        this.EnableFoot.SetActive(isActive);
        this.DisableFoot.SetActive(!isActive);

        // The foot tab records LEG, which is the value SelectFootTab compares against.
        if (isActive)
        {
            this.TabPosition_ = CostumePosition.LEG;
        }
    }
}

}
