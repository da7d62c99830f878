/*
 * Holds the response to receiving gifts: the refreshed gift tabs, the gifts gained, limit flags,
 * player information, and every item list the gifts changed (cards, costumes, avatars, stages and
 * three kinds of material). The constructor decodes each byte-array key and first sorts values by
 * runtime type. An exact object[] is matched by key against nine known list names and rebuilt as a
 * typed list. A non-array under PlayerInfo becomes a PlayerInfo, and anything else goes to
 * SetProperty from BaseModel unchanged. Each list keeps payload order, and each Count field
 * arrives separately.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGiftGetlist用モデル
/// </summary>
[Serializable]
public class ResponseGiftGetlist : BaseModel<ResponseGiftGetlist>
{
    #region メンバ変数
    /// <summary>
    /// SortOrder and Unit are echoed as plain integers through the generic SetProperty path.
    /// </summary>
    [SerializeField]
    private int sortOrder;
    [SerializeField]
    private int unit;
    [SerializeField]
    private int giftTabInfoCount;
    [SerializeField]
    private List<GiftTabInfo> giftTabInfoList;
    [SerializeField]
    private int gainGiftCount;
    [SerializeField]
    private List<GiftItem> gainGiftList;
    /// <summary>
    /// IsCardLimit and IsCostumeLimit hold whatever integer the payload carries; no value is
    /// interpreted here.
    /// </summary>
    [SerializeField]
    private int isCardLimit;
    [SerializeField]
    private int isCostumeLimit;
    [SerializeField]
    private PlayerInfo playerInfo;
    /// <summary>
    /// This is stored as the integer sent, not as a bool, so callers compare numbers rather than
    /// test a flag.
    /// </summary>
    [SerializeField]
    private int isStoneUpdate;
    [SerializeField]
    private int addCardCount;
    /// <summary>
    /// Every list field here stays null unless its key arrives with an object[] value; an absent
    /// key is not replaced by an empty list.
    /// </summary>
    [SerializeField]
    private List<CardInfo> addCardList;
    [SerializeField]
    private int addCostumeCount;
    [SerializeField]
    private List<CostumeInfo> addCostumeList;
    [SerializeField]
    private int addAvatarCount;
    [SerializeField]
    private List<AvatarInfo> addAvatarList;
    [SerializeField]
    private int addStageCount;
    [SerializeField]
    private List<StageInfo> addStageList;
    [SerializeField]
    private int updateAvatarLevelupMaterialCount;
    [SerializeField]
    private List<AvatarLevelupMaterialInfo> updateAvatarLevelupMaterialList;
    [SerializeField]
    private int updateCostumeLimitMaterialCount;
    [SerializeField]
    private List<CostumeLimitMaterialInfo> updateCostumeLimitMaterialList;
    [SerializeField]
    private int updateCardEvolveItemCount;
    [SerializeField]
    private List<CardEvolveItemInfo> updateCardEvolveItemList;
    #endregion

    #region プロパティ
    /// <summary>並び順を取得設定する</summary>
    public int SortOrder
    {
        set { sortOrder = value; }
        get { return sortOrder; }
    }
    /// <summary>1ページあたりの表示件数を取得設定する</summary>
    public int Unit
    {
        set { unit = value; }
        get { return unit; }
    }
    /// <summary>ギフト情報のレスポンス件数を取得設定する</summary>
    public int GiftTabInfoCount
    {
        set { giftTabInfoCount = value; }
        get { return giftTabInfoCount; }
    }
    /// <summary>ギフト情報を取得設定する</summary>
    public List<GiftTabInfo> GiftTabInfoList
    {
        set { giftTabInfoList = value; }
        get { return giftTabInfoList; }
    }
    /// <summary>ギフト獲得情報のレスポンス件数を取得設定する</summary>
    public int GainGiftCount
    {
        set { gainGiftCount = value; }
        get { return gainGiftCount; }
    }
    /// <summary>ギフト獲得情報を取得設定する</summary>
    public List<GiftItem> GainGiftList
    {
        set { gainGiftList = value; }
        get { return gainGiftList; }
    }
    /// <summary>カード上限到達フラグを取得設定する</summary>
    public int IsCardLimit
    {
        set { isCardLimit = value; }
        get { return isCardLimit; }
    }
    /// <summary>コスチューム上限到達フラグを取得設定する</summary>
    public int IsCostumeLimit
    {
        set { isCostumeLimit = value; }
        get { return isCostumeLimit; }
    }
    /// <summary>プレイヤー情報を取得設定する</summary>
    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    /// <summary>魔法石にポイントがメインから加算された場合、TRUE、そうでなければFALSE を取得設定する</summary>
    public int IsStoneUpdate
    {
        set { isStoneUpdate = value; }
        get { return isStoneUpdate; }
    }
    /// <summary>追加したカードの枚数を取得設定する</summary>
    public int AddCardCount
    {
        set { addCardCount = value; }
        get { return addCardCount; }
    }
    /// <summary>追加したカードを取得設定する</summary>
    public List<CardInfo> AddCardList
    {
        set { addCardList = value; }
        get { return addCardList; }
    }
    /// <summary>追加したアバターの枚数を取得設定する</summary>
    public int AddAvatarCount
    {
        set { addAvatarCount = value; }
        get { return addAvatarCount; }
    }
    /// <summary>追加したアバタ-を取得設定する</summary>
    public List<AvatarInfo> AddAvatarList
    {
        set { addAvatarList = value; }
        get { return addAvatarList; }
    }
    /// <summary>追加したコスチュームの枚数を取得設定する</summary>
    public int AddCostumeCount
    {
        set { addCostumeCount = value; }
        get { return addCostumeCount; }
    }
    /// <summary>追加したコスチュームを取得設定する</summary>
    public List<CostumeInfo> AddCostumeList
    {
        set { addCostumeList = value; }
        get { return addCostumeList; }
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
    /// <summary>変更のあったアバター必要素材の個数を取得設定する</summary>
    public int UpdateAvatarLevelupMaterialCount
    {
        set { updateAvatarLevelupMaterialCount = value; }
        get { return updateAvatarLevelupMaterialCount; }
    }
    /// <summary>変更のあったアバター必要素材の一覧を取得設定する</summary>
    public List<AvatarLevelupMaterialInfo> UpdateAvatarLevelupMaterialList
    {
        set { updateAvatarLevelupMaterialList = value; }
        get { return updateAvatarLevelupMaterialList; }
    }
    /// <summary>変更のあったコスチューム必要素材の個数を取得設定する</summary>
    public int UpdateCostumeLimitMaterialCount
    {
        set { updateCostumeLimitMaterialCount = value; }
        get { return updateCostumeLimitMaterialCount; }
    }
    /// <summary>変更のあったコスチューム必要素材の一覧を取得設定する</summary>
    public List<CostumeLimitMaterialInfo> UpdateCostumeLimitMaterialList
    {
        set { updateCostumeLimitMaterialList = value; }
        get { return updateCostumeLimitMaterialList; }
    }
    /// <summary>変更のあったカード必要素材の個数を取得設定する</summary>
    public int UpdateCardEvolveItemCount
    {
        set { updateCardEvolveItemCount = value; }
        get { return updateCardEvolveItemCount; }
    }
    /// <summary>変更のあったカード必要素材の一覧を取得設定する</summary>
    public List<CardEvolveItemInfo> UpdateCardEvolveItemList
    {
        set { updateCardEvolveItemList = value; }
        get { return updateCardEvolveItemList; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGiftGetlist(Dictionary<object, object> param = null)
    {
        // A null dictionary returns at once, leaving every list and the player information null
        // and every number 0.
        if (param == null)
        {
            return;
        }
        // Each pair is handled on its own, so a value that throws stops the loop, and keys not yet
        // reached are never applied.
        foreach (var item in param)
        {
            // Keys must be byte arrays to decode; the as cast turns any other key type into null
            // before conversion.
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // The test is for the exact type object[]; an array of another element type, such as
            // string[], fails it and falls through to the later branches. A null value makes
            // GetType throw NullReferenceException, so every key must carry a value.
            if (item.Value.GetType() == typeof(object[]))
            {
                // The array branch has no final else: an array under a name not listed here is
                // never passed to SetProperty and is dropped. For example, an array under
                // GiftTabInfoList with three dictionaries gives a GiftTabInfo list of three.
                if (keyName == "GiftTabInfoList")
                {
                    // ギフトタブ情報
                    List<GiftTabInfo> giftTabInfoList = new List<GiftTabInfo>();
                    // The outer type test already guarantees a non-null object[] here, so this
                    // cast cannot fail; only elements that are not dictionaries reach GiftTabInfo
                    // as null.
                    foreach (var param2 in (item.Value as object[]))
                    {
                        giftTabInfoList.Add(new GiftTabInfo(param2 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, giftTabInfoList);
                }
                else if (keyName == "GainGiftList")
                {
                    // ギフト獲得情報
                    List<GiftItem> giftItemInfoList = new List<GiftItem>();
                    // Gained gifts are wrapped one GiftItem per element, in payload order; an
                    // empty array yields an empty list rather than null.
                    foreach (var param3 in (item.Value as object[]))
                    {
                        giftItemInfoList.Add(new GiftItem(param3 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, giftItemInfoList);
                }
                else if (keyName == "AddCardList")
                {
                    // カード一覧の配列要素数
                    List<CardInfo> addCardList = new List<CardInfo>();
                    // The card, costume, avatar and stage lists below follow the same per-element
                    // pattern, each with its own item type.
                    foreach (var param4 in (item.Value as object[]))
                    {
                        addCardList.Add(new CardInfo(param4 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, addCardList);
                }
                else if (keyName == "AddCostumeList")
                {
                    // コスチューム一覧の配列要素数
                    List<CostumeInfo> addCostumeList = new List<CostumeInfo>();
                    // Each dictionary becomes a CostumeInfo, so an array of two dictionaries
                    // yields a two-entry CostumeInfo list.
                    foreach (var param5 in (item.Value as object[]))
                    {
                        addCostumeList.Add(new CostumeInfo(param5 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, addCostumeList);
                }
                else if (keyName == "AddAvatarList")
                {
                    // アバター一覧の配列要素数
                    List<AvatarInfo> addAvatarList = new List<AvatarInfo>();
                    // Avatars are wrapped in AvatarInfo per element in the same way.
                    foreach (var param6 in (item.Value as object[]))
                    {
                        addAvatarList.Add(new AvatarInfo(param6 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, addAvatarList);
                }
                else if (keyName == "AddStageList")
                {
                    // ストーリー一覧の配列要素数
                    List<StageInfo> addStageList = new List<StageInfo>();
                    // Stages are wrapped in StageInfo, one per element.
                    foreach (var param7 in (item.Value as object[]))
                    {
                        addStageList.Add(new StageInfo(param7 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, addStageList);
                }
                else if (keyName == "UpdateAvatarLevelupMaterialList")
                {
                    // アバター必要素材
                    List<AvatarLevelupMaterialInfo> avatarLevelupMaterialList = new List<AvatarLevelupMaterialInfo>();
                    // Branch order does not matter, because each key matches at most one name;
                    // moving a branch changes nothing as long as the names stay distinct.
                    foreach (var param9 in (item.Value as object[]))
                    {
                        avatarLevelupMaterialList.Add(new AvatarLevelupMaterialInfo(param9 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, avatarLevelupMaterialList);
                }
                else if (keyName == "UpdateCostumeLimitMaterialList")
                {
                    // コスチューム必要素材
                    List<CostumeLimitMaterialInfo> costumeLimitMaterialList = new List<CostumeLimitMaterialInfo>();
                    // Each costume material element becomes a CostumeLimitMaterialInfo.
                    foreach (var param8 in (item.Value as object[]))
                    {
                        costumeLimitMaterialList.Add(new CostumeLimitMaterialInfo(param8 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, costumeLimitMaterialList);
                }
                else if (keyName == "UpdateCardEvolveItemList")
                {
                    // カード進化必要素材
                    List<CardEvolveItemInfo> cardEvolveItemList = new List<CardEvolveItemInfo>();
                    // Each card evolve element becomes a CardEvolveItemInfo, and the finished list
                    // goes to SetProperty under the decoded name.
                    foreach (var param10 in (item.Value as object[]))
                    {
                        cardEvolveItemList.Add(new CardEvolveItemInfo(param10 as Dictionary<object, object>));
                    }

                    SetProperty(keyName, cardEvolveItemList);
                }
            }
            else if (keyName == "PlayerInfo")
            {
                // KeyがPlayerInfoならプレイヤー情報をセット
                PlayerInfo playerInfo = new PlayerInfo(item.Value as Dictionary<object, object>);
                // This branch is reached only when the value is not an object[], so a PlayerInfo
                // key holding an array would be taken by the array branch and dropped there.
                SetProperty(keyName, playerInfo);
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
