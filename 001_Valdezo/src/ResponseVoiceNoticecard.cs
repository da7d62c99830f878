/*
 * Holds the player card ID, card ID and voice number of a card voice notice, filled from a decoded
 * dictionary. The constructor converts each key, expected as a byte array, to a string and hands
 * it with its value to the inherited SetProperty. A null dictionary leaves every field at its
 * default.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;
using UnityEngine;

[Serializable]
public class ResponseVoiceNoticecard : BaseModel<ResponseVoiceNoticecard>
{
    // カード獲得したユーザーのプレイヤーカードID
    [SerializeField]
    private string playerCardId;
    public string PlayerCardId { get { return this.playerCardId; } set { this.playerCardId = value; } }
    // カード獲得したユーザーのカードID
    [SerializeField]
    private int cardId;
    public int CardId { get { return this.cardId; } set { this.cardId = value; } }
    // カードボイスNo
    [SerializeField]
    private int cardVoiceNo;
    public int CardVoiceNo { get { return this.cardVoiceNo; } set { this.cardVoiceNo = value; } }

    public ResponseVoiceNoticecard(Dictionary<object, object> param = null)
    {

        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

}
