/*
 * Builds the response model for the ghost event music fetch from a decoded dictionary whose keys
 * arrive as byte arrays. The constructor decodes each key to a string and turns the values of
 * known keys into typed models: a single nested dictionary becomes one model, and an array of
 * dictionaries becomes a list. Each key and its value then go to SetProperty from BaseModel, and
 * keys it does not special-case, such as the paid LP integer, go there with their raw value. Plain
 * get/set properties expose the serialized fields.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴースト楽曲マスタ取得 ResponseEvent_Ghost_GetEventMusic
/// </summary>
[Serializable]
public class ResponseEventGhostGeteventmusic : BaseModel<ResponseEventGhostGeteventmusic>
{





    #region レスポンス
    /// <summary>
    /// アルトイベント情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEvent valdezoEvent;

    /// <summary>
    /// アルトイベント楽曲情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEventMusic valdezoEventMusic;

    /// <summary>
    /// アルトイベントチャレンジマスタ情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventChallengeMaster> valdezoEventChallengeMasterList;

    /// <summary>
    /// アルトイベントチャレンジプレイヤー情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEventChallengePlayer valdezoEventChallengePlayer;

    /// <summary>
    /// 支払ったLP
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventpaidLp;

    /// <summary>
    ///アルトイベントプレイヤーLP情報
    /// </summary>
    [UnityEngine.SerializeField]
    PlayerLp valdezoEventPlayerLp;

    #endregion レスポンス

    /// <summary>
    /// Each entry is handled on its own, so the dictionary's enumeration order does not change the
    /// outcome, and because Dictionary keys are unique no key is set twice.
    /// </summary>
    public ResponseEventGhostGeteventmusic(Dictionary<object, object> param = null)
    {
        // With null, or with no argument, nothing is assigned here: reference fields stay null and
        // the paid LP stays 0.
        if (param == null) return;

        foreach (var data in param)
        {
            // Keys are matched with ordinal, case-sensitive string equality, so a key such as
            // "valdezoEvent" in lower case misses every branch and ends in the raw-value branch.
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventMusic")
            {
                ValdezoEventMusic aValdezoEventMusic = new ValdezoEventMusic(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEventMusic);

            }
            else if (key == "ValdezoEventChallengeMaster")
            {
                List<ValdezoEventChallengeMaster> aValdezoEventChallengeMasterList = new List<ValdezoEventChallengeMaster> { };
                // The value must be an object array; the as cast gives null for any other type,
                // which the foreach cannot enumerate.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Elements are converted in array order, so list index equals wire index; an
                    // element that is not a dictionary reaches the constructor as null.
                    aValdezoEventChallengeMasterList.Add(new ValdezoEventChallengeMaster(entry as Dictionary<object, object>));
                }
                // The key passed here matches the property name ValdezoEventChallengeMaster, while
                // the backing field carries a List suffix.
                SetProperty(key, aValdezoEventChallengeMasterList);

            }
            else if (key == "ValdezoEventChallengePlayer")
            {
                ValdezoEventChallengePlayer aValdezoEventChallengePlayer = new ValdezoEventChallengePlayer(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEventChallengePlayer);

            }
            else if (key == "ValdezoEventPlayerLp")
            {
                // The wire key carries the "ValdezoEvent" prefix, but the model built from it is the
                // shared PlayerLp type.
                PlayerLp aPlayerLp = new PlayerLp(data.Value as Dictionary<object, object>);
                SetProperty(key, aPlayerLp);
            }
            else
            {
                // Unmatched keys are forwarded unconverted, so SetProperty receives whatever type
                // the decoder produced.
                SetProperty(key, data.Value);
            }
        }
    }

    #region Reaponseプロパティ
    public ValdezoEvent ValdezoEvent
    {
        get { return this.valdezoEvent; }
        set { valdezoEvent = value; }
    }

    public ValdezoEventMusic ValdezoEventMusic
    {
        get { return this.valdezoEventMusic; }
        set { valdezoEventMusic = value; }
    }

    public List<ValdezoEventChallengeMaster> ValdezoEventChallengeMaster
    {
        get { return this.valdezoEventChallengeMasterList; }
        set { valdezoEventChallengeMasterList = value; }
    }

    public ValdezoEventChallengePlayer ValdezoEventChallengePlayer
    {
        get { return this.valdezoEventChallengePlayer; }
        set { valdezoEventChallengePlayer = value; }
    }

    /// <summary>
    /// The property spells PaidLp while the field spells paidLp; the two differ in casing past the
    /// first letter.
    /// </summary>
    public int ValdezoEventPaidLp
    {
        get { return this.valdezoEventpaidLp; }
        set { valdezoEventpaidLp = value; }
    }

    public PlayerLp ValdezoEventPlayerLp
    {
        get { return this.valdezoEventPlayerLp; }
        set { valdezoEventPlayerLp = value; }
    }
    #endregion Reaponseプロパティ

}
