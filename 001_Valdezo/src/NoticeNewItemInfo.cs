using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// 新着Noticeのデータ
/// </summary>
[Serializable]
public class NoticeNewItemInfo : BaseModel<NoticeNewItemInfo>
{
    /// <summary>
    /// Notice情報ID（ガチャ情報ID）
    /// </summary>
    [UnityEngine.SerializeField]
    private int noticeNewItemId;

    /// <summary>
    /// 表示開始日時
    /// </summary>
    [UnityEngine.SerializeField]
    private string noticeStartDate;

    /// <summary>
    /// 表示終了日時
    /// </summary>
    [UnityEngine.SerializeField]
    private string noticeEndDate;

    /// <summary>
    /// アイテム種別
    /// </summary>
    [UnityEngine.SerializeField]
    private int noticeType;

    /// <summary>
    /// 表示開始日時
    /// </summary>
    [UnityEngine.SerializeField]
    private string gachaStartDate;

    /// <summary>
    /// 表示終了日時
    /// </summary>
    [UnityEngine.SerializeField]
    private string gachaEndDate;

    /// <summary>
    /// ガチャ名
    /// </summary>
    [UnityEngine.SerializeField]
    private string gachaName;

    /// <summary>
    /// ロゴファイル名
    /// </summary>
    [UnityEngine.SerializeField]
    private string logoFile;

    /// <summary>
    /// 初期カードID
    /// </summary>
    [UnityEngine.SerializeField]
    private int initCardId;

    /// <summary>
    /// 上限解放カードID
    /// </summary>
    [UnityEngine.SerializeField]
    private int evolveCardId;

    /// <summary>
    /// キャラクターID
    /// </summary>
    [UnityEngine.SerializeField]
    private int characterId;

    /// <summary>
    /// シナリオID
    /// </summary>
    [UnityEngine.SerializeField]
    private int scriptId;

    /// <summary>
    /// 頭部コスチューム
    /// </summary>
    [UnityEngine.SerializeField]
    private int headCostumeId;

    /// <summary>
    /// 胴体コスチューム
    /// </summary>
    [UnityEngine.SerializeField]
    private int bodyCostumeId;

    /// <summary>
    /// 脚部コスチューム
    /// </summary>
    [UnityEngine.SerializeField]
    private int footCostumeId;

    /// <summary>
    /// シリーズ名
    /// </summary>
    [UnityEngine.SerializeField]
    private string costumeSeriesName;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public NoticeNewItemInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves the ids at zero and all strings, dates included, null.
        if (param == null)
            return;

        // All keys are decoded and stored through SetProperty; none get special handling here.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// Notice情報ID（ガチャ情報ID）
    /// </summary>
    public int NoticeNewItemId
    {
        get { return noticeNewItemId; }
        set { noticeNewItemId = value; }
    }

    /// <summary>
    /// 表示開始日時
    /// </summary>
    public string NoticeStartDate
    {
        // Dates are kept as the raw strings sent by the server; parsing and comparison happen
        // elsewhere.
        get { return noticeStartDate; }
        set { noticeStartDate = value; }
    }

    /// <summary>
    /// 表示終了日時
    /// </summary>
    public string NoticeEndDate
    {
        get { return noticeEndDate; }
        set { noticeEndDate = value; }
    }

    /// <summary>
    /// アイテム種別
    /// </summary>
    public int NoticeType
    {
        get { return noticeType; }
        set { noticeType = value; }
    }

    /// <summary>
    /// 表示開始日時
    /// </summary>
    public string GachaStartDate
    {
        // The notice dates and the draw dates are separate pairs, and either pair can differ from
        // the other.
        get { return gachaStartDate; }
        set { gachaStartDate = value; }
    }

    /// <summary>
    /// 表示終了日時
    /// </summary>
    public string GachaEndDate
    {
        get { return gachaEndDate; }
        set { gachaEndDate = value; }
    }

    /// <summary>
    /// ガチャ名
    /// </summary>
    public string GachaName
    {
        get { return gachaName; }
        set { gachaName = value; }
    }

    /// <summary>
    /// ロゴファイル名
    /// </summary>
    public string LogoFile
    {
        get { return logoFile; }
        set { logoFile = value; }
    }

    /// <summary>
    /// 初期カードID
    /// </summary>
    public int InitCardId
    {
        get { return initCardId; }
        set { initCardId = value; }
    }

    /// <summary>
    /// 上限解放カードID
    /// </summary>
    public int EvolveCardId
    {
        // A second card id is kept apart from InitCardId.
        get { return evolveCardId; }
        set { evolveCardId = value; }
    }

    /// <summary>
    /// キャラクターID
    /// </summary>
    public int CharacterId
    {
        get { return characterId; }
        set { characterId = value; }
    }

    /// <summary>
    /// シナリオID
    /// </summary>
    public int ScriptId
    {
        get { return scriptId; }
        set { scriptId = value; }
    }

    /// <summary>
    /// 頭部コスチューム
    /// </summary>
    public int HeadCostumeId
    {
        // These are int costume ids, unlike the string player ids in MVCostumeData.
        get { return headCostumeId; }
        set { headCostumeId = value; }
    }

    /// <summary>
    /// 胴体コスチューム
    /// </summary>
    public int BodyCostumeId
    {
        get { return bodyCostumeId; }
        set { bodyCostumeId = value; }
    }

    /// <summary>
    /// 脚部コスチューム
    /// </summary>
    public int FootCostumeId
    {
        get { return footCostumeId; }
        set { footCostumeId = value; }
    }

    /// <summary>
    /// シリーズ名
    /// </summary>
    public string CostumeSeriesName
    {
        get { return costumeSeriesName; }
        set { costumeSeriesName = value; }
    }
}
