/*
 * Builds the ghost event top ranking response, with the same fields and parsing as the rival
 * ranking response. Each byte-array key is decoded, the RankingPlayerList array becomes a list of
 * RankingPlayerInfo models in wire order, and the event id, counts, own index and start position
 * are forwarded raw to SetProperty. Properties expose the fields with plain accessors.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストトップランキング転送 ResponseEventGhostranking_GetEventTop
/// </summary>
[Serializable]
public class ResponseEventGhostrankingGeteventtop : BaseModel<ResponseEventGhostrankingGeteventtop>
{





    #region レスポンス
    /// <summary>
    /// アルトイベントＩＤ
    /// </summary>
    [UnityEngine.SerializeField]
    int eventId;

    /// <summary>
    /// ランキングプレイヤー数
    /// </summary>
    [UnityEngine.SerializeField]
    int totalCount;

    /// <summary>
    /// 自分の順位
    /// </summary>
    [UnityEngine.SerializeField]
    int myIndex;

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

    public ResponseEventGhostrankingGeteventtop(Dictionary<object, object> param = null)
    {
        // Null input skips all assignment, so the list stays null and the integers 0.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // The only converted key; the exact spelling and case are required.
            if (key == "RankingPlayerList")
            {
                List<RankingPlayerInfo> aRankingPlayerList = new List<RankingPlayerInfo> { };
                // The value must be an object array; an empty array gives an empty list.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Wire order is preserved in the resulting list.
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

    public int TotalCount
    {
        get { return this.totalCount; }
        set { totalCount = value; }
    }

    /// <summary>
    /// Stored as sent; nothing here derives it from the list or the start position.
    /// </summary>
    public int MyIndex
    {
        get { return this.myIndex; }
        set { myIndex = value; }
    }

    public int IndexStart
    {
        get { return this.indexStart; }
        set { indexStart = value; }
    }

    /// <summary>
    /// May differ from RankingPlayerList.Count; this model does not reconcile them.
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
