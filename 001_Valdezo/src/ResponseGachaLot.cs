/*
 * Holds the result of a gacha draw as read from a response payload: the drawn results, the cards
 * and costumes added, ticket and player information, and the daily and premium limits. The
 * constructor walks a dictionary whose keys are byte arrays and turns each key into a name with
 * ConvertUtility.ConvertByteToStringEncode. It builds typed objects for the five keys that carry
 * nested data and passes every name and value to SetProperty from BaseModel. Keys it does not
 * recognise, such as counts and flags, reach SetProperty unchanged. Fields that the payload does
 * not touch keep their defaults of 0, false or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGachaLot用モデル
/// </summary>
[Serializable]
public class ResponseGachaLot : BaseModel<ResponseGachaLot>
{
    #region メンバ変数
    /// <summary>
    /// Each count arrives as its own key and is stored as sent; nothing here compares it with the
    /// length of the matching list.
    /// </summary>
    [SerializeField]
    private int gachaResultCount;
    [SerializeField]
    private List<GachaResult> gachaResultList;
    [SerializeField]
    private int freeChance;
    [SerializeField]
    private PlayerInfo playerInfo;
    [SerializeField]
    private int addCardCount;
    [SerializeField]
    private List<CardInfo> addCardList;
    [SerializeField]
    private int addCostumeCount;
    [SerializeField]
    private List<CostumeInfo> addCostumeList;
    [SerializeField]
    private List<TicketInfo> ticketInfoList;
    [SerializeField]
    private bool dailyOpenFlag;
    [SerializeField]
    private bool dailyFlag;
    [SerializeField]
    private int premiumRemainingCount;
    #endregion

    #region プロパティ
    /// <summary>ガチャ結果の数を取得・設定</summary>
    public int GachaResultCount
    {
        set { gachaResultCount = value; }
        get { return gachaResultCount; }
    }
    /// <summary>ガチャ結果一覧を取得・設定</summary>
    public List<GachaResult> GachaResultList
    {
        set { gachaResultList = value; }
        get { return gachaResultList; }
    }
    /// <summary>ガチャが無料で引けるかを取得・設定</summary>
    public int FreeChance
    {
        set { freeChance = value; }
        get { return freeChance; }
    }
    /// <summary>プレイヤー情報を取得・設定</summary>
    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    /// <summary>追加したカードの枚数を取得・設定</summary>
    public int AddCardCount
    {
        set { addCardCount = value; }
        get { return addCardCount; }
    }
    /// <summary>追加したカードを取得・設定</summary>
    public List<CardInfo> AddCardList
    {
        set { addCardList = value; }
        get { return addCardList; }
    }
    /// <summary>追加したコスチュームの枚数を取得・設定</summary>
    public int AddCostumeCount
    {
        set { addCostumeCount = value; }
        get { return addCostumeCount; }
    }
    /// <summary>追加したコスチュームを取得・設定</summary>
    public List<CostumeInfo> AddCostumeList
    {
        set { addCostumeList = value; }
        get { return addCostumeList; }
    }
    /// <summary>チケット情報を取得・設定</summary>
    public List<TicketInfo> TicketInfoList
    {
        set { ticketInfoList = value; }
        get { return ticketInfoList; }
    }
    /// <summary>デイリーボムボックス解放フラグを取得・設定</summary>
    public bool DailyOpenFlag
    {
        set { dailyOpenFlag = value; }
        get { return dailyOpenFlag; }
    }
    /// <summary>本日分のガチャを既に引いているならTRUE、引いていないならFALSE を取得設定</summary>
    public bool DailyFlag
    {
        set { dailyFlag = value; }
        get { return dailyFlag; }
    }
    /// <summary>プレミアムガチャ残回数を取得設定 255:無制限。0:締め切り/0以上:残り回数</summary>
    public int PremiumRemainingCount
    {
        set { premiumRemainingCount = value; }
        get { return premiumRemainingCount; }
    }

    /// <summary>ガチャ演出通信時間を取得・設定</summary>
    public int ConnectionTime { get; set; }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGachaLot(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every field at its default, so the list fields stay null rather
        // than empty, and callers must allow for that.
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            // Keys are expected to be byte arrays; any other key type becomes null through the as
            // cast before it reaches the converter.
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            if (keyName == "GachaResultList")
            {
                // ガチャ結果一覧の配列要素数分
                List<GachaResult> gachaResultList = new List<GachaResult>();
                // The value under this key must be an object array; otherwise the as cast yields
                // null and the foreach throws NullReferenceException. Each element is cast to a
                // dictionary and wrapped in a GachaResult, in payload order.
                foreach (var param2 in (item.Value as object[]))
                {
                    gachaResultList.Add(new GachaResult(param2 as Dictionary<object, object>));
                }

                SetProperty(keyName, gachaResultList);
            }
            else if (keyName == "PlayerInfo")
            {
                // プレイヤー情報をセット
                PlayerInfo playerInfo = new PlayerInfo(item.Value as Dictionary<object, object>);
                SetProperty(keyName, playerInfo);
            }
            else if (keyName == "AddCardList")
            {
                // カード一覧の配列要素数
                List<CardInfo> addCardList = new List<CardInfo>();
                // The same array-of-dictionaries rule as for the result list applies: one CardInfo
                // per element, in payload order, and an empty array gives an empty list, not null.
                foreach (var param3 in (item.Value as object[]))
                {
                    addCardList.Add(new CardInfo(param3 as Dictionary<object, object>));
                }

                SetProperty(keyName, addCardList);
            }
            else if (keyName == "AddCostumeList")
            {
                // コスチューム情報系をAdd
                List<CostumeInfo> addCostumeList = new List<CostumeInfo>();
                foreach (var param4 in (item.Value as object[]))
                {
                    addCostumeList.Add(new CostumeInfo(param4 as Dictionary<object, object>));
                }

                SetProperty(keyName, addCostumeList);
            }
            else if (keyName == "TicketInfoList")
            {
                // チケット情報をセット
                List<TicketInfo> ticketInfoList = new List<TicketInfo>();
                // For example, a two-element array yields a TicketInfo list of two entries, while
                // a missing TicketInfoList key leaves the property null.
                foreach (var param5 in (item.Value as object[]))
                {
                    ticketInfoList.Add(new TicketInfo(param5 as Dictionary<object, object>));
                }

                SetProperty(keyName, ticketInfoList);
            }
            else
            {
                // その他は素直にセット
                SetProperty(keyName, item.Value);
            }
        }
    }
    #endregion
}
