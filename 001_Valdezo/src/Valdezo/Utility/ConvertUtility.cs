/*
 * Static conversion helpers for data exchange: hex and UTF-8 byte-string conversions, lenient
 * integer and date parsing, MessagePack packing and unpacking, JSON serialization through JsonFx,
 * and a tag-to-line-break replacement. The JSON path reuses ConvertByte to turn the serialized
 * string into UTF-8 bytes, and ConvertByteToDateTime builds on the UTF-8 decoder.
 */
using UnityEngine;
using System.Text;
using MsgPack;

namespace Valdezo.Utility
{
    public static class ConvertUtility
    {
        /// <summary>
        /// Writes two lowercase hex digits per byte, padding values below 16 with a leading zero.
        /// For example, {0x0A, 0xFF} becomes "0aff", and an empty array gives an empty string.
        /// </summary>
        public static string ConvertHexToString(byte[] bytes) 
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach( byte b in bytes ) 
            {
                if( b < 16 )
                {
                    hex.Append('0');
                }

                hex.Append(System.Convert.ToString(b,16));
            }

            return hex.ToString();
        }

        /// <summary>
        /// stringやintが入ってる値をintに変換するために使用する
        /// </summary>
        public static int ConvertForceInt<T>(T data)
        {
            // Convert.ToInt32 parses strings and rounds floating values to the nearest integer. It
            // throws on text it cannot parse or on values outside the int range.
            return System.Convert.ToInt32(data);
        }

        /// <summary>
        /// Extension method; null gives an empty string rather than an exception.
        /// </summary>
        public static string ConvertByteToStringEncode(this byte[] bytes) 
        {
            if (bytes == null)
            {
                return string.Empty;
            }

            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        public static System.DateTime ConvertByteToDateTime(byte[] bytes)
        {
            System.DateTime dateTime;
            // Null or unparseable input falls back to TimeUtility.EPOCH_TIME.
            if (System.DateTime.TryParse(ConvertByteToStringEncode(bytes), out dateTime) == false)
            {
                //  日付を持っていない場合はデフォルトでEPOCH_TIMEを返す
                dateTime = TimeUtility.EPOCH_TIME;
            }

            return dateTime;
        }

        /// <summary>
        /// Reverse of ConvertHexToString, reading two characters per byte, so "0aff" gives {0x0A,
        /// 0xFF}. An odd trailing character is ignored ("abc" gives {0xAB}), and a non-hex pair
        /// throws.
        /// </summary>
        public static byte[] ConvertStringToHex(string str)
        {
            int numChars = str.Length / 2;
            byte[] byteArrey = new byte[numChars];
            int j = 0;
            for( int i=0; i < numChars; i++)
            {
                byteArrey[i] = System.Convert.ToByte( str.Substring(j, 2), 16 );
                j += 2;
            }

            return byteArrey;
        }

        /// <summary>
        /// 整数かどうかのチェック方法のため、メソッドを追加。
        /// param:チェックをかける値
        /// 正整数以外をはじくため、前判定でMaxの値をつくって送る
        /// </summary>
        public static int ConvertCheckToUint(object param)
        {
            // Sentinel returned for anything other than an int or a uint no larger than
            // int.MaxValue, such as a long, a string or the uint 3000000000. A null argument
            // throws at GetType.
            int safeValue = 999999999; //INT型のMaxをＯＶしない値を代入

            //正整数だったら代入
            System.Type type = param.GetType();
            // The uint unboxing runs only after the type check has passed, so the cast cannot
            // fail.
            if( type == typeof(int) || (type == typeof(System.UInt32) && (System.UInt32)param <= int.MaxValue) )
            {
                safeValue = System.Convert.ToInt32(param);
            }

            //正整数以外は、IntMaxを送っているので、この関数でチェックをかけて、戻り値を判定。
            return safeValue;
        }
        #region Msgpackを扱っているの変換処理

        /// <summary>
        /// Msgpack変換（引数がクラスの場合）
        /// </summary>
        public static byte[] ConvertClassToMsgPack<T>(T param)
        {
            ObjectPacker packer = new ObjectPacker();
            byte[] bytes = packer.Pack( param );
            return bytes;
        }

        /// <summary>
        /// Msgpack復元（結果がクラスの場合）
        /// 
        /// 使用される場所においては、めんどくて、ややこしいので、byte[]で送られたresはDictionary<string,object>型に変換しているので使用不可。
        /// メソッドの形を維持するためにそのまま残しておく
        /// </summary>
        public static T ConvertMsgPackToClass<T>(byte[] param)
        {
            ObjectPacker packer = new ObjectPacker();
            T res = packer.Unpack<T>(param);
            return res;
        }

        /// <summary>
        /// Msgpack復元（オブジェクトとして）
        /// byte[]で送られたresをDictionary<string,object>型に変換している。
        /// 連想配列の１階層目の型保証。２階層目は任意型で固定しているので代入しない
        /// </summary>
        public static System.Collections.Generic.Dictionary<object, object> ConvertMsgPackToObject(byte[] param)
        {
            MsgPack.BoxingPacker packer = new BoxingPacker();

            // The as cast yields null when the unpacked top-level value is not a
            // Dictionary<object, object>.
            System.Collections.Generic.Dictionary<object, object> res = packer.Unpack(param) as System.Collections.Generic.Dictionary<object, object>;
            return res;
        }

        /// <summary>
        /// Msgpack変換（リクエストを送る場合で、Keyと値をセットしたnew Dictionary<string, object>型を渡せば、byte[]型に変換してくれます）
        /// </summary>
        public static byte[] ConvertObjectToMsgPack(System.Collections.Generic.Dictionary<string, object> param)
        {
            ObjectPacker packer = new ObjectPacker();
            byte[] bytes = packer.Pack( param );
            return bytes;
        }
        #endregion

        #region Jsonを扱っているの変換処理

        /// <summary>
        /// Json変換（引数がクラスの場合）
        /// </summary>
        public static byte[] ConvertClassToJson<T>(T param)
        {
            // The JSON text is encoded as UTF-8 through the string branch of ConvertByte.
            string jsonReq = JsonFx.Json.JsonWriter.Serialize(param);
            return ConvertByte( jsonReq );
        }

        /// <summary>
        /// Json復元
        /// </summary>
        public static System.Collections.Generic.Dictionary<string,object> ConvertJsonToObject(string param)
        {
            // Returns null when the deserialized result is not a Dictionary<string, object>.
            return JsonFx.Json.JsonReader.Deserialize(param) as System.Collections.Generic.Dictionary<string, object>;
        }
        #endregion

        /// <summary>
        /// byte[]変換
        /// </summary>
        public static byte[] ConvertByte(object data)
        {
            // Null input throws at GetType. An int or float gives 4 bytes in the machine's byte
            // order (1 gives {1, 0, 0, 0} on little-endian), a string gives UTF-8, and a byte[] is
            // returned as the same array. Any other type, including long and double, throws
            // NotSupportedException.
            System.Type type = data.GetType();
            if (type.Equals(typeof(int)))
            {
                return System.BitConverter.GetBytes((int)data);
            }
            else if (type.Equals(typeof(float)))
            {
                return System.BitConverter.GetBytes((float)data);
            }
            else if (type.Equals(typeof(string)))
            {
                return System.Text.Encoding.UTF8.GetBytes(data.ToString());
            }
            else if (type.Equals(typeof(byte[])))
            {
                return (byte[])data;
            }

            throw new System.NotSupportedException();
        }

        /// <summary>
        /// マスタの中にある<br>を改行に変換します
        /// </summary>
        /// <param name="data">変換させたい文字列</param>
        /// <returns>接続タグを変換させた文字列</returns>
        public static string ConvertBRtoLineBreak(string data)
        {
            // Replaces each exact, case-sensitive "<br>"; variants such as "<BR>" or "<br/>" are
            // left as they are.
            return data.Replace("<br>", "\n");
        }
    }
}
