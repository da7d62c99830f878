/*
 * Holds the head, body and foot costume of a music video, each as an integer costume ID plus a
 * string player costume ID, filled from a parsed dictionary whose keys arrive as byte arrays. The
 * constructor decodes each key and passes it with its raw value to the base class's SetProperty.
 * GetPlayerCostumeId then maps a CostumePosition to one of the three string IDs.
 */
using Valdezo.Debug;
using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// ミュージックビデオのコスチューム情報
/// </summary>
[Serializable]
public class MVCostumeData : BaseModel<MVCostumeData>
{
    /// <summary>
    /// Each int ID has a string player ID for the same body part, and GetPlayerCostumeId reads only
    /// the string ones.
    /// </summary>
    [UnityEngine.SerializeField]
    private int headCostumeId;
    [UnityEngine.SerializeField]
    private string headPlayerCostumeId;
    [UnityEngine.SerializeField]
    private int bodyCostumeId;
    [UnityEngine.SerializeField]
    private string bodyPlayerCostumeId;
    [UnityEngine.SerializeField]
    private int footCostumeId;
    [UnityEngine.SerializeField]
    private string footPlayerCostumeId;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public MVCostumeData(Dictionary<object, object> param = null)
    {
        // A null dictionary leaves every field at its default: 0 for the IDs and null for the
        // strings.
        if (param == null)
            return;

        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// 頭のコスチューム
    /// </summary>
    public int HeadCostumeId
    {
        get { return headCostumeId; }
        set { headCostumeId = value; }
    }
    /// <summary>
    /// 頭のコスチュームPlayerId
    /// </summary>
    public string HeadPlayerCostumeId
    {
        get { return headPlayerCostumeId; }
        set { headPlayerCostumeId = value; }
    }

    /// <summary>
    ///  胴のコスチューム
    /// </summary>
    public int BodyCostumeId
    {
        get { return bodyCostumeId; }
        set { bodyCostumeId = value; }
    }
    /// <summary>
    /// 胴のコスチュームPlayerId
    /// </summary>
    public string BodyPlayerCostumeId
    {
        get { return bodyPlayerCostumeId; }
        set { bodyPlayerCostumeId = value; }
    }

    /// <summary>
    /// 脚のコスチューム
    /// </summary>
    public int FootCostumeId
    {
        get { return footCostumeId; }
        set { footCostumeId = value; }
    }
    /// <summary>
    /// 脚のコスチュームPlayerId
    /// </summary>
    public string FootPlayerCostumeId
    {
        get { return footPlayerCostumeId; }
        set { footPlayerCostumeId = value; }
    }

    /// <summary>
    /// 部位指定でPlayerCostumeIdを取得する
    /// </summary>
    /// <param name="position">取得する部位</param>
    /// <returns>コスチュームID</returns>
    public string GetPlayerCostumeId(CostumePosition position)
    {
        switch(position){
            case CostumePosition.HEAD :
                return HeadPlayerCostumeId;
            case CostumePosition.BODY :
                return BodyPlayerCostumeId;
            // LEG selects the foot field, so the enum name and the field name differ for this
            // part.
            case CostumePosition.LEG :
                return FootPlayerCostumeId;
        }
        
        // Reached for any value outside the three handled cases, such as an int cast to
        // CostumePosition. The caller gets an empty string, which differs from the null that an
        // unset field returns.
        Log.Error("MVCostumeData GetPlayerCostumeId() Unknown positionType   position:" + position );
        return string.Empty;
    }
    
    
}
