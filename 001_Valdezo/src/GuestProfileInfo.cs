/*
 * Holds the guest profile screen data for another player: identity, level, message, avatar and
 * costume ids, avatar level, the support card, four clear counts by difficulty and two 0/1 friend
 * flags. The constructor reads the decoded server map entry by entry and turns each byte-array key
 * into a string with ConvertUtility. The SupportCardInfo entry is first built into a CardInfo from
 * its nested map, and every other value goes unchanged to SetProperty from BaseModel. Unlike
 * GuestInfo, it carries an avatar level, clear counts and a friend flag, and it has no image time,
 * image URL or new flag.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// ゲストプロフィールに表示する情報
/// </summary>
[Serializable]
public class GuestProfileInfo : BaseModel<GuestProfileInfo>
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
    //アバターレベル
    [UnityEngine.SerializeField]
    private int avatarLevel;
    //支援カード情報
    [UnityEngine.SerializeField]
    private CardInfo supportCardInfo;
    //かんたんの所持枚数(0以上)
    [UnityEngine.SerializeField]
    private int clearCountEasy;
    //通常の所持枚数
    [UnityEngine.SerializeField]
    private int clearCountNormal;
    //難しいの所持枚数
    [UnityEngine.SerializeField]
    private int clearCountHard;
    //達人の所持枚数
    [UnityEngine.SerializeField]
    private int clearCountExpert;
    //フレンドフラグ ゲストがフレンド(1), フレンドでない(0)
    [UnityEngine.SerializeField]
    private int isFriend;
    //フレンド申請可能フラグ 自身が申請可能(1), 自身が申請できない(0)
    [UnityEngine.SerializeField]
    private int isFriendApplyReady;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public GuestProfileInfo(Dictionary<object, object> param = null) 
    {
        // A null map returns at once, leaving supportCardInfo and the strings null and every count
        // and flag 0.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            // 'as byte[]' turns a key of any other type into null before the conversion.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Only this exact key goes through CardInfo; the clear counts and flags are plain
            // values and take the else branch.
            if (key == "SupportCardInfo")
            {
                // The nested value is cast with 'as', so a value that is not a Dictionary<object,
                // object> is handed to CardInfo as null.
                CardInfo supportCardInfo = new CardInfo(pair.Value as Dictionary<object,object>);
                SetProperty(key, supportCardInfo);
            }
            else 
            {

                // Values here are passed exactly as decoded; this class checks no range, including
                // the 0-or-more rule noted for clearCountEasy.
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
    ///アバターレベルを取得・設定する
    /// </summary>
    public int AvatarLevel
    {
        get { return this.avatarLevel; }
        set { this.avatarLevel = value; }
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
    ///かんたんの所持枚数(0以上)を取得・設定する
    /// </summary>
    public int ClearCountEasy
    {
        // Each of the four clear counts is a separate int, and this class derives no total from
        // them.
        get { return this.clearCountEasy; }
        set { this.clearCountEasy = value; }
    }

  /// <summary>
    ///通常の所持枚数を取得・設定する
    /// </summary>
    public int ClearCountNormal
    {
        get { return this.clearCountNormal; }
        set { this.clearCountNormal = value; }
    }

  /// <summary>
    ///難しいの所持枚数を取得・設定する
    /// </summary>
    public int ClearCountHard
    {
        get { return this.clearCountHard; }
        set { this.clearCountHard = value; }
    }

  /// <summary>
    ///達人の所持枚数を取得・設定する
    /// </summary>
    public int ClearCountExpert
    {
        get { return this.clearCountExpert; }
        set { this.clearCountExpert = value; }
    }

  /// <summary>
    ///フレンドフラグを取得・設定する。 ゲストがフレンド(1), フレンドでない(0)
    /// </summary>
    public int IsFriend
    {
        // Stored separately from IsFriendApplyReady; this class does nothing to keep the two flags
        // consistent with each other.
        get { return this.isFriend; }
        set { this.isFriend = value; }
    }

  /// <summary>
    ///フレンド申請可能フラグを取得・設定する。 自身が申請可能(1), 自身が申請できない(0)
    /// </summary>
    public int IsFriendApplyReady
    {
        get { return this.isFriendApplyReady; }
        set { this.isFriendApplyReady = value; }
    }
}
