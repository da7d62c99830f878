/*
 * Holds placement data for one login animation: ids for the placement, campaign, script line and
 * avatar, the scene, background and camera prefab names, a sort key, and a start and end time in
 * UTC. The constructor converts each byte-array key of the decoded map to a string with
 * ConvertUtility and passes it, with its raw value, to SetProperty from BaseModel. Start and end
 * are DateTime fields, while the other models here hold times as int or string.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// ログインアニメーションが発生した際の配置情報
/// </summary>
[Serializable]
public class LoginAnimationInfo : BaseModel<LoginAnimationInfo>
{
    //ログインアニメーションIDの配置情報id
    [UnityEngine.SerializeField]
    private int loginAnimationId;
    //ログインアニメーションIDのキャンペーンid
    [UnityEngine.SerializeField]
    private int campaign_id;
    //シーン名
    [UnityEngine.SerializeField]
    private string sceneName;
    //表示するセリフ
    [UnityEngine.SerializeField]
    private int scriptId;
    //表示に使用するアバター画像
    [UnityEngine.SerializeField]
    private int avatarId;
    //背景画像名
    [UnityEngine.SerializeField]
    private string background;
    //カメラアニメーション用プレハブリソース名
    [UnityEngine.SerializeField]
    private string cameraResourceName;
    //表示順にソートするキー
    [UnityEngine.SerializeField]
    private string sortOrder;
    //開始日時 UTC
    [UnityEngine.SerializeField]
    private DateTime startDate;
    //終了日時 UTC
    [UnityEngine.SerializeField]
    private DateTime endDate;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public LoginAnimationInfo(Dictionary<object, object> param = null) 
    {
        // A null map leaves startDate and endDate at default(DateTime), 0001-01-01 00:00:00, and
        // all the names null.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            // A key that is not a byte array reaches the conversion as null through 'as'.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    } 

  /// <summary>
    ///ログインアニメーションIDの配置情報idを取得・設定する
    /// </summary>
    public int LoginAnimationId
    {
        get { return this.loginAnimationId; }
        set { this.loginAnimationId = value; }
    }

  /// <summary>
    ///シーン名を取得・設定する
    /// </summary>
    public string SceneName
    {
        get { return this.sceneName; }
        set { this.sceneName = value; }
    }

  /// <summary>
    ///表示するセリフを取得・設定する
    /// </summary>
    public int ScriptId
    {
        get { return this.scriptId; }
        set { this.scriptId = value; }
    }

  /// <summary>
    ///表示に使用するアバター画像を取得・設定する
    /// </summary>
    public int AvatarId
    {
        get { return this.avatarId; }
        set { this.avatarId = value; }
    }

  /// <summary>
    ///背景画像名を取得・設定する
    /// </summary>
    public string Background
    {
        get { return this.background; }
        set { this.background = value; }
    }

  /// <summary>
    ///カメラアニメーション用プレハブリソース名を取得・設定する
    /// </summary>
    public string CameraResourceName
    {
        get { return this.cameraResourceName; }
        set { this.cameraResourceName = value; }
    }

  /// <summary>
    ///表示順にソートするキーを取得・設定する
    /// </summary>
    public string SortOrder
    {
        // Compared as a string, "10" sorts before "9", because '1' comes before '9'.
        get { return this.sortOrder; }
        set { this.sortOrder = value; }
    }

  /// <summary>
    ///開始日時 UTCを取得・設定する
    /// </summary>
    public DateTime StartDate
    {
        get { return this.startDate; }
        set { this.startDate = value; }
    }

  /// <summary>
    ///終了日時 UTCを取得・設定する
    /// </summary>
    public DateTime EndDate
    {
        get { return this.endDate; }
        set { this.endDate = value; }
    }

  /// <summary>
    ///ログインアニメーションIDのキャンペーンidを取得・設定する
    /// </summary>
    public int CampaignId
    {
        // CampaignId reads and writes the field campaign_id, whose name is written in a different
        // form from the other fields.
        get { return this.campaign_id; }
        set { this.campaign_id = value; }
    }
}
