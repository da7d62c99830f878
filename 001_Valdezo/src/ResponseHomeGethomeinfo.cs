/*
 * Holds the home screen response: player information, banners, counts of new friends, requests,
 * messages and gifts, mission updates, lesson times, web-page button settings, added stages and a
 * registration date. The constructor decodes each byte-array key to a name and routes by that
 * name. PlayerInfo becomes a PlayerInfo, and the four list keys are rebuilt element by element as
 * BannerInfo, MissionInfo, LessonTimeInfo and StageInfo lists. Every other key, including all
 * counts, flags and strings, goes to SetProperty from BaseModel unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseHomeGethomeinfo用モデル
/// </summary>
[Serializable]
public class ResponseHomeGethomeinfo : BaseModel<ResponseHomeGethomeinfo>
{
    #region メンバ変数
    [SerializeField]
    private PlayerInfo playerInfo;
    /// <summary>
    /// BannerCount, UpdateMissionCount and AddStageCount arrive as separate keys and are not
    /// checked against the lengths of their lists.
    /// </summary>
    [SerializeField]
    private int bannerCount;
    [SerializeField]
    private List<BannerInfo> bannerList;
    [SerializeField]
    private int freeGachaUsed;
    [SerializeField]
    private int newFriendCount;
    [SerializeField]
    private int newFriendApplyCount;
    [SerializeField]
    private int newMessageCount;
    [SerializeField]
    private int shopSaleStatus;
    /// <summary>
    /// GiftBoxCount is stored as the integer the payload sends; no conversion to a bool happens
    /// here.
    /// </summary>
    [SerializeField]
    private int giftBoxCount;
    [SerializeField]
    private int updateMissionCount;
    [SerializeField]
    private List<MissionInfo> updateMissionList;
    /// <summary>
    /// NeedReLogin is only stored; nothing in this class acts on the value 1.
    /// </summary>
    [SerializeField]
    private int needReLogin;
    /// <summary>
    /// LessonTimeList has no count field beside it, so its length is the only count available.
    /// </summary>
    [SerializeField]
    private List<LessonTimeInfo> lessonTimeList;
    [SerializeField]
    private int reviewPopupStatus;
    [SerializeField]
    private int webPageButtonStatus;
    /// <summary>
    /// The button title and badge are both stored as strings, exactly as sent.
    /// </summary>
    [SerializeField]
    private string webPageButtonTitle;
    [SerializeField]
    private string webPageButtonBadge;
    [SerializeField]
    private int addStageCount;
    [SerializeField]
    private List<StageInfo> addStageList;
    /// <summary>
    /// ResistDate is held as an int; the date format inside it is not decoded here.
    /// </summary>
    [SerializeField]
    private int resistDate;
    #endregion

    #region プロパティ
    /// <summary>プレイヤー情報を取得設定する</summary>
    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    /// <summary>バナー数を取得設定する</summary>
    public int BannerCount
    {
        set { bannerCount = value; }
        get { return bannerCount; }
    }
    /// <summary>バナー一覧を取得設定する</summary>
    public List<BannerInfo> BannerList
    {
        set { bannerList = value; }
        get { return bannerList; }
    }
    /// <summary>無料ガチャ回数を取得設定する</summary>
    public int FreeGachaUsed
    {
        set { freeGachaUsed = value; }
        get { return freeGachaUsed; }
    }
    /// <summary>新しい承認済みのフレンドのIDの件数を取得設定する</summary>
    public int NewFriendCount
    {
        set { newFriendCount = value; }
        get { return newFriendCount; }
    }
    /// <summary>新しい申請されたフレンドのIDの件数を取得設定する</summary>
    public int NewFriendApplyCount
    {
        set { newFriendApplyCount = value; }
        get { return newFriendApplyCount; }
    }
    /// <summary>新しいメッセージの件数を取得設定する</summary>
    public int NewMessageCount
    {
        set { newMessageCount = value; }
        get { return newMessageCount; }
    }
    /// <summary>ギフトボックスにギフトが溜まっていたらTRUE、溜まっていなければFALSEを取得設定する</summary>
    public int GiftBoxCount
    {
        set { giftBoxCount = value; }
        get { return giftBoxCount; }
    }
    /// <summary>ショップセール情報を取得設定する</summary>
    public int ShopSaleStatus
    {
        set { shopSaleStatus = value; }
        get { return shopSaleStatus; }
    }
    /// <summary>更新されたミッションの個数を取得設定する</summary>
    public int UpdateMissionCount
    {
        set { updateMissionCount = value; }
        get { return updateMissionCount; }
    }
    /// <summary>更新されたミッションの一覧を取得設定する</summary>
    public List<MissionInfo> UpdateMissionList
    {
        set { updateMissionList = value; }
        get { return updateMissionList; }
    }
    /// <summary>「1」なら再ログインが必要</summary>
    public int NeedReLogin
    {
        set { needReLogin = value; }
        get { return needReLogin; }
    }
    /// <summary>レッスン時間リストを取得設定する</summary>
    public List<LessonTimeInfo> LessonTimeList
    {
        set { lessonTimeList = value; }
        get { return lessonTimeList; }
    }
    /// <summary>レビュー誘導ポップアップ表示するなら1、しないなら0を取得設定する。</summary>
    public int ReviewPopupStatus
    {
        set { reviewPopupStatus = value; }
        get { return reviewPopupStatus; }
    }
    /// <summary>Webページボタンの状態を取得設定する</summary>
    public int WebPageButtonStatus
    {
        set { webPageButtonStatus = value; }
        get { return webPageButtonStatus; }
    }
    /// <summary>ボタンタイトルを取得設定する</summary>
    public string WebPageButtonTitle
    {
        set { webPageButtonTitle = value; }
        get { return webPageButtonTitle; }
    }
    /// <summary>「NEW」表示のオン・オフを取得設定する</summary>
    public string WebPageButtonBadge
    {
        set { webPageButtonBadge = value; }
        get { return webPageButtonBadge; }
    }
    /// <summary>追加したストーリーの枚数を取得設定する</summary>
    public int AddStageCount
    {
        set { addStageCount = value; }
        get { return addStageCount; }
    }
    /// <summary>追加したストーリーを取得設定する</summary>
    public List<StageInfo> AddStageList
    {
        set { addStageList = value; }
        get { return addStageList; }
    }
    /// <summary>登録年月日を取得設定する</summary>
    public int ResistDate
    {
        set { resistDate = value; }
        get { return resistDate; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseHomeGethomeinfo(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves the list fields and strings null and the integers 0.
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            // Keys that are not byte arrays reach the converter as null through the as cast.
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // Branches are tested by exact name and each key matches at most one of them, so their
            // order does not change the result.
            if (keyName == "PlayerInfo")
            {
                // プレイヤー情報をセット
                PlayerInfo playerInfo = new PlayerInfo(item.Value as Dictionary<object, object>);
                // The player information is built from the nested dictionary before it is passed
                // on; a non-dictionary value reaches its constructor as null.
                SetProperty(keyName, playerInfo);
            }
            else if (keyName == "BannerList")
            {
                // バナー情報
                // バナー情報個数分
                List<BannerInfo> bannerList = new List<BannerInfo>();
                // The value must be an object array; anything else becomes null through the as
                // cast, and the foreach then throws NullReferenceException. Three banner
                // dictionaries, for example, give a BannerInfo list of three in the same order.
                foreach (var param2 in (item.Value as object[]))
                {
                    bannerList.Add(new BannerInfo(param2 as Dictionary<object, object>));
                }
                SetProperty(keyName, bannerList);
            }
            else if (keyName == "UpdateMissionList")
            {
                // ミッション情報
                // ミッション情報個数分
                List<MissionInfo> updateMissionList = new List<MissionInfo>();
                // Missions follow the same rule, one MissionInfo per element; an empty array
                // yields an empty list, not null.
                foreach (var param3 in (item.Value as object[]))
                {
                    updateMissionList.Add(new MissionInfo(param3 as Dictionary<object, object>));
                }
                SetProperty(keyName, updateMissionList);
            }
            else if (keyName == "LessonTimeList")
            {
                // レッスン時間リスト
                // レッスン時間情報個数分
                List<LessonTimeInfo> lessonTimeList = new List<LessonTimeInfo>();
                // Lesson times are wrapped in LessonTimeInfo, one per element, in payload order.
                foreach (var param4 in (item.Value as object[]))
                {
                    lessonTimeList.Add(new LessonTimeInfo(param4 as Dictionary<object, object>));
                }
                SetProperty(keyName, lessonTimeList);
            }
            else if (keyName == "AddStageList")
            {
                // ストーリー一覧の配列要素数
                List<StageInfo> addStageList = new List<StageInfo>();
                // Added stages become StageInfo entries the same way as in the gift response.
                foreach (var param5 in (item.Value as object[]))
                {
                    addStageList.Add(new StageInfo(param5 as Dictionary<object, object>));
                }
                SetProperty(keyName, addStageList);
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
