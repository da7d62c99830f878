/*
 * Builds the ghost event result-check response from a byte-keyed dictionary. The constructor
 * decodes each key and builds typed models for three keys: the event dictionary, the point reward
 * array as a list, and the played-music dictionary. Each of these goes to SetProperty under its
 * key. The ranking, point, bonus, clear and gift integers are not special-cased and are forwarded
 * raw. Properties expose the fields with plain accessors.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストリザルトチェック ResponseEvent_Ghost_Result
/// </summary>
[Serializable]
public class ResponseEventGhostResult : BaseModel<ResponseEventGhostResult>
{





    #region レスポンス
    /// <summary>
    /// アルトイベント情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEvent valdezoEvent;

    /// <summary>
    /// アルトイベント報酬リスト情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventPointRewardList> valdezoEventPointRewardList;

    /// <summary>
    /// アルトイベント順位
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventRanking;

    /// <summary>
    /// アルトイベントポイント加算フラグ
    /// "1：算出成功：2：算出保留：3：獲得ポイント0"
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventPointAddFlag;

    /// <summary>
    /// アルトイベント基礎ポイント
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventBasePoint;

    /// <summary>
    /// アルトイベント獲得ポイント
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventGetPoint;

    /// <summary>
    /// アルトイベントボーナス倍率
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventBonusRate;

    /// <summary>
    /// アルトイベントクリア判定
    /// "0：Fail：1：Clear"
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventResult;

    /// <summary>
    /// アルトイベントプレイ楽曲情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEventPlayMusic valdezoEventPlayMusic;

    /// <summary>
    /// 次ステータスへのプレゼント個数
    /// </summary>
    [UnityEngine.SerializeField]
    int giftCount;

    #endregion レスポンス

    public ResponseEventGhostResult(Dictionary<object, object> param = null)
    {
        // Null leaves every model field null and every integer 0, including the point add flag,
        // which then holds a value outside its documented 1 to 3 range.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // Ordinal, case-sensitive comparison; only these exact spellings get converted into
            // models.
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventPointRewardList")
            {
                List<ValdezoEventPointRewardList> aValdezoEventPointRewardList = new List<ValdezoEventPointRewardList> { };
                // The value must be an object array; an empty array gives an empty list, for
                // example no point rewards yields Count 0.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Each element becomes one ValdezoEventPointRewardList model, in wire order,
                    // despite the List in the type name.
                    aValdezoEventPointRewardList.Add(new ValdezoEventPointRewardList(entry as Dictionary<object, object>));
                }
                // Here the key, property and field names agree apart from the field's lower-case
                // first letter.
                SetProperty(key, aValdezoEventPointRewardList);

            }
            else if (key == "ValdezoEventPlayMusic")
            {
                // A single dictionary rather than an array, unlike the reward list above.
                ValdezoEventPlayMusic aValdezoEventPlayMusic = new ValdezoEventPlayMusic(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEventPlayMusic);

            }
            else
            {
                // Integers such as the base point, get point and bonus rate arrive here; the
                // constructor does not compute the get point from the base point and rate, it
                // stores only what was sent.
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

    public List<ValdezoEventPointRewardList> ValdezoEventPointRewardList
    {
        get { return this.valdezoEventPointRewardList; }
        set { valdezoEventPointRewardList = value; }
    }

    public int ValdezoEventRanking
    {
        get { return this.valdezoEventRanking; }
        set { valdezoEventRanking = value; }
    }

    public int ValdezoEventPointAddFlag
    {
        get { return this.valdezoEventPointAddFlag; }
        set { valdezoEventPointAddFlag = value; }
    }

    public int ValdezoEventBasePoint
    {
        get { return this.valdezoEventBasePoint; }
        set { valdezoEventBasePoint = value; }
    }

    public int ValdezoEventGetPoint
    {
        get { return this.valdezoEventGetPoint; }
        set { valdezoEventGetPoint = value; }
    }

    /// <summary>
    /// The rate is held as an int, so this field cannot represent a fractional multiplier.
    /// </summary>
    public int ValdezoEventBonusRate
    {
        get { return this.valdezoEventBonusRate; }
        set { valdezoEventBonusRate = value; }
    }

    public int ValdezoEventResult
    {
        get { return this.valdezoEventResult; }
        set { valdezoEventResult = value; }
    }

    public ValdezoEventPlayMusic ValdezoEventPlayMusic
    {
        get { return this.valdezoEventPlayMusic; }
        set { valdezoEventPlayMusic = value; }
    }

    /// <summary>
    /// Stored as received; nothing here counts gifts.
    /// </summary>
    public int GiftCount
    {
        get { return this.giftCount; }
        set { giftCount = value; }
    }
    #endregion Reaponseプロパティ

}
