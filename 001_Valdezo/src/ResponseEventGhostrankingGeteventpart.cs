/*
 * Builds the ghost event part ranking response, a ranking page described by a start position, a
 * player count and the players themselves. The constructor decodes each byte-array key, converts
 * the RankingPlayerList array into RankingPlayerInfo models in order, and forwards every other
 * value raw to SetProperty.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストパーツランキング転送 ResponseEventGhostranking_GetEventPart
/// </summary>
[Serializable]
public class ResponseEventGhostrankingGeteventpart : BaseModel<ResponseEventGhostrankingGeteventpart>
{





    #region レスポンス
    /// <summary>
    /// アルトイベントＩＤ
    /// </summary>
    [UnityEngine.SerializeField]
    int eventId;

    /// <summary>
    /// ランキング先頭位置
    /// </summary>
    [UnityEngine.SerializeField]
    int indexStart;

    /// <summary>
    /// ランキング表示プレイヤー数
    /// </summary>
    [UnityEngine.SerializeField]
    int rankingPlayerCount;

    /// <summary>
    /// ランキングプレイヤー情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<RankingPlayerInfo> rankingPlayerList;

    #endregion レスポンス

    public ResponseEventGhostrankingGeteventpart(Dictionary<object, object> param = null)
    {
        // Null input leaves the list null and the event id, start position and count at 0.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // Only this exact, case-sensitive key is converted; every other key is passed through.
            if (key == "RankingPlayerList")
            {
                List<RankingPlayerInfo> aRankingPlayerList = new List<RankingPlayerInfo> { };
                // The value must be an object array of dictionaries; an empty array gives an empty
                // list.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aRankingPlayerList.Add(new RankingPlayerInfo(entry as Dictionary<object, object>));
                }
                SetProperty(key, aRankingPlayerList);

            }
            else
            {
                SetProperty(key, data.Value);
            }
        }
    }

    #region Reaponseプロパティ
    public int EventId
    {
        get { return this.eventId; }
        set { eventId = value; }
    }

    public int IndexStart
    {
        get { return this.indexStart; }
        set { indexStart = value; }
    }

    /// <summary>
    /// Independent of the list: for example a payload with count 10 and 8 entries keeps both values
    /// as sent.
    /// </summary>
    public int RankingPlayerCount
    {
        get { return this.rankingPlayerCount; }
        set { rankingPlayerCount = value; }
    }

    public List<RankingPlayerInfo> RankingPlayerList
    {
        get { return this.rankingPlayerList; }
        set { rankingPlayerList = value; }
    }
    #endregion Reaponseプロパティ

}
