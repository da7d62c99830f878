/*
 * Builds the ghost event friend ranking response. The constructor decodes each byte-array key.
 * RankingPlayerList, the only nested key, is turned from an array of dictionaries into a list of
 * RankingPlayerInfo in wire order. Every other key, such as the event id, counts and own index,
 * goes to SetProperty as its raw value. Properties expose the fields with plain getters and
 * setters.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストフレンドランキング転送 ResponseEventGhostranking_GetEventFriend
/// </summary>
[Serializable]
public class ResponseEventGhostrankingGeteventfriend : BaseModel<ResponseEventGhostrankingGeteventfriend>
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
    /// ランキング表示プレイヤー数
    /// </summary>
    [UnityEngine.SerializeField]
    int rankingPlayerCount;

    /// <summary>
    /// ランキングプレイヤー情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<RankingPlayerInfo> rankingPlayerList;

    /// <summary>
    /// フレンド数
    /// </summary>
    [UnityEngine.SerializeField]
    int friendInfoCount;

    #endregion レスポンス

    public ResponseEventGhostrankingGeteventfriend(Dictionary<object, object> param = null)
    {
        // Null leaves the list null and every integer 0.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            // The key matches both the property and the field name apart from the first letter's
            // case.
            if (key == "RankingPlayerList")
            {
                List<RankingPlayerInfo> aRankingPlayerList = new List<RankingPlayerInfo> { };
                // The value must be an object array; an empty array gives an empty list.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Wire order is kept, so list position follows array position; nothing here
                    // checks it against rank.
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

    public int MyIndex
    {
        get { return this.myIndex; }
        set { myIndex = value; }
    }

    /// <summary>
    /// Sent separately from the list; nothing here compares it with RankingPlayerList.Count.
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

    /// <summary>
    /// Not tied to any list in this model; it is stored as received.
    /// </summary>
    public int FriendInfoCount
    {
        get { return this.friendInfoCount; }
        set { friendInfoCount = value; }
    }
    #endregion Reaponseプロパティ

}
