/*
 * Holds the player avatar ID, avatar ID and voice number of an avatar voice notice, filled from a
 * decoded dictionary. The constructor converts each key, expected as a byte array, to a string and
 * passes it with its value to the inherited SetProperty. A null dictionary leaves every field at
 * its default.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;
using UnityEngine;

[Serializable]
public class ResponseVoiceNoticeavatar : BaseModel<ResponseVoiceNoticeavatar>
{
    // アバター獲得したユーザーのプレイヤーアバターID
    [SerializeField]
    private string playerAvatarId;
    public string PlayerAvatarId { get { return this.playerAvatarId; } set { this.playerAvatarId = value; } }
    // アバター獲得したユーザーのアバターID
    [SerializeField]
    private int avatarId;
    public int AvatarId { get { return this.avatarId; } set { this.avatarId = value; } }
    // アバターボイスNo
    [SerializeField]
    private int avatarVoiceNo;
    public int AvatarVoiceNo { get { return this.avatarVoiceNo; } set { this.avatarVoiceNo = value; } }
    public ResponseVoiceNoticeavatar(Dictionary<object, object> param = null)
    {

        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

}
