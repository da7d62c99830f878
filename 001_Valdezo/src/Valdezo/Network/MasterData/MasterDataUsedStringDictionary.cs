/*
 * Maps the UTF-8 bytes of each MasterDataUsedStringEnum member name to an enum value, so byte
 * arrays resolve straight to the enum. One lazily created instance fills the table in its
 * constructor from Enum.GetNames; GetMasterDataUsedEnum then looks bytes up, falling back to none,
 * with ByteArrayComparer matching keys by content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Debug;
using System;
using System.Text;

namespace Valdezo.Network.MasterData
{
    public class MasterDataUsedStringDictionary
    {
        //シングルトン用
        private static MasterDataUsedStringDictionary instance_;
        //インスタンスのアクセススプロパティ
        public static MasterDataUsedStringDictionary Instance
        {
            // Creates the shared instance on first read and returns that same object on later
            // reads.
            get
            {
                if (instance_ == null)
                {
                    instance_ = new MasterDataUsedStringDictionary();
                }
                return instance_;
            }
        }

        /// <summary>
        /// Without ByteArrayComparer, byte[] keys would match only by reference, so a newly built
        /// array with equal bytes would never be found.
        /// </summary>
        public Dictionary<byte[], MasterDataUsedStringEnum> dictionary_ = new Dictionary<byte[], MasterDataUsedStringEnum>(new ByteArrayComparer());
        
    
        /**
		 * <summary>
		 * コンストラクタ
		 * </summary>
		 */
        public MasterDataUsedStringDictionary()
        {
            //初期化
            initialize();
        }

        //初期化処理
        private void initialize()
        {
            string[] am_enum_list = Enum.GetNames(typeof(MasterDataUsedStringEnum));
            // Counts added names; each name gets its position as the enum value, which equals its
            // declared value only when members are numbered 0, 1, 2 in order.
            int loop = 0;
            foreach (var name in am_enum_list)
            {
                // Keys are the UTF-8 bytes of the member name, so lookups must pass that same
                // encoding.
                byte[] temp_byte = Encoding.UTF8.GetBytes(name);
                // A key already present is logged and skipped, and loop does not advance.
                if (dictionary_.ContainsKey(temp_byte))
                {
                    ByteArrayComparer bacom = new ByteArrayComparer();
                    MasterDataUsedStringEnum am_enum = dictionary_[temp_byte];
                    Debug.Log.Error("Same key Adding...: " + am_enum_list[loop] + " Hash: " + bacom.GetHashCode(temp_byte) + " AlreadyVaue: " + am_enum);
                }
                else
                {
                    dictionary_.Add(temp_byte, (MasterDataUsedStringEnum)loop);
                    loop++;
                }
            }
        }

        public MasterDataUsedStringEnum GetMasterDataUsedEnum(byte[] value)
        {
            // Content comparison lets any array holding the same bytes find the entry; unknown
            // bytes yield none.
            if (dictionary_.ContainsKey(value))
            {
                return dictionary_[value];
            }
            //見つからない場合はnone
            return MasterDataUsedStringEnum.none;
        }


        public class ByteArrayComparer : IEqualityComparer<byte[]>
        {
            public bool Equals(byte[] x, byte[] y)
            {
                if (x == null || y == null)
                {
                    // null == null => true, x = null, y = 1 => false
                    return x == y;
                }

                int nLenX = x.Length;
                int nLenY = y.Length;

                if (nLenX != nLenY)
                {
                    return false;
                }

                for (int i = 0; i < nLenX; ++i)
                {
                    if (x[i] != y[i])
                        return false;
                }

                return true;
            }

            public int GetHashCode(byte[] obj)
            {
                if (obj == null)
                    return 0;

                // Polynomial hash: for {1, 2}, 0*31+1 = 1, then 1*31+2 = 33; in the default
                // unchecked context long inputs wrap around int.
                int nHash = 0;
                foreach (byte b in obj)
                    nHash = nHash * 31 + b;
                return nHash;
            }
        }
    }
}
