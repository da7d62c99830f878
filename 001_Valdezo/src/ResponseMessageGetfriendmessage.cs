/*
 * Holds a player code, a friend message count and list, a result code and a sent flag from the
 * friend message fetch response. The constructor converts the FriendMessageList entry into
 * FriendMessageInfo objects, one per array element. Every other entry passes unchanged to
 * SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドメッセージ取得APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseMessageGetfriendmessage : BaseModel<ResponseMessageGetfriendmessage>
{
    /// <summary>
    /// プレイヤーコード
    /// </summary>
    [SerializeField]
    private string playerCode;

    /// <summary>
    /// フレンドメッセージ件数
    /// </summary>
    [SerializeField]
    private int friendMessageCount;

    /// <summary>
    /// フレンドメッセージ
    /// </summary>
    [SerializeField]
    private List<FriendMessageInfo> friendMessageList;

    /// <summary>
    /// 処理結果
    /// </summary>
    [SerializeField]
    private int result;

    /// <summary>
    /// フレンドクエスト送信済か
    /// </summary>
    [SerializeField]
    private int isSentMessage;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseMessageGetfriendmessage(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // This branch matches the key name instead of checking the value's type, so only
            // FriendMessageList is converted.
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);

            // キーの判定後、値の種類によって変換してSetする

            if (key == "FriendMessageList")
            {
                // フレンドメッセージリストを度キュメントクラスに変換してセット

                List<FriendMessageInfo> friendMessageInfoList = new List<FriendMessageInfo>();
                // If that value is not an object[], the cast gives null and the foreach throws
                // NullReferenceException; an empty array yields an empty list.
                object[] friendMessageList = kvPair.Value as object[];

                foreach (object friendMessage in friendMessageList)
                {
                    friendMessageInfoList.Add(new FriendMessageInfo(friendMessage as Dictionary<object, object>));
                }

                SetProperty(key, friendMessageInfoList);
            }
            else
            {
                // Every other entry, the scalar fields included, reaches SetProperty here in its
                // decoded type.
                SetProperty(key, kvPair.Value);
            }
        }
    }

    /// <summary>
    /// プレイヤーコード
    /// </summary>
    public string PlayerCode
    {
        get { return this.playerCode; }
        set { this.playerCode = value; }
    }

    /// <summary>
    /// フレンドメッセージ件数
    /// </summary>
    public int FriendMessageCount
    {
        get { return this.friendMessageCount; }
        set { this.friendMessageCount = value; }
    }

    /// <summary>
    /// フレンドメッセージ
    /// </summary>
    public List<FriendMessageInfo> FriendMessageList
    {
        get { return this.friendMessageList; }
        set { this.friendMessageList = value; }
    }

    /// <summary>
    /// フレンドクエスト送信済か
    /// </summary>
    public int IsSentMessage
    {
        // IsSentMessage is an int; compare it against the enum below after casting the enum value
        // to int.
        get { return this.isSentMessage; }
        set { this.isSentMessage = value; }
    }

    /// <summary>
    /// 処理結果コード
    /// </summary>
    public int Result
    {
        get { return this.result; }
        set { this.result = value; }
    }

    /// <summary>
    /// Whether the player has sent this friend a message (IsSentMessage).
    /// </summary>
    public enum SentMessageCondition
    {
        /// <summary>
        /// The enum fixes the numbers: (int)IsNotSending is 0 and (int)IsSending is 1, so a stored
        /// IsSentMessage of 1 matches IsSending.
        /// </summary>
        IsNotSending = 0,
        IsSending = 1,
    }
}
