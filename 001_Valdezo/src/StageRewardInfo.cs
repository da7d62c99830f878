/*
 * Decodes the rewards of one stage play from a byte-keyed server dictionary. Seven keys carry
 * arrays of dictionaries, and each is rebuilt into a typed list before it reaches SetProperty:
 * five lists become RewardItem, AnyRewardList becomes AnyRewardItem, and StageFirstRewardList
 * becomes StageFirstRewardItem. Every other key, the counts included, passes raw. Keys are handled
 * independently, so the order of the dictionary does not matter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The rewards of one stage play.
/// </summary>
[Serializable]
public class StageRewardInfo : BaseModel<StageRewardInfo>
{
    #region Variable
    /// <summary>
    /// GainItemCount, AnyRewardCount and StageFirstRewardCount are stored as sent, not computed
    /// from their lists. A reply with 3 gain items and a count of 2 keeps both numbers.
    /// </summary>
    [SerializeField]
    private int gainItemCount;
    [SerializeField]
    private List<RewardItem> gainItemList;
    [SerializeField]
    private int anyRewardCount;
    [SerializeField]
    private List<AnyRewardItem> anyRewardList;
    [SerializeField]
    private int stageFirstRewardCount;
    /// <summary>
    /// This list stays typed as StageFirstRewardItem rather than RewardItem, so each entry keeps
    /// its Target and Rank accessors.
    /// </summary>
    [SerializeField]
    private List<StageFirstRewardItem> stageFirstRewardList;
    /// <summary>
    /// StageRewardList, ScoreRewardList, ComboRewardList and ClearRewardList have no matching count
    /// field.
    /// </summary>
    [SerializeField]
    private List<RewardItem> stageRewardList;
    [SerializeField]
    private List<RewardItem> scoreRewardList;
    [SerializeField]
    private List<RewardItem> comboRewardList;
    [SerializeField]
    private List<RewardItem> clearRewardList;
    #endregion Variable

    /// <summary>
    /// A null param leaves every list null and every count zero, so callers reading a list of an
    /// empty object get null, not an empty list.
    /// </summary>
    public StageRewardInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            // A key that is not a byte array turns into null through the as-cast before it is
            // decoded.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            switch (key)
            {
                // Each case names the property exactly. A key that differs in case falls to
                // default and is passed on as the unconverted array.
                case "GainItemList":
                {
                    var list = new List<RewardItem>();
                    // In every list case the value must be an object array. Any other value gives
                    // null here, and the foreach throws NullReferenceException.
                    foreach (var d in pair.Value as object[])
                    {
                        // A non-dictionary element reaches the item constructor as null.
                        list.Add(new RewardItem(d as Dictionary<object, object>));
                    }
                    // The list is fully built before SetProperty sees it.
                    SetProperty(key, list);
                }
                break;
                case "AnyRewardList":
                {
                    var list = new List<AnyRewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new AnyRewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                case "StageFirstRewardList":
                {
                    // Each StageFirstRewardItem receives its whole element dictionary through its
                    // constructor, which hands it to the RewardItem base.
                    var list = new List<StageFirstRewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new StageFirstRewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                // The four lists that follow share one pattern and all build plain RewardItem
                // objects. A new reward category copies one of these cases with its own key.
                case "StageRewardList":
                {
                    var list = new List<RewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new RewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                case "ScoreRewardList":
                {
                    var list = new List<RewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new RewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                case "ComboRewardList":
                {
                    var list = new List<RewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new RewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                case "ClearRewardList":
                {
                    var list = new List<RewardItem>();
                    foreach (var d in pair.Value as object[])
                    {
                        list.Add(new RewardItem(d as Dictionary<object, object>));
                    }
                    SetProperty(key, list);
                }
                break;
                // Counts and any key not listed above go through unchanged.
                default:
                    SetProperty(key, pair.Value);
                    break;
            }
        }
    }

    public int GainItemCount
    {
        set { gainItemCount = value; }
        get { return gainItemCount; }
    }
    public List<RewardItem> GainItemList
    {
        set { gainItemList = value; }
        get { return gainItemList; }
    }
    public int AnyRewardCount
    {
        set { anyRewardCount = value; }
        get { return anyRewardCount; }
    }
    public List<AnyRewardItem> AnyRewardList
    {
        set { anyRewardList = value; }
        get { return anyRewardList; }
    }
    public int StageFirstRewardCount
    {
        set { stageFirstRewardCount = value; }
        get { return stageFirstRewardCount; }
    }
    public List<StageFirstRewardItem> StageFirstRewardList
    {
        set { stageFirstRewardList = value; }
        get { return stageFirstRewardList; }
    }
    public List<RewardItem> StageRewardList
    {
        set { stageRewardList = value; }
        get { return stageRewardList; }
    }
    public List<RewardItem> ScoreRewardList
    {
        set { scoreRewardList = value; }
        get { return scoreRewardList; }
    }
    public List<RewardItem> ComboRewardList
    {
        set { comboRewardList = value; }
        get { return comboRewardList; }
    }
    public List<RewardItem> ClearRewardList
    {
        set { clearRewardList = value; }
        get { return clearRewardList; }
    }
}
