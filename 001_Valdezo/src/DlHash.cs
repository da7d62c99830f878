/*
 * Fills one download-hash entry from a dictionary whose keys are byte arrays. Each key is matched
 * against the UTF-8 bytes of five known property names and stored in the matching property. String
 * values are decoded from bytes, numeric ones go through Convert.ToInt32, and an unknown key is
 * logged. Timing reads back as "1" when nothing was stored, and its setter trims longer values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Valdezo.Debug;
using Valdezo.Network.MasterData;
using Valdezo.Utility;

[Serializable]
public class DlHash : BaseModel<DlHash>
{

    /// <summary>
    /// The property names are encoded once, so each incoming key can be compared as raw bytes
    /// without being decoded to a string first.
    /// </summary>
    private static readonly byte[] fileNamePropetyByteArray_ = System.Text.Encoding.UTF8.GetBytes("FileName");
    private static readonly byte[] hashPropetyByteArray_ = System.Text.Encoding.UTF8.GetBytes("Hash");
    private static readonly byte[] numberPropetyByteArray_ = System.Text.Encoding.UTF8.GetBytes("Number");
    private static readonly byte[] sizePropetyByteArray_ = System.Text.Encoding.UTF8.GetBytes("Size");
    private static readonly byte[] timingPropetyByteArray_ = System.Text.Encoding.UTF8.GetBytes("Timing");

    public DlHash(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        // One comparer is created per constructor call and reused for every key.
        MasterDataUsedStringDictionary.ByteArrayComparer comparer =
            new MasterDataUsedStringDictionary.ByteArrayComparer();
				
        foreach (KeyValuePair<object, object> pair in param)
        {
            byte[] key = pair.Key as byte[];
            object data = pair.Value;
            SetDlHashProperty(key, data, comparer);
        }
    }

    public void SetDlHashProperty(
        byte[] key, 
        object data, 
        MasterDataUsedStringDictionary.ByteArrayComparer comparer)
    {
        if (isByteArraySame(key, fileNamePropetyByteArray_, comparer))
        {
            FileName = ConvertUtility.ConvertByteToStringEncode(data as byte[]);
        }
        else if(isByteArraySame(key, hashPropetyByteArray_, comparer))
        {
            Hash = ConvertUtility.ConvertByteToStringEncode(data as byte[]);
        }
        else if(isByteArraySame(key, numberPropetyByteArray_, comparer))
        {
            // Convert.ToInt32 accepts whatever boxed numeric type the deserializer produced, such
            // as a byte or a long, and throws OverflowException if the value is outside the Int32
            // range.
            Number = Convert.ToInt32(data);
        }
        else if(isByteArraySame(key, sizePropetyByteArray_, comparer))
        {
            Size = Convert.ToInt32(data);
        }
        else if(isByteArraySame(key, timingPropetyByteArray_, comparer))
        {
            Timing = ConvertUtility.ConvertByteToStringEncode(data as byte[]);
        }
        else
        {
            // An unknown key is only logged, so the remaining keys in the dictionary are still
            // applied.
            Log.Error("Unkonw DlHash Proerty...:" + ConvertUtility.ConvertByteToStringEncode(key));
        }
    }

    bool isByteArraySame(
        byte[] keyValue, 
        byte[] propertyValue, 
        MasterDataUsedStringDictionary.ByteArrayComparer comparer)
    {
        // A length mismatch is rejected before the comparer is called, so "Hash" (4 bytes) never
        // reaches a byte comparison with "Timing" (6 bytes).
        return keyValue.Length == propertyValue.Length && comparer.Equals(keyValue, propertyValue);
    }

    //------------------------
    //JSONのプロパティ
    //------------------------

    [UnityEngine.SerializeField] private String fileName;                               //<c-type name="string_c" generator="Std::String"></c-type>
    [UnityEngine.SerializeField] private String hash;                                   //<c-type name="string_c" generator="Std::String"></c-type>
    [UnityEngine.SerializeField] private Int32 number;                                  //<c-type name="int_c" generator="Std::Int"></c-type>
    [UnityEngine.SerializeField] private Int32 size;                                    //<c-type name="int_c" generator="Std::Int"></c-type>
    [UnityEngine.SerializeField] private String timing;                                  //<c-type name="string_c" generator="Std::String"></c-type>

    public String FileName
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }
    public String Hash
    {
        get
        {
            return hash;
        }
        set
        {
            hash = value;
        }
    }
    public Int32 Number
    {
        get
        {
            return number;
        }
        set
        {
            number = value;
        }
    }
    public Int32 Size
    {
        get
        {
            return size;
        }
        set
        {
            size = value;
        }
    }
    public String Timing
    {
        get
        {
            // A null or empty stored timing is reported as "1".
            if (String.IsNullOrEmpty(this.timing))
            {
                return "1";
            }

            return this.timing;
        }

        set
        {
            // Null and empty values are stored unchanged, which the getter then reports as "1".
            if (String.IsNullOrEmpty(value))
            {
                this.timing = value;
                return;
            }

            // A one-character value is stored exactly as given, with no trimming.
            if (value.Length == 1)
            {
                this.timing = value;
                return;
            }

            // Longer values lose surrounding whitespace and any trailing run of CR/LF, so "
            // 12\r\n" is stored as "12".
            String trimed = value.Trim();
            trimed = Regex.Replace(trimed, @"[\r\n]+$", string.Empty);

            this.timing = trimed;
        }
    }

}
