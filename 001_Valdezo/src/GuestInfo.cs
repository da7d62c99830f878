/*
 * Holds what a guest card shows about another player: identity, level, message, avatar and costume
 * ids, avatar image time and URL, the guest's support card and two 0/1 flags. The constructor
 * converts each byte-array key of the decoded server map to a string and hands it, with its value,
 * to SetProperty from BaseModel. Only the entry keyed SupportCardInfo is handled differently: its
 * nested map is first built into a CardInfo, so the support card arrives as an object rather than
 * a raw map. A null map leaves the strings and the card null and every number 0.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// ゲストカードに表示する情報
/// </summary>
[Serializable]
public class GuestInfo : BaseModel<GuestInfo>
{
    //プレイヤコード
    [UnityEngine.SerializeField]
    private string playerCode;
    //ニックネーム
    [UnityEngine.SerializeField]
    private string nickname;
    //レベル
    [UnityEngine.SerializeField]
    private int level;
    //メッセージ
    [UnityEngine.SerializeField]
    private string comment;
    //アバターID
    [UnityEngine.SerializeField]
    private int avatarId;
    //髪・帽子のコスチュームID
    [UnityEngine.SerializeField]
    private int headCostumeId;
    //上半身のコスチュームID
    [UnityEngine.SerializeField]
    private int bodyCostumeId;
    //下半身（足）のコスチュームID
    [UnityEngine.SerializeField]
    private int footCostumeId;
    //アバターイメージ最終更新日時
    [UnityEngine.SerializeField]
    private string avatarImageTime;
    //アバターイメージURL
    [UnityEngine.SerializeField]
    private string avatarImageUrl;
    //支援カード情報
    [UnityEngine.SerializeField]
    private CardInfo supportCardInfo;
    //フレンド申請可能フラグ フレンド申請可能(1), フレンド申請できない(0)
    [UnityEngine.SerializeField]
    private int isFriendApplyReady;
    //新規フラグ 新規(1), 新規ではない(0)
    [UnityEngine.SerializeField]
    private int isNew;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public GuestInfo(Dictionary<object, object> param = null) 
    {
        // Returning here skips all parsing, so SupportCardInfo stays null and readers of the card
        // need to allow for that.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The match is exact and case-sensitive, so a key spelled any other way falls through
            // to the plain branch and its raw map goes to SetProperty unconverted.
            if (key == "SupportCardInfo")
            {
                // A value that is not a Dictionary<object, object> reaches the CardInfo
                // constructor as null through 'as'.
                CardInfo supportCardInfo = new CardInfo(pair.Value as Dictionary<object,object>);
                SetProperty(key, supportCardInfo);
            }
            else 
            {

                // Every other value is passed on exactly as the decoder produced it; this class
                // applies no conversion or range check to it.
                SetProperty(key, pair.Value);
            }
        }
    } 

  /// <summary>
    ///プレイヤコードを取得・設定する
    /// </summary>
    public string PlayerCode
    {
        get { return this.playerCode; }
        set { this.playerCode = value; }
    }

  /// <summary>
    ///ニックネームを取得・設定する
    /// </summary>
    public string Nickname
    {
        get { return this.nickname; }
        set { this.nickname = value; }
    }

  /// <summary>
    ///レベルを取得・設定する
    /// </summary>
    public int Level
    {
        get { return this.level; }
        set { this.level = value; }
    }

  /// <summary>
    ///メッセージを取得・設定する
    /// </summary>
    public string Comment
    {
        get { return this.comment; }
        set { this.comment = value; }
    }

  /// <summary>
    ///アバターIDを取得・設定する
    /// </summary>
    public int AvatarId
    {
        get { return this.avatarId; }
        set { this.avatarId = value; }
    }

  /// <summary>
    ///髪・帽子のコスチュームIDを取得・設定する
    /// </summary>
    public int HeadCostumeId
    {
        get { return this.headCostumeId; }
        set { this.headCostumeId = value; }
    }

  /// <summary>
    ///上半身のコスチュームIDを取得・設定する
    /// </summary>
    public int BodyCostumeId
    {
        get { return this.bodyCostumeId; }
        set { this.bodyCostumeId = value; }
    }

  /// <summary>
    ///下半身（足）のコスチュームIDを取得・設定する
    /// </summary>
    public int FootCostumeId
    {
        get { return this.footCostumeId; }
        set { this.footCostumeId = value; }
    }

  /// <summary>
    ///アバターイメージ最終更新日時を取得・設定する
    /// </summary>
    public string AvatarImageTime
    {
        get { return this.avatarImageTime; }
        set { this.avatarImageTime = value; }
    }

  /// <summary>
    ///アバターイメージURLを取得・設定する
    /// </summary>
    public string AvatarImageUrl
    {
        get { return this.avatarImageUrl; }
        set { this.avatarImageUrl = value; }
    }

  /// <summary>
    ///支援カード情報を取得・設定する
    /// </summary>
    public CardInfo SupportCardInfo
    {
        get { return this.supportCardInfo; }
        set { this.supportCardInfo = value; }
    }

  /// <summary>
    ///フレンド申請可能フラグを取得・設定する。 フレンド申請可能(1), フレンド申請できない(0)
    /// </summary>
    public int IsFriendApplyReady
    {
        // Kept as an int rather than a bool, so callers compare it with the 1 and 0 values noted
        // above.
        get { return this.isFriendApplyReady; }
        set { this.isFriendApplyReady = value; }
    }

  /// <summary>
    ///新規フラグを取得・設定する。 新規(1), 新規ではない(0)
    /// </summary>
    public int IsNew
    {
        get { return this.isNew; }
        set { this.isNew = value; }
    }
}
