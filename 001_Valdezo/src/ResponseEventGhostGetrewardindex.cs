/*
 * Builds the response model for the ghost event reward screen's initial display. It parses the
 * same event and reward-list keys as the all-rewards response, with the same array-to-list
 * conversion. It also carries a display status integer that arrives through the raw-value branch.
 * Properties give plain get/set access.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストリワード初期表示情報取得 ResponseEvent_Ghost_GetRewardIndex
/// </summary>
[Serializable]
public class ResponseEventGhostGetrewardindex : BaseModel<ResponseEventGhostGetrewardindex>
{





    #region レスポンス
    /// <summary>
    /// アルトイベント情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEvent valdezoEvent;

    /// <summary>
    /// アルトイベントリワード情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventReward> valdezoEventRewardList;

    /// <summary>
    /// アルトイベントリワード表示状態
    /// "0：非チェック状態：1：チェック済"
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventRewardDisplayStatus;

    #endregion レスポンス

    public ResponseEventGhostGetrewardindex(Dictionary<object, object> param = null)
    {
        // On null nothing is set, so the reward list stays null and the display status stays 0.
        if (param == null) return;

        foreach (var data in param)
        {
            // Ordinal, case-sensitive match; only the exact key spellings below are converted.
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventReward")
            {
                List<ValdezoEventReward> aValdezoEventRewardList = new List<ValdezoEventReward> { };
                // The value must be an object array of dictionaries; element order is kept in the
                // list.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aValdezoEventRewardList.Add(new ValdezoEventReward(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventRewardList);

            }
            else
            {
                // The display status key lands here and is forwarded without conversion.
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

    public List<ValdezoEventReward> ValdezoEventReward
    {
        get { return this.valdezoEventRewardList; }
        set { valdezoEventRewardList = value; }
    }

    public int ValdezoEventRewardDisplayStatus
    {
        get { return this.valdezoEventRewardDisplayStatus; }
        set { valdezoEventRewardDisplayStatus = value; }
    }
    #endregion Reaponseプロパティ

}
