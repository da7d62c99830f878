using UnityEngine;

/// <summary>
/// プロフィールシーン用データ
/// </summary>
[System.Serializable]
public class ProfilePrepareData : BaseModel<ProfilePrepareData>
{
    /// <summary>
    /// 他ユーザープロフィール情報取得に必要な情報
    /// </summary>
    [SerializeField]
    private string otherPlayerCode_;

    /// <summary>
    /// 空のコンストラクタ
    /// </summary>
    public ProfilePrepareData()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="otherPlayerCode"> 他ユーザーの識別ID </param>
    public ProfilePrepareData(string otherPlayerCode)
    {
        // Stores the code exactly as passed; a null or empty code is not rejected here.
        otherPlayerCode_ = otherPlayerCode;
    }

    /// <summary>
    /// 他ユーザープロフィール情報取得に必要な情報
    /// </summary>
    public string OtherPlayerCode_
    {
        get
        {
            return otherPlayerCode_;
        }

        set
        {
            otherPlayerCode_ = value;
        }
    }
}
