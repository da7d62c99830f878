/*
 * Builds the response model for fetching all ghost event rewards. Each byte-array key is decoded,
 * the event dictionary becomes a ValdezoEvent, and the reward array becomes a list of
 * ValdezoEventReward in wire order. Any other entry is passed to SetProperty as it stands.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストリワードALL取得 ResponseEvent_Ghost_GetRewardAll
/// </summary>
[Serializable]
public class ResponseEventGhostGetrewardall : BaseModel<ResponseEventGhostGetrewardall>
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

    #endregion レスポンス

    public ResponseEventGhostGetrewardall(Dictionary<object, object> param = null)
    {
        // Null input leaves both fields null.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventReward")
            {
                List<ValdezoEventReward> aValdezoEventRewardList = new List<ValdezoEventReward> { };
                // The value must be an object array; an empty array yields an empty, non-null
                // list.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aValdezoEventRewardList.Add(new ValdezoEventReward(entry as Dictionary<object, object>));
                }
                // The key matches the property name ValdezoEventReward rather than the
                // List-suffixed field.
                SetProperty(key, aValdezoEventRewardList);

            }
            else
            {
                // Keys not matched above are passed through raw.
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
    #endregion Reaponseプロパティ

}
