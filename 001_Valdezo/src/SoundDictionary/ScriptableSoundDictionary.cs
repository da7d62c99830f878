using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SoundDictionary
{
    /// <summary>
    /// engineのSoundの情報を保存する。
    /// </summary>
    [Serializable]
    public class ScriptableSoundDictionary : ScriptableObject
    {

        /// <summary>
        ///  cue名をkey、cusheetの添え字をvalueに持つ
        /// </summary>
        private Dictionary<string, int> cueNameCueSheetIndexDic_ = new Dictionary<string, int>();
        /// <summary>
        ///  cuesheetのファイルパスを保持数Dictionary
        ///  key cuesheetの添え字
        ///  value cuesheetのファイルパス
        /// </summary>
        private Dictionary<int, string> cueSheetDic_ = new Dictionary<int, string>();

        /// <summary>
        /// Cueの名前がキー、添え字がバリュー
        /// </summary>
        public Dictionary<string, int> CueNameCueSheetIndexDic
        {
            get { return this.cueNameCueSheetIndexDic_; }
            set { this.cueNameCueSheetIndexDic_ = value; }
        }

        /// <summary>
        /// cuesheetのファイルパスを持っている
        /// </summary>
        public Dictionary<int, string> CueSheetDic
        {
            get { return this.cueSheetDic_; }
            set { this.cueSheetDic_ = value; 
                var keys = cueSheetDic_.Keys;
                // Max throws InvalidOperationException on an empty dictionary, so the assigned
                // CueSheetDic must hold at least one key. The stored maximum then sets the next
                // index that AddCueSheet hands out.
                this.maxCueSheetIndex_ = keys.Max();
            }
        }

        /// <summary>
        ///  添え字の最大値marx cuesheet
        /// </summary>
        public int maxCueSheetIndex_
        {
            get;
            private set;
        }

        /// <summary>
        ///  指定したcue名がどのcuesheetに含まれるかわかる
        /// </summary>
        /// <param name="cueName">cue name</param>
        /// <returns>cue sheet path.</returns>
        public string GetCueSheetName(string cueName)
        {
            if (cueNameCueSheetIndexDic_.ContainsKey(cueName) == false)
            {
                return string.Empty;
            }

            var cueSheetIndex = cueNameCueSheetIndexDic_[cueName];
            // A cue can point at an index with no stored sheet. In that case, as when the cue
            // itself is unknown, the result is an empty string.
            if (cueSheetDic_.ContainsKey(cueSheetIndex) == true)
            {
                return cueSheetDic_[cueSheetIndex];
            }
            return string.Empty;

        }

        /// <summary>
        /// 指定したCueが登録されているかどうか
        /// </summary>
        /// <param name="cueName">cue name</param>
        /// <returns>If true is Exist，false is not Exisit</returns>
        public bool IsContainsCue(string cueName)
        {
            return cueNameCueSheetIndexDic_.ContainsKey(cueName);
        }


        /// <summary>
        /// 指定したCueSheetが登録されているかどうか
        /// </summary>
        /// <param name="cueSheetName">CueSheet name</param>
        /// <returns>If true is Exist，false is not Exisit</returns>
        public bool IsContainsCueSheet(string cueSheetName)
        {
            // This search scans every value, so its cost grows with the number of sheets.
            return cueSheetDic_.ContainsValue(cueSheetName);
        }


        /// <summary>
        ///  指定したCueSheetを登録する
        /// </summary>
        /// <param name="cueSheetName">CueSheet name</param>
        public int AddCueSheet(string cueSheetName)
        {
            // A sheet already stored keeps its existing index, so adding the same path twice
            // returns the same key.
            foreach (var pare in cueSheetDic_)
            {
                if (pare.Value == cueSheetName)
                {
                    return pare.Key;
                }
            }


            // 新規登録
            maxCueSheetIndex_ = maxCueSheetIndex_ + 1;
            cueSheetDic_.Add(maxCueSheetIndex_, cueSheetName);
            return maxCueSheetIndex_;
        }


        /// <summary>
        /// cueを登録する
        /// </summary>
        /// <param name="cueName">Cue name</param>
        /// <param name="cueSheetIndex">CueSheet index</param>
        public void AddCue(string cueName, int cueSheetIndex)
        {
            // For a cue name that is already registered, the first sheet index wins and later
            // indexes are ignored.
            if (cueNameCueSheetIndexDic_.ContainsKey(cueName) == true)
            {
                return;
            }

            cueNameCueSheetIndexDic_.Add(cueName, cueSheetIndex);
        }


        public void Clear()
        {
            // The index is reset together with both dictionaries, so numbering starts again from
            // 1.
            this.maxCueSheetIndex_ = 0;
            cueSheetDic_.Clear();
            cueNameCueSheetIndexDic_.Clear();
        }

        public void LogAll()
        {

        }

    }
}
