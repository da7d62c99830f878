/*
 * Holds the friend-message manage count and list from the friend message top response. The
 * constructor turns any array value into a list of FriendMessageManageInfo, one per element, and
 * passes other values unchanged to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドメッセージTop取得APIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseMessageFriendtop : BaseModel<ResponseMessageFriendtop>
{ 
    /// <summary>
    /// フレンドメッセージ管理数
    /// </summary>
    [SerializeField]
    private int friendMessageManageCount;

    /// <summary>
    /// フレンドメッセージ管理リスト
    /// </summary>
    [SerializeField]
    private List<FriendMessageManageInfo> friendMessageManageList;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseMessageFriendtop(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // The branch below chooses by the value's runtime type, not by the key. Any value that
            // is exactly object[] is treated as a manage list under its own key, and a null value
            // makes GetType throw NullReferenceException.
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);

            // 値の種類によって変換してSetする

            if (kvPair.Value.GetType() == typeof(object[]))
            {
                // フレンドメッセージ管理リストを度キュメントクラスに変換してセット

                List<FriendMessageManageInfo> friendMessageManageInfoList = new List<FriendMessageManageInfo>();
                object[] friendMessageList = kvPair.Value as object[];

                foreach (object friendMessage in friendMessageList)
                {
                    // Each element is cast to a dictionary for the info constructor; an element of
                    // another type arrives there as null.
                    friendMessageManageInfoList.Add(new FriendMessageManageInfo(friendMessage as Dictionary<object, object>));
                }

                SetProperty(key, friendMessageManageInfoList);
            }
            else
            {
                // Scalars such as the count take this path unconverted.
                SetProperty(key, kvPair.Value);
            }
        }
    }

    /// <summary>
    /// フレンドメッセージ管理数
    /// </summary>
    public int FriendMessageManageCount
    {
        get { return this.friendMessageManageCount; }
        set { this.friendMessageManageCount = value; }
    }

    /// <summary>
    /// フレンドメッセージ管理リスト
    /// </summary>
    public List<FriendMessageManageInfo> FriendMessageManageList
    {
        get { return this.friendMessageManageList; }
        set { this.friendMessageManageList = value; }
    }
}
