/*
 * Holds one login bonus: its type, a case id and parameter, a reward count and the list of
 * RewardItem rewards. The constructor converts each byte-array key of the decoded map to a string.
 * The RewardItemList entry is rebuilt element by element into a List<RewardItem> before it goes to
 * SetProperty from BaseModel, and every other value goes there unchanged. A null map leaves the
 * numbers at 0 and rewardItemList null.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// ログインボーナス情報
/// </summary>
[Serializable]
public class LoginBonusInfo : BaseModel<LoginBonusInfo>
{
    //ログインボーナスタイプ デイリーログインボーナス(1), マルチログインボーナス(2), 新規ログインボーナス(3)
    [UnityEngine.SerializeField]
    private int loginBonusType;
    //ケースId
    [UnityEngine.SerializeField]
    private int caseId;
    //ケースパラメータ
    [UnityEngine.SerializeField]
    private int caseParam;
    //報酬アイテム個数
    [UnityEngine.SerializeField]
    private int rewardItemCount;
    //報酬アイテム情報
    [UnityEngine.SerializeField]
    private List<RewardItem> rewardItemList;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public LoginBonusInfo(Dictionary<object, object> param = null) 
    {
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Unlike in the tab models, the list is found by its key, so an object[] under any
            // other key is passed on raw.
            if (key == "RewardItemList")
            {
                List<RewardItem> rewardItemInfo = new List<RewardItem>();
                // The value must be an object[] here: a value of any other type becomes null
                // through 'as', and the loop then throws NullReferenceException.
                foreach (object item in pair.Value as object[])
                {
                    // Each element that is not a Dictionary<object, object> reaches RewardItem as
                    // null.
                    rewardItemInfo.Add(new RewardItem(item as Dictionary<object, object>) );
                }

                SetProperty(key, rewardItemInfo);
            }
            else
            {
                SetProperty(key, pair.Value);

            }
        }
    } 

  /// <summary>
    ///ログインボーナスタイプ デイリーログインボーナス(1), マルチログインボーナス(2), 新規ログインボーナス(3)を取得・設定する
    /// </summary>
    public int LoginBonusType
    {
        get { return this.loginBonusType; }
        set { this.loginBonusType = value; }
    }

  /// <summary>
    ///ケースIdを取得・設定する
    /// </summary>
    public int CaseId
    {
        get { return this.caseId; }
        set { this.caseId = value; }
    }

  /// <summary>
    ///ケースパラメータを取得・設定する
    /// </summary>
    public int CaseParam
    {
        get { return this.caseParam; }
        set { this.caseParam = value; }
    }

  /// <summary>
    ///報酬アイテム個数を取得・設定する
    /// </summary>
    public int RewardItemCount
    {
        get { return this.rewardItemCount; }
        set { this.rewardItemCount = value; }
    }

  /// <summary>
    ///報酬アイテム情報を取得・設定する
    /// </summary>
    public List<RewardItem> RewardItemList
    {
        get { return this.rewardItemList; }
        set { this.rewardItemList = value; }
    }
}
