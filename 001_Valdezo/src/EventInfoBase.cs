/*
 * Holds one event's settings, points, rank, costume and reward lists as a serializable model whose
 * fields are filled from a dictionary passed to the constructor. Each dictionary key arrives as a
 * byte array, is converted to a string, and is handed with its value to SetProperty from the
 * BaseModel base, so fields are set by name rather than by position. Every public property is a
 * plain get and set over one field, with no checks or copying, so the model holds whatever the
 * caller last stored.
 */
#region

using System.Collections.Generic;
using Valdezo.Utility;
using UnityEngine;

#endregion

/// <summary>
/// System.Serializable together with SerializeField on the non-public fields lets Unity's
/// serializer store these values even though the fields are not public.
/// </summary>
[System.Serializable]
public class EventInfoBase : BaseModel<EventInfoBase>
{
    //　****************　プロパティ　****************
    #region BaseModel member

    [SerializeField] protected int eventId;
    [SerializeField] protected int eventType;
    [SerializeField] protected int totalEventPoint;
    [SerializeField] protected int difficulty;
    [SerializeField] protected int needLp;
    [SerializeField] protected int isDecided;
    [SerializeField] protected int playerAvaterID;
    [SerializeField] protected int myRankEventTop; //自分のイベントランクの順位
    [SerializeField] protected List<ValdezoEventCostume> valdezoEventCostume;
    [SerializeField] protected List<ValdezoEventRewardAll> valdezoEventRewardAll;
    [SerializeField] protected List<ValdezoEventRewardRanking> valdezoEventRewardRanking;
    [SerializeField] protected List<ValdezoEventRewardSort> valdezoEventRewardSort;
    [SerializeField] protected bool isNowSoulEvent;
    [SerializeField] protected int alterDisplay;
    [SerializeField] protected int alterEventId;
    [SerializeField] protected bool isNotExistEventTopCostume;

    /// <summary>
    /// With a null argument the constructor returns at once, leaving every int at 0, every bool
    /// false, and every list and the soul object null, so callers must check the lists before using
    /// them.
    /// </summary>
    public EventInfoBase(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            // A key that is not a byte array reaches the converter as null through the as cast.
            // Because byte-array keys compare by reference, two keys with the same bytes can both
            // be present, and both are passed on in the dictionary's enumeration order.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int EventId
    {
        get { return eventId; }
        set { eventId = value; }
    }

    public int EventType
    {
        get { return eventType; }
        set { eventType = value; }
    }

    public int TotalEventPoint
    {
        get { return totalEventPoint; }
        set { totalEventPoint = value; }
    }

    public int Difficulty
    {
        get { return difficulty; }
        set { difficulty = value; }
    }

    public int NeedLp
    {
        get { return needLp; }
        set { needLp = value; }
    }

    public int IsDecided
    {
        get { return isDecided; }
        set { isDecided = value; }
    }

    /// <summary>
    /// Backed by the playerAvaterID field, whose spelling differs from this property's name.
    /// </summary>
    public int PlayerAvatarId
    {
        get { return playerAvaterID; }
        set { playerAvaterID = value; }
    }

    /// <summary>
    /// List properties hand out the stored list itself, so adding to or removing from the returned
    /// list changes this model.
    /// </summary>
    public List<ValdezoEventCostume> ValdezoEventCostume
    {
        get { return valdezoEventCostume; }
        set { valdezoEventCostume = value; }
    }

    public List<ValdezoEventRewardAll> ValdezoEventRewardAll
    {
        get { return valdezoEventRewardAll; }
        set { valdezoEventRewardAll = value; }
    }

    public List<ValdezoEventRewardRanking> ValdezoEventRewardRanking
    {
        get { return valdezoEventRewardRanking; }
        set { valdezoEventRewardRanking = value; }
    }

    public List<ValdezoEventRewardSort> ValdezoEventRewardSort
    {
        get { return valdezoEventRewardSort; }
        set { valdezoEventRewardSort = value; }
    }

    public int MyRankEventTop
    {
        get { return myRankEventTop; }
        set { myRankEventTop = value; }
    }

    #endregion

    /// <summary>
    /// Private, unlike the other fields, so derived classes reach it only through the
    /// ValdezoEventReward property.
    /// </summary>
    [SerializeField] private List<ValdezoEventReward> valdezoEventReward;

    [SerializeField] protected int eventSoul;
    [SerializeField] protected ValdezoEventSoul valdezoEventSoul;

    public int EventSoul
    {
        get { return eventSoul; }
        set { eventSoul = value; }
    }

    public ValdezoEventSoul ValdezoEventSoul
    {
        get { return valdezoEventSoul; }
        set { valdezoEventSoul = value; }
    }

    public bool IsNowSoulEvent
    {
        get { return isNowSoulEvent; }
        set { isNowSoulEvent = value; }
    }

    public int AlterDisplay
    {
        get { return alterDisplay; }
        set { alterDisplay = value; }
    }

    public int AlterEventId
    {
        get { return alterEventId; }
        set { alterEventId = value; }
    }

    public bool IsNotExistEventTopCostume
    {
        get { return isNotExistEventTopCostume; }
        set { isNotExistEventTopCostume = value; }
    }

    public List<ValdezoEventReward> ValdezoEventReward
    {
        get { return valdezoEventReward; }
        set { valdezoEventReward = value; }
    }
}
