/*
 * Holds the player token read from a response payload. The constructor converts each byte-array
 * key to a name and passes it with its raw value to SetProperty from BaseModel, with no type
 * conversion; a null dictionary leaves the token null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseGetPlayerToken用モデル
/// </summary>
[Serializable]
public class ResponseGetPlayerToken : BaseModel<ResponseGetPlayerToken>
{
    #region メンバ変数
    [SerializeField]
    private string playerToken;
    #endregion

    #region プロパティ
    /// <summary>ログイントークン</summary>
    public string PlayerToken
    {
        set { playerToken = value; }
        get { return playerToken; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseGetPlayerToken(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }
        foreach (var item in param)
        {
            string keyName = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            SetProperty(keyName, item.Value);
        }
    }
    #endregion
}
