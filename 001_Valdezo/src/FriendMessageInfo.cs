using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One message between the player and a friend.
/// </summary>
[Serializable]
public class FriendMessageInfo : BaseModel<FriendMessageInfo>
{
    #region Variable
    [SerializeField]
    private int isMyself;
    [SerializeField]
    private string messageText;
    [SerializeField]
    private int sendDate;
    #endregion Variable

    public FriendMessageInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int IsMyself
    {
        set { isMyself = value; }
        get { return isMyself; }
    }

    public string MessageText
    {
        set { messageText = value; }
        get { return messageText; }
    }

    /// <summary>
    /// When the message was sent, in unix time.
    /// </summary>
    public int SendDate
    {
        set { sendDate = value; }
        get { return sendDate; }
    }

    /// <summary>
    /// Whether the player sent the message (IsMyself).
    /// </summary>
    public enum MyMessageCondition
    {
        IsFriendMessage = 0,
        IsMyMessage = 1,
    }
}
