/*
 * Converts between three forms of an avatar body part for decoration collision boxes: integer
 * codes 1 to 13, the AvatarBoxColiderPart enum, and bone-name strings. The static constructor
 * fills one shared dictionary from bone name to part before any member is used. Both name lookups
 * use that dictionary, while the integer conversion is a fixed chain of comparisons. Unknown input
 * gives None or an empty string.
 */
using System.Collections.Generic;

namespace Valdezo.Utility
{
    /// <summary>
    /// アバター装飾用当たり判定Extension
    /// </summary>
    public static class AvatarBoxColiderPartExtension
    {
        #region -	Public Methods	-

        //======================================================================
        //      Methods
        //======================================================================

        /// <summary>
        /// 装飾部位enum変換
        /// </summary>
        public static AvatarBoxColiderPart GetAvatarBoxColiderPart(int value)
        {
            // Codes follow the dictionary's order: 4 gives UpperArm_R, whose bone name is "arm_R".
            // Any other value, such as 0, 14 or a negative number, gives None.
            if (value == 1)
            {
                return AvatarBoxColiderPart.Head;
            }
            else if (value == 2)
            {
                return AvatarBoxColiderPart.Breast;
            }
            else if (value == 3)
            {
                return AvatarBoxColiderPart.Waist;
            }
            else if (value == 4)
            {
                return AvatarBoxColiderPart.UpperArm_R;
            }
            else if (value == 5)
            {
                return AvatarBoxColiderPart.UnderArm_R;
            }
            else if (value == 6)
            {
                return AvatarBoxColiderPart.Hand_R;
            }
            else if (value == 7)
            {
                return AvatarBoxColiderPart.UpperArm_L;
            }
            else if (value == 8)
            {
                return AvatarBoxColiderPart.UnderArm_L;
            }
            else if (value == 9)
            {
                return AvatarBoxColiderPart.Hand_L;
            }
            else if (value == 10)
            {
                return AvatarBoxColiderPart.Leg_R;
            }
            else if (value == 11)
            {
                return AvatarBoxColiderPart.Foot_R;
            }
            else if (value == 12)
            {
                return AvatarBoxColiderPart.Leg_L;
            }
            else if (value == 13)
            {
                return AvatarBoxColiderPart.Foot_L;
            }
            return AvatarBoxColiderPart.None;
        }

        /// <summary>
        /// 装飾部位のボーン名を取得
        /// </summary>
        public static string GetAvatarBoxColiderPartNameStr(AvatarBoxColiderPart value)
        {
            // Reverse lookup by a linear scan of the 13 entries. None has no entry, so it gives an
            // empty string.
            foreach (KeyValuePair<string, AvatarBoxColiderPart> item in AvatarBoxColiderDictionary_)
            {
                if (item.Value == value)
                {
                    return item.Key;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// ボーン名から装飾部位Enumを取得
        /// </summary>
        public static AvatarBoxColiderPart GetAvatarBoxColiderPart(this string value)
        {
            // The lookup is case-sensitive, so "Head" gives None. A null string makes ContainsKey
            // throw, because Dictionary rejects null keys.
            if (AvatarBoxColiderDictionary_.ContainsKey(value))
            {
                return AvatarBoxColiderDictionary_[value];
            }
            return AvatarBoxColiderPart.None;
        }
        #endregion

        #region -	Private Valiable	-
        private static Dictionary<string, AvatarBoxColiderPart> AvatarBoxColiderDictionary_;

        //======================================================================
        //      Constructor
        //======================================================================

        static AvatarBoxColiderPartExtension()
        {
            // Add throws on a repeated key, so each bone name can appear only once. Each part also
            // appears only once, so the reverse scan has just one match.
            Dictionary<string, AvatarBoxColiderPart> tempDic = new Dictionary<string, AvatarBoxColiderPart>();
            tempDic.Add("head", AvatarBoxColiderPart.Head);
            tempDic.Add("spine1", AvatarBoxColiderPart.Breast);
            tempDic.Add("hips", AvatarBoxColiderPart.Waist);
            tempDic.Add("arm_R", AvatarBoxColiderPart.UpperArm_R);
            tempDic.Add("forearm_R", AvatarBoxColiderPart.UnderArm_R);
            tempDic.Add("hand_R", AvatarBoxColiderPart.Hand_R);
            tempDic.Add("arm_L", AvatarBoxColiderPart.UpperArm_L);
            tempDic.Add("forearm_L", AvatarBoxColiderPart.UnderArm_L);
            tempDic.Add("hand_L", AvatarBoxColiderPart.Hand_L);
            tempDic.Add("leg00_R", AvatarBoxColiderPart.Leg_R);
            tempDic.Add("leg01_R", AvatarBoxColiderPart.Foot_R);
            tempDic.Add("leg00_L", AvatarBoxColiderPart.Leg_L);
            tempDic.Add("leg01_L", AvatarBoxColiderPart.Foot_L);

            // The field is assigned only after every entry is added.
            AvatarBoxColiderDictionary_ = tempDic;
        }
        #endregion //PrivateVariable
    }
}
