/*
 * Builds story-scene data from a decoded key/value dictionary: each byte-array key is converted to
 * a string, and its value is stored through SetProperty. Object-array values are first turned into
 * a List<DlHash>, one entry per element. ScriptList never returns null.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;

/// <summary>
/// ストーリーシーン用データ
/// </summary>
[System.Serializable]
public class StoryData : BaseModel<StoryData>
{
    /// <summary>
    /// ストーリーで使用するデータリスト
    /// </summary>
    [SerializeField]
    private List<DlHash> scriptList;

    public StoryData( Dictionary<object, object> param = null )
    {
        // A null param leaves scriptList null, and the ScriptList getter then creates an empty
        // list on first read.
        if ( param == null )
        {
            return;
        }

        // パラメータから情報を取得
        foreach ( var e in param )
        {
            var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode( e.Key as byte[] );

            if ( e.Value.GetType() == typeof( object[] ) )
            {
                // ここまではパラメータから情報を読んだ際に型が消えてObject配列で渡される内部仕様へ対応した為の処理
                // ここからがストーリー用に必要な情報を取得する処理
                var outerlist = new List<DlHash>();
                var innerlist = e.Value as object[];

                foreach ( var j in innerlist )
                {
                    // Each element is cast with as, so an element that is not a Dictionary<object,
                    // object> passes null into the DlHash constructor.
                    outerlist.Add( new DlHash( j as Dictionary<object, object> ) );
                }

                SetProperty( key, outerlist );
            }
            else
            {
                SetProperty( key, e.Value );
            }
        }
    }

    /// <summary>
    /// ストーリーで使用するデータリスト
    /// </summary>
    public List<DlHash> ScriptList
    {
        get
        {
            if ( scriptList == null )
            {
                scriptList = new List<DlHash>();
            }
            return scriptList;
        }

        set
        {
            scriptList = value;

        }
    }
}
