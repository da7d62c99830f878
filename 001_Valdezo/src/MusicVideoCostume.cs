/*
 * Holds the costume sets for the start and the end of a music video, each as an MVCostumeData. The
 * constructor decodes each byte-array key. For the two costume keys it wraps the nested dictionary
 * in a new MVCostumeData before calling SetProperty, and other keys pass their raw value.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// ミュージックビデオコスチューム情報
/// </summary>
[Serializable]
public class MusicVideoCostume : BaseModel<MusicVideoCostume>
{
    /// <summary>
    /// デフォルトコスチューム
    /// </summary>
    [UnityEngine.SerializeField]
    private MVCostumeData defaultCostume;

    /// <summary>
    /// ライブ終了時のコスチューム
    /// </summary>
    [UnityEngine.SerializeField]
    private MVCostumeData lastCostume;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public MusicVideoCostume(Dictionary<object, object> param = null)
    {
        // With no dictionary both costumes stay null, so callers must check before reading them.
        if( param == null){
            return;
        }
        
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            
            // The string switch is case-sensitive, so only the exact key spellings get the nested
            // conversion.
            switch( key )
            {
            case "DefaultCostume":
                // If the value is not a dictionary, `as` yields null and the MVCostumeData
                // constructor returns one with default fields.
                SetProperty(key, new MVCostumeData(item.Value as Dictionary<object, object>));
                break;
            case "LastCostume":
                SetProperty(key, new MVCostumeData(item.Value as Dictionary<object, object>));
                break;
            default:
                SetProperty(key, item.Value);
                break;
            }
        }
    }

    /// <summary>
    /// ライブ開始時のコスチューム
    /// </summary>
    public MVCostumeData DefaultCostume
    {
        get { return defaultCostume; }
        set { defaultCostume = value; }
    }

    /// <summary>
    /// ライブ終了時のコスチューム
    /// </summary>
    public MVCostumeData LastCostume
    {
        get { return lastCostume; }
        set { lastCostume = value; }
    }
}
