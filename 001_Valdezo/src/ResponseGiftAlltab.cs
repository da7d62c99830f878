/*
 * Holds the gift box response for all tabs at once: sort order, per-page count, four GiftTabInfo
 * tabs and the player information. The constructor decodes each byte-array key to a name. The four
 * tab keys are wrapped in GiftTabInfo and the PlayerInfo key in PlayerInfo. Every other value goes
 * to SetProperty from BaseModel unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGiftAlltab用モデル
/// </summary>
[Serializable]
public class ResponseGiftAlltab : BaseModel<ResponseGiftAlltab>
{
    #region メンバ変数
    [SerializeField]
    private int sortOrder;
    [SerializeField]
    private int unit;
    [SerializeField]
    private GiftTabInfo everyTabInfo;
    [SerializeField]
    private GiftTabInfo cardTabInfo;
    [SerializeField]
    private GiftTabInfo costumeTabInfo;
    [SerializeField]
    private GiftTabInfo otherTabInfo;
    [SerializeField]
    private PlayerInfo playerInfo;
    #endregion

    #region プロパティ
    /// <summary>並び順を取得・設定</summary>
    public int SortOrder
    {
        set { sortOrder = value; }
        get { return sortOrder; }
    }
    /// <summary>1ページあたりの表示件数を取得・設定</summary>
    public int Unit
    {
        set { unit = value; }
        get { return unit; }
    }
    /// <summary>おまかせタブの情報を取得・設定</summary>
    public GiftTabInfo EveryTabInfo
    {
        set { everyTabInfo = value; }
        get { return everyTabInfo; }
    }
    /// <summary>カードタブの情報を取得・設定</summary>
    public GiftTabInfo CardTabInfo
    {
        set { cardTabInfo = value; }
        get { return cardTabInfo; }
    }
    /// <summary>コスチュームタブの情報を取得・設定</summary>
    public GiftTabInfo CostumeTabInfo
    {
        set { costumeTabInfo = value; }
        get { return costumeTabInfo; }
    }
    /// <summary>おたからタブの情報を取得・設定</summary>
    public GiftTabInfo OtherTabInfo
    {
        set { otherTabInfo = value; }
        get { return otherTabInfo; }
    }
    /// <summary>プレイヤー情報を取得・設定</summary>
    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGiftAlltab(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every tab and the player information null, and the sort order
        // and unit 0.
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            // Routing is by exact key name, so the four tab keys share one branch and each builds
            // its own GiftTabInfo from the dictionary under it. A value that is not a dictionary
            // reaches the GiftTabInfo constructor as null through the as cast.
            if (keyName == "EveryTabInfo" ||
                keyName == "CardTabInfo" ||
                keyName == "CostumeTabInfo" ||
                keyName == "OtherTabInfo")
            {
                GiftTabInfo giftTabInfo = new GiftTabInfo(item.Value as Dictionary<object, object>);
                SetProperty(keyName, giftTabInfo);
            }
            else if (keyName == "PlayerInfo")
            {
                // The player information is built from the nested dictionary under the key, the
                // same way as in the other response models here, before it is handed to
                // SetProperty.
                PlayerInfo playerInfo = new PlayerInfo(item.Value as Dictionary<object, object>);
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
