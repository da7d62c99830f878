/*
 * Holds the player card ID returned when a lead card is set. It is built from the decoded response
 * dictionary by sending each entry through SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リーダーカード設定APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeSetleadcard : BaseModel<ResponseHomeSetleadcard>
{
    /// <summary>
    /// プレイヤーカードID
    /// </summary>
    [SerializeField]
    private string playerCardId;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseHomeSetleadcard(Dictionary<object, object> param = null)
    {
        // With no dictionary there is no work to do, and playerCardId keeps its default of null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // The as cast yields null for a key that is not a byte array; the value itself is
            // passed on unchanged.
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// プレイヤーカードID
    /// </summary>
    public string PlayerCardId
    {
        get { return this.playerCardId; }
        set { this.playerCardId = value; }
    }

}
