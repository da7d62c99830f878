/*
 * Groups NGUI toggles with their ids and buttons and manages them as one set. Each child entry
 * pairs an int id (Enum_) with a UIToggle and a UIButton, and ToggleSettingsManager holds an array
 * of these entries plus a category value. The constructors that take arguments store the array
 * first, then give every toggle the same group number, then install the change and click
 * delegates. For that reason the array must be set before any other call. Lookups scan the array
 * in order and return the first match. An array of zero or one entries is treated as a single
 * on/off switch rather than a choice by id.
 */
using System;
using UnityEngine;

namespace Valdezo.Utility
{
/// <summary>
/// MonoBehaviourを継承しません。
/// 基本クラスとして扱ってください
/// </summary>
public class BaseCommonWidgetSettingClass<E,W> where W : class
{
    /// <summary>
    /// Id of this entry. The manager matches it against the number it is given and returns it from
    /// the button lookups.
    /// </summary>
    public E Enum_;
    public W Widget_;
    public UIButton Button_;

    /// <summary>
    /// W is only constrained to class, so == here is reference equality, not UnityEngine.Object's
    /// overloaded comparison.
    /// </summary>
    public bool IsSameInstanceWidget(W target)
    {

        if (Widget_ == target)
            return true;

        return false;
    }


    /// <summary>
    /// Used by the manager's button lookups to find the entry that owns a clicked button.
    /// </summary>
    public bool IsSameInstanceButton(UIButton target)
    {

        if (Button_ == target)
            return true;

        return false;
    }
}


/// <summary>
/// トグルスイッチの設定が出来る基本クラス
/// 例えばトグルスイッチの状態管理する処理を行いたい時に使用する
/// 継承先にもジェネリクスがついており、これをマスターにしている場合はどの部分なのかを同時に扱えるようになっている。
/// 
/// 呼び出し元でのトグルを指定出来るようにAddを実装したが、Nullを指定すると処理に誤差がでるので直接生成するようにしてほしい。
/// 使い方
/// 
/// public ToggleSettingClass dayToggle = new ToggleSettingClass() { Enum_=(int)DayOfWeek.Monday,Widget_=dayToggle,Button_=dayButton};
/// ※この書き方を利用したらIsSameInstanceWidget、IsSameInstanceButtonも使えます。
/// 
/// ToggleSettingsManager<DayOfWeek> dayToggleSettings 
///     = new ToggleSettingsManager<DayOfWeek>(
///     DayOfWeek.Sunday, 1, null, button,
///         dayToggle,
///         monThuFriSunToggle,
///         tueWenToggle,
///         daySatToggle,
///         dayMonUnToggle
///         );
/// 
///  これで ToggleSettingsManager<DayOfWeek>のカテゴリを定義して、1番めのグループIDで、
///  デリゲートをNullで引数に含んでいるToggleとButtonの情報をどんどん流して行く
/// 
/// ※ToggleSettingsManager<DayOfWeek>の<>に設定しているDayOfWeekという情報をCategory_に入れておくことによってカテゴリの確認が出来るようになっている。
/// </summary>
[Serializable]
public class ToggleSettingClass : BaseCommonWidgetSettingClass<int,UIToggle>
{



    public ToggleSettingClass()
    {

    }

}

/// <summary>
/// Category only needs to be IConvertible. It is stored in Category_ and handed back by
/// Utility.GetToggleInfo; no lookup here reads it.
/// </summary>
public class ToggleSettingsManager<Category> where Category : IConvertible
{

    public Category Category_;
    public BaseCommonWidgetSettingClass<int, UIToggle>[] ChildToggleArray_;

    /// <summary>
    /// Leaves ChildToggleArray_ null, so it must be assigned before any other member runs, since
    /// every method iterates or indexes it.
    /// </summary>
    public ToggleSettingsManager() { }

    /// <summary>
    /// このコンストラクタを利用していない場合は
    /// 自動でSetDelegate、SetGroupIDを実施する下のコンストラクタを利用するか、
    /// 呼び出し側で実施してください。
    /// </summary>
    /// <param name="category">ToggleSettingManagerのカテゴリーを決定します。</param>
    /// <param name="childToggleArray">子供で管理されるトグルのクラスを渡してください一つ以上渡さなかったらエラー</param>
    public ToggleSettingsManager(Category category, int? groupNum, EventDelegate eventDelegate,  params BaseCommonWidgetSettingClass<int,UIToggle>[] childToggleArray)
    {
        Category_ = category;
        ChildToggleArray_ = childToggleArray;

        // The array is stored first because SetGroupID and the delegate setters iterate it.
        SetGroupID(groupNum);
        // A null delegate is ignored, so the toggles keep whatever onChange handlers they already
        // had.
        SetDelegateAll(eventDelegate);
    }

    public ToggleSettingsManager(Category category, int? groupNum, MonoBehaviour target, string toggleDelegateMethod,string buttonDelegateMethod, params BaseCommonWidgetSettingClass<int, UIToggle>[] childToggleArray)
    {
        Category_ = category;
        ChildToggleArray_ = childToggleArray;

        SetGroupID(groupNum);
        // Both delegates are built from method names on target. The setters clear existing
        // handlers first, so each toggle and each button ends with exactly one handler. Every
        // Button_ must be non-null here.
        SetDelegateAll(new EventDelegate(target, toggleDelegateMethod));
        SetButtonDelegateAll(new EventDelegate(target, buttonDelegateMethod));
    }

    /// <summary>
    /// 現在アクティブになっているトグルの番号を返す
    /// </summary>
    /// <returns> トグルのナンバーを返す </returns>
    public int? GetActiveToggleNumber()
    {
        // Scans in array order and returns the id of the first toggle that is on, or null when
        // none is on. Each Widget_ must be non-null.
        foreach (BaseCommonWidgetSettingClass<int, UIToggle> toggle in this.ChildToggleArray_)
        {
            if (toggle.Widget_.value)
            {
                return toggle.Enum_;
            }
        }
        return null;
    }

    public bool GetToggleIsActive()
    {
        // True as soon as any child toggle is on. SetActiveToggle(UIButton) uses this to flip a
        // single toggle.
        foreach (BaseCommonWidgetSettingClass<int, UIToggle> toggle in this.ChildToggleArray_)
        {
            if (toggle.Widget_.value)
            {
                return true;
            }
        }
        return false;
    }

    public UIToggle GetToggleByNumber(int number)
    {
        // Duplicate ids resolve to the earliest entry in the array.
        foreach (BaseCommonWidgetSettingClass<int, UIToggle> toggle in this.ChildToggleArray_)
        {
            if (toggle.Enum_ == number)
            {
                return toggle.Widget_;
            }
        }
        return null;
    }

    public UIToggle GetToggleByButton(UIButton button)
    {
        foreach (BaseCommonWidgetSettingClass<int, UIToggle> toggle in this.ChildToggleArray_)
        {
            if (toggle.IsSameInstanceButton(button))
            {
                return toggle.Widget_;
            }
        }
        return null;
    }

    public int? GetToggleNumberFromButton(UIButton button)
    {
        foreach (BaseCommonWidgetSettingClass<int, UIToggle> ts in this.ChildToggleArray_)
        {
            if (ts.IsSameInstanceButton(button))
            {
                return ts.Enum_;
            }
        }
        return null;
    }

    public bool IsSameGroupIdToggle(UIToggle targetToggle)
    {
        // Group 0 means no shared group, so membership is decided by reference against every
        // child.
        if (targetToggle.group == 0)
        {
            foreach (BaseCommonWidgetSettingClass<int, UIToggle> ts in this.ChildToggleArray_)
            {
                if (ts.Widget_ == targetToggle)
                {
                    return true;
                }
            }
            return false;
        }
        // Otherwise only the first child's group is compared, because SetGroupID gives all
        // children the same value. With an empty array this indexing throws.
        if (this.ChildToggleArray_[0].Widget_.group == targetToggle.group)
        {
            return true;
        }
        return false;
    }

    public UIToggle SetActiveToggle(int number)
    {

        // With zero or one entry, number is an on/off flag for the only toggle, not an id. 0 means
        // off, 1 means on, and other values are logged and coerced. Example: an empty array goes
        // through ConvertBool to SetActiveToggle(bool) and returns null.
        if (ChildToggleArray_.Length <= 1)
        {
            //ChildToggle if its length equal 1, it is one only toggle and click this, save it and close panel
            return SetActiveToggle(Utility.ConvertBool(number));
        }
        //trueだったら
        UIToggle toggle = GetToggleByNumber(number);
        // An unknown id returns null and changes nothing.
        if (toggle != null)
        {
            toggle.value = true;
        }
        return toggle;

    }

    /// <summary>
    /// ChildToggleArray_をセットしている順番のTopを設定処理を実行する。（情報セットしてないときはTopをセットする）
    /// </summary>
    /// <param name="isActive"></param>
    /// <returns></returns>
    public UIToggle SetActiveToggle(bool isActive)
    {

        // Only the first non-null entry is set; later entries are left as they are.
        foreach (var a in ChildToggleArray_)
        {
            if (a != null)
            {
                a.Widget_.value = isActive;
               return a.Widget_;
            }
        }

        return null;
    }

    /// <summary>
    ///ButtonからトグルボタンのWidget_を探してActiveToggleにしますが
    /// ChildToggleが1の値だけ場合は、BoolでActiveを見る
    /// </summary>
    /// <param name="button"></param>
    /// <returns>今回の操作でActiveになったUIToggleが返ります</returns>
    public UIToggle SetActiveToggle(UIButton button)
    {


        UIToggle targetUIToggle = GetToggleByButton(button);

        // A button that belongs to no entry returns null before any toggle is touched.
        if (targetUIToggle == null)
        {
            return null;
        }

        // A single toggle is flipped by the click. Example: when it is on, GetToggleIsActive
        // returns true, so SetActiveToggle(false) switches it off.
        if (ChildToggleArray_.Length <= 1)
        {
            //ChildToggle if its length equal 1, it is one only toggle and click this, save it and close panel
            return SetActiveToggle(!GetToggleIsActive());
        }
        else
        {
            // With several entries the matched toggle is only switched on; nothing in this method
            // switches the others off.
            targetUIToggle.value = true;
        }

        return targetUIToggle;

    }

    public void SetDelegate(EventDelegate eventDelegate, int number = -999)
    {
        // Appends without clearing existing handlers, and only to the toggle whose Enum_ equals
        // number. With the default -999, nothing is added unless a child has that id.
        UIToggle targetUIToggle = GetToggleByNumber(number);
        if (targetUIToggle != null)
        {
            targetUIToggle.onChange.Add(eventDelegate);
        }
    }

    public void SetDelegateAll(EventDelegate eventDelegate)
    {
        if (eventDelegate == null)
        {
            return;
        }

        foreach (BaseCommonWidgetSettingClass<int, UIToggle> c in this.ChildToggleArray_)
        {
            // Clearing first means repeated calls replace handlers instead of stacking them.
            c.Widget_.onChange.Clear();
            c.Widget_.onChange.Add(eventDelegate);
        }
    }

    public void SetButtonDelegateAll(EventDelegate eventDelegate)
    {

        if (eventDelegate == null)
        {
            return;
        }

        foreach (BaseCommonWidgetSettingClass<int, UIToggle> c in this.ChildToggleArray_)
        {
            c.Button_.onClick.Clear();
            c.Button_.onClick.Add(eventDelegate);
        }
    }

    /// <summary>
    /// GroupIDを設定するのは、1つだけでいいので１つだけずらして設定しています。 
    /// </summary>
    public void SetGroupID(int? number)
    {

        // Null maps to group 0 and any other value n maps to n+1. Example: groupNum 1 gives group
        // 2, null gives 0, and -1 also gives 0, which IsSameGroupIdToggle treats as ungrouped.
        int temp = 0;

        if (number != null)
        {
            temp = (int)number + 1;
        }

        foreach (BaseCommonWidgetSettingClass<int, UIToggle> item in this.ChildToggleArray_)
        {
            item.Widget_.group = temp;
        }
    }

}

}
