/*
 * Holds the player card ID from the lead-card fetch response; the constructor takes the decoded
 * dictionary and hands every entry to SetProperty, inherited from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リーダーカード取得APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeGetleadcard : BaseModel<ResponseHomeGetleadcard>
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
    public ResponseHomeGetleadcard(Dictionary<object, object> param = null)
    {
        // Without a dictionary the object stays empty and PlayerCardId reads null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // Keys come in as byte arrays; a key of any other type becomes null through the as
            // cast before it is converted.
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
