/*
 * Carries the player avatar ID from the favorite-avatar response and is filled by passing each
 * decoded dictionary entry to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お気に入りアバター設定APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeSetfavoriteavatar : BaseModel<ResponseHomeSetfavoriteavatar>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseHomeSetfavoriteavatar(Dictionary<object, object> param = null)
    {
        // A null param returns early and leaves PlayerAvatarId null.
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);
            // The raw value goes to SetProperty with no conversion in this class.
            SetProperty(key, kvPair.Value);
        }
    }

    /// <summary>
    /// プレイヤーアバターID
    /// </summary>
    [SerializeField]
    private string playerAvatarId;

    /// <summary>
    /// プレイヤーアバターID
    /// </summary>
    public string PlayerAvatarId
    {
        get { return this.playerAvatarId; }
        set { this.playerAvatarId = value; }
    }

}
