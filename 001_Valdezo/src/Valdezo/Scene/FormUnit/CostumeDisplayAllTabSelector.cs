/*
 * Extends the three-tab costume selector with an All tab and a Mist tab. Awake resolves the
 * enabled and disabled sprite children of all five tab roots by name but selects no tab, leaving
 * TabPosition_ at NONE. Each Select method returns early when its tab is already current;
 * otherwise it shows its own tab's enabled sprite, shows the disabled sprite on the other four and
 * calls TabChanged, which passes the resulting TabPosition_ to the listener. Only a SetActive call
 * with true writes TabPosition_, so the reported position comes from the tab switched on.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.FormUnit {
/// <summary>
/// 衣装タブ(全表示)
/// </summary>
public class CostumeDisplayAllTabSelector : CostumeDisplayTabSelector
{
    /// <summary>
    /// オールタブ
    /// </summary>
    [SerializeField]
    protected GameObject CostumeAll;

    /// <summary>
    /// ミストタブ
    /// </summary>
    [SerializeField]
    protected GameObject CostumeMist;

    /// <summary>
    /// オールタブ有効
    /// </summary>
    protected GameObject EnableAll;

    /// <summary>
    /// オールタブ無効
    /// </summary>
    protected GameObject DisableAll;

    /// <summary>
    /// ミストタブ有効
    /// </summary>
    protected GameObject EnableMist;

    /// <summary>
    /// ミストタブ無効
    /// </summary>
    protected GameObject DisableMist;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Awake()
    {
        // Starting at NONE means the first selection of any tab is not skipped as already current.
        TabPosition_ = CostumePosition.NONE;

        // FindChild returns null for a missing child, and the following .gameObject then throws,
        // so each tab root needs children with exactly these names.
        this.EnableHead = CostumeHead.transform.FindChild("SpriteTabHeadEnable").gameObject;
        this.DisableHead = CostumeHead.transform.FindChild("SpriteTabHeadDisable").gameObject;
        this.EnableBody = CostumeBody.transform.FindChild("SpriteBodyEnable").gameObject;
        this.DisableBody = CostumeBody.transform.FindChild("SpriteBodyDisable").gameObject;
        this.EnableFoot = CostumeFoot.transform.FindChild("SpriteFootEnable").gameObject;
        this.DisableFoot = CostumeFoot.transform.FindChild("SpriteFootDisable").gameObject;

        // The All and Mist roots are serialized fields of this subclass, so they must also be
        // assigned in the inspector.
        this.EnableAll = CostumeAll.transform.FindChild("SpriteTabAllEnable").gameObject;
        this.DisableAll = CostumeAll.transform.FindChild("SpriteTabAllDisable").gameObject;

        this.EnableMist = CostumeMist.transform.FindChild("SpriteTabMistEnable").gameObject;
        this.DisableMist = CostumeMist.transform.FindChild("SpriteTabMistDisable").gameObject;
    }

	/// <summary>
	/// 選択: 全体
	/// </summary>
    public void SelectAllTab()
    {
        // Selecting the current tab again does nothing: no sprite change, no sound and no
        // callback.
        if (CostumePosition.ALL == this.TabPosition_)
        {
            return;
        }

        // The order of these calls does not affect TabPosition_, because only the call with true
        // writes it.
        this.AllTabSetActive(true);
        this.HeadTabSetActive(false);
        this.BodyTabSetActive(false);
        this.FootTabSetActive(false);
        this.MistTabSetActive(false);

        // With no listener set, TabChanged does nothing, so the sprites switch without sound or
        // notification.
        this.TabChanged();
    }

	/// <summary>
	/// 選択: 頭タブ
	/// </summary>
	public override void SelectHeadTab()
	{
		if (CostumePosition.HEAD == this.TabPosition_)
		{
			return;
		}

        this.AllTabSetActive(false);
		this.HeadTabSetActive(true);
		this.BodyTabSetActive(false);
		this.FootTabSetActive(false);
        this.MistTabSetActive(false);

        this.TabChanged();
    }

	/// <summary>
	/// 選択: 体タブ
	/// </summary>
    public override void SelectBodyTab()
    {
        if (CostumePosition.BODY == this.TabPosition_)
        {
            return;
        }

        this.AllTabSetActive(false);
        this.HeadTabSetActive(false);
        this.BodyTabSetActive(true);
        this.FootTabSetActive(false);
        this.MistTabSetActive(false);

        this.TabChanged();
    }

	/// <summary>
	/// 選択: 脚タブ
	/// </summary>
    public override void SelectFootTab()
    {
        // The foot tab is stored as CostumePosition.LEG.
        if (CostumePosition.LEG == this.TabPosition_)
        {
            return;
        }

        this.AllTabSetActive(false);
        this.HeadTabSetActive(false);
        this.BodyTabSetActive(false);
        this.FootTabSetActive(true);
        this.MistTabSetActive(false);

        this.TabChanged();
    }

	/// <summary>
	/// 選択: ミストタブ
	/// </summary>
    public void SelectMistTab()
    {
        if (CostumePosition.MIST == this.TabPosition_)
        {
            return;
        }

        this.AllTabSetActive(false);
        this.HeadTabSetActive(false);
        this.BodyTabSetActive(false);
        this.FootTabSetActive(false);
        this.MistTabSetActive(true);


        // If the Mist sprites were not found, MistTabSetActive changes nothing, and this call
        // reports whatever position was set before.
        this.TabChanged();
    }

    /// <summary>
    /// タブの表示・無効を切り替え(オールタブ)
    /// </summary>
    /// <param name="isActive">trueで選択状態 / falseで未選択状態</param>
    public void AllTabSetActive(bool isActive)
    {
        // There is no null guard here, so both All sprites must have been resolved by Awake before
        // this runs.
        EnableAll.SetActive(isActive);
        DisableAll.SetActive(!isActive);

        if (isActive)
        {
            this.TabPosition_ = CostumePosition.ALL;
        }
    }

    /// <summary>
    /// タブの表示・無効を切り替え(ミストタブ)
    /// </summary>
    /// <param name="isActive">trueで選択状態 / falseで未選択状態</param>
    public void MistTabSetActive(bool isActive)
    {
        // When either Mist sprite reference is null, the call returns without touching the sprites
        // or TabPosition_.
        if (this.EnableMist == null || this.DisableMist == null)
        {
            return;
        }

        EnableMist.SetActive(isActive);
        DisableMist.SetActive(!isActive);

        if (isActive)
        {
            this.TabPosition_ = CostumePosition.MIST;
        }
    }
}

}
