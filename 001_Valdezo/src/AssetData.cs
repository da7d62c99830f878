/*
 * Builds an asset record from a dictionary whose keys are byte arrays. Each key is converted to a
 * string, and its value is passed to SetProperty from BaseModel. Object-array values are first
 * rebuilt as DlHash lists. The iPhone and Android lists are serialized by Unity and read through
 * properties that never return null.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Utility;


[System.Serializable]
public class AssetData : BaseModel<AssetData>
{
    [SerializeField] private List<DlHash> iphoneList;
    [SerializeField] private List<DlHash> androidList;

    //! 引数ありコンストラクタ.
    public AssetData(Dictionary <object, object> param = null)
    {
        // A null argument leaves both lists unset, and the properties create them empty on first
        // read.
        if( param == null ){ return; }

        foreach (KeyValuePair<object, object> entry in param)
        {
            string Key_Buff = ConvertUtility.ConvertByteToStringEncode(entry.Key as byte[]);

            // Only a value whose exact type is object[] is treated as a DlHash list, with each
            // element cast to Dictionary<object,object> for the DlHash constructor. Any other
            // value goes to SetProperty unchanged.
            if (entry.Value.GetType() == typeof(object [])){
                //! dlHash用のリスト.
                List<DlHash> _Value_List = new List<DlHash>();
                    
                foreach(object _Data in (entry.Value as object [])){
                    //! _Dataの中身は「object型のDictionary<object,object>」なので、
                    //! キャストして渡してやる。
                    _Value_List.Add( new DlHash( _Data as Dictionary<object,object> ) );
                }
                // 今要素を入れたリストは、dlHashのリスト.

                SetProperty(Key_Buff, _Value_List);
            }
            else{
                SetProperty(Key_Buff, entry.Value);
            }

        }
    }

    public List<DlHash> IphoneList
    {
        get{
            if( iphoneList == null ) iphoneList = new List<DlHash>();
            return iphoneList;
        }

        set{
            iphoneList = value;
        }
    }

    public List<DlHash> AndroidList
    {
        get{
            if( androidList == null ) androidList = new List<DlHash>();
            return androidList;
        }

        set{
            androidList = value;
        }
    }
}
