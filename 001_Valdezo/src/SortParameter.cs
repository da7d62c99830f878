/*
 * Keeps one sort setup as serialized fields: the display it belongs to, the attribute filter list,
 * the sort condition and the order. Two getters substitute defaults for unset values, and
 * CopyParameter copies another instance through the properties.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Utility;

/// <summary>
/// ソートに必要な情報を扱うクラス
/// </summary>
[System.Serializable]
public class SortParameter
{
    [SerializeField]
    private SortDisplay sortDisplay;
    [SerializeField]
    private List<ValdezoAttribute> attributeList;
    [SerializeField]
    private SortCondition condition;
    [SerializeField]
    private SortOrder sortOrder;

    public SortDisplay SortDisplay
    {
        get
        {
            return sortDisplay;
        }

        set
        {
            sortDisplay = value;
        }
    }

    public List<ValdezoAttribute> AttributeList
    {
        get
        {
            // A null list reads as a fresh list holding only ValdezoAttribute.All, so adding to that
            // returned list is lost. Assign a list to keep changes.
            if ( attributeList == null )
            {
                List<ValdezoAttribute> list = new List<ValdezoAttribute>();
                list.Add( ValdezoAttribute.All );
                return list;
            }
            else
            {
                return attributeList;
            }
        }

        set
        {
            attributeList = value;
        }
    }

    public SortCondition Condition
    {
        get
        {
            // An unset condition (enum value 0) reads as Rarity, while the stored field stays 0
            // until it is set.
            return condition == 0 ? SortCondition.Rarity : condition;
        }

        set
        {
            condition = value;
        }
    }

    public SortOrder SortOrder
    {
        get
        {
            return sortOrder;
        }

        set
        {
            sortOrder = value;
        }
    }

    public void CopyParameter( SortParameter param )
    {
        // Copying through the getters turns a null source list into a one-item All list and a 0
        // condition into Rarity. A non-null list is shared by reference with param, not
        // duplicated.
        SortDisplay = param.SortDisplay;
        AttributeList = param.AttributeList;
        Condition = param.Condition;
        SortOrder = param.SortOrder;
    }
}
