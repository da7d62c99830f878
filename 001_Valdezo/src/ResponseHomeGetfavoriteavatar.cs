/*
 * Holds the avatar ID returned for the home screen, as a string. Each byte-array key is decoded to
 * a name and passed with its raw value to SetProperty from BaseModel; a null dictionary leaves the
 * ID null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

/// <summary>
/// ResponseHomeGetfavoriteavatar用モデル
/// </summary>
[Serializable]
public class ResponseHomeGetfavoriteavatar : BaseModel<ResponseHomeGetfavoriteavatar>
{
    #region メンバ変数
    [SerializeField]
    private string playerAvatarId;
    #endregion

    #region プロパティ
    /// <summary>ホーム中に選んだ友達のアバターの個別ID取得設定する</summary>
    public string PlayerAvatarId
    {
        set { playerAvatarId = value; }
        get { return playerAvatarId; }
    }
    #endregion

    #region コンストラクタ
    /// <summary>コンストラクタ</summary>
    public ResponseHomeGetfavoriteavatar(Dictionary<object, object> param = null)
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
