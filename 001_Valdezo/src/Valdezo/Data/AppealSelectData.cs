/*
 * Holds the appeal cut-in selection for one player deck: a deck id, a list of per-costume-position
 * entries and an auto-mode flag. Both list-taking constructors, the copy constructor and ResetData
 * copy the incoming list into a new one, so later edits to the caller's list do not reach this
 * object. Lookups search the list linearly by CostumePosition, and the int overload first maps
 * slot order 0, 1 and 2 to HEAD, BODY and LEG.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Data
{
    [System.Serializable]
    public class AppealSelectData
    {
        //アピールカットイン選択で変更した後に元に戻すのに使用
        public string PlayerDeckId_;
        //必要なデータの格納場所
        public System.Collections.Generic.List<IsCostumeData> IsCostumeDataList_;
        //カットインのモード
        public bool IsAutoMode_;

        /// <summary>
        /// This is a struct, so every value read from the list or returned by a lookup is a copy.
        /// Calling ReCreate on that copy changes nothing in IsCostumeDataList_ until the copy is
        /// stored back at the index that GetIndexIsCostumeDataList returns.
        /// </summary>
        [System.Serializable]
        public struct IsCostumeData
        {
            public CostumePosition Type_;
            public bool IsSelect_;

            public IsCostumeData(CostumePosition costumePosition, bool isSelect)
            {
                Type_     = costumePosition;
                IsSelect_ = isSelect;
            }

            public void ReCreate(CostumePosition costumePosition, bool isSelect)
            {
                Type_     = costumePosition;
                IsSelect_ = isSelect;
            }
        }

        public AppealSelectData()
        {
            PlayerDeckId_      = string.Empty;
            IsCostumeDataList_ = new System.Collections.Generic.List<IsCostumeData>();
            IsAutoMode_        = false;
        }

        /// <summary>
        /// The list argument must not be null, because the List copy constructor throws on null.
        /// </summary>
        public AppealSelectData(string playerDeckId, System.Collections.Generic.List<IsCostumeData> IsCostumeDataList, bool isAutoMode)
        {
            PlayerDeckId_      = playerDeckId;
            IsCostumeDataList_ = new System.Collections.Generic.List<IsCostumeData>(IsCostumeDataList);
            IsAutoMode_        = isAutoMode;
        }

        public AppealSelectData(AppealSelectData copy)
        {
            PlayerDeckId_      = copy.PlayerDeckId_;
            IsCostumeDataList_ = new System.Collections.Generic.List<IsCostumeData>(copy.IsCostumeDataList_);
            IsAutoMode_        = copy.IsAutoMode_;
        }

        public void ResetData(string playerDeckId, System.Collections.Generic.List<IsCostumeData> IsCostumeDataList, bool isAutoMode)
        {
            PlayerDeckId_      = playerDeckId;
            IsCostumeDataList_ = new System.Collections.Generic.List<IsCostumeData>(IsCostumeDataList);
            IsAutoMode_        = isAutoMode;
        }

        public IsCostumeData FindIsCostumeDataList(int order)
        {
            Valdezo.Utility.CostumePosition id = Valdezo.Utility.CostumePosition.NONE;

            // Any order outside 0 to 2 leaves id as NONE, so the search then looks for an entry
            // whose type is NONE.
            switch (order)
            {
                case 0:  id = Valdezo.Utility.CostumePosition.HEAD; break;
                case 1:  id = Valdezo.Utility.CostumePosition.BODY; break;
                case 2:  id = Valdezo.Utility.CostumePosition.LEG;  break;
                default:                                         break;
            }

            return this.FindIsCostumeDataList(id);
        }

        public IsCostumeData FindIsCostumeDataList(Valdezo.Utility.CostumePosition position)
        {
            foreach (IsCostumeData isCostumeData in IsCostumeDataList_)
                if (isCostumeData.Type_ == position)
                    return isCostumeData;

            // With no match, this returns a default struct with IsSelect_ false and Type_ at the
            // enum's default value, which a caller can only tell apart from a real entry by
            // checking Type_.
            return new IsCostumeData();
        }

        public int GetIndexIsCostumeDataList(Valdezo.Utility.CostumePosition position)
        {
            for( int index = 0; index < IsCostumeDataList_.Count; index++ )
                if( IsCostumeDataList_[index].Type_ == position )
                    return index;

            // Returns the index of the first match, or -1 when the position is absent; an empty
            // list always gives -1.
            return -1;
        }
    }
}
