/*
 * Holds one bar of parsed chart data: the bar's note groups for each button, plus its timing
 * values (BPM, scale, unit bar length, start time and play length in seconds). Equality, hashing
 * and ordering all look only at startTime_. Two bars that start at the same second therefore count
 * as equal and sort together, whatever notes they hold.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.InGame;

namespace Valdezo.Game.NoteData.NoteDataBuilder
{
    /// <summary>
    /// @breif bmsファイルという独自形式のファイルを解析したリストのValueです。Keyは小節番号
    /// @see struct BMSNoteData
    /// @see struct BMSNoteMaterial
    /// </summary>
    public struct BMSBarData : System.IComparable<BMSBarData>
    {
        /// <summary>
        /// Note groups of this bar, one per button. The field may be null; ToString checks for
        /// that, but isExistSameButtonTypeNoteData does not.
        /// </summary>
        public List<BMSNoteData> bmsNoteList_;

        //倍率
        public double magnification_;
        /// <summary>
        /// The list factory reads this as the bar's BPM and divides it by 4 before turning it into
        /// seconds per bar.
        /// </summary>
        public double prevBpm_;

        public double unitBarSec_;

        //再生開始からの時刻をいれておく
        public double startTime_;

        //再生が完了するまでの時刻をいれる。
        public double barSecTime_;

        /// <summary>
        /// ボタン番号を指定して、変更後のノートデータにふくまれているかを確認します
        /// </summary>
        /// <param name="targetType"></param>
        /// <returns>存在するインデックスか -1(存在しない)</returns>
        public int isExistSameButtonTypeNoteData(ButtonType targetType)
        {
            // The index starts at -1 and is raised before each check, so the first group is 0. The
            // result is the position of the first group for targetType, or -1 when there is none.
            int index = -1;
            foreach(var bmsNoteData in bmsNoteList_)
            {
                index++;
                //指定したボタンを含んでいれば
                if (bmsNoteData.buttonType_ == targetType)
                {
                    return index;
                }
            }
            return -1;
        }

        public override string ToString()
        {
            string str = "BMSBarData: ";
            str += " magnification_: " + magnification_;
            str += " barSecTime_: " + barSecTime_;
            if (bmsNoteList_ != null)
            {
                foreach (var n in bmsNoteList_)
                {
                    str = str + "Note: " + n.ToString();
                }
            }
            return str;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            // The unboxing cast throws if obj is not a BMSBarData.
            BMSBarData data = (BMSBarData)obj;

            return data.startTime_ == startTime_;
        }

        public int CompareTo(BMSBarData obj)
        {
            return startTime_.CompareTo(obj.startTime_);
        }
        public override int GetHashCode()
        {
            return startTime_.GetHashCode();
        }
    };
}
