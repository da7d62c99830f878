/*
 * Two small value structs for live play. OneFrameTotalData holds one frame's totals: added score,
 * power and combo, three flags, and the best in and out results. Init gives its empty state of
 * zeros, false and None. MirrorBonusNoteInfo pairs an all-note count with an effected-note count.
 */
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// フレーム内のデータまとめ
    /// </summary>
    public struct OneFrameTotalData
    {
        public int addScore_;
		public int addPower_;
		public int addCombo_;
        public bool isProtect_;
        public bool isBlueText_;
        public bool isMirrorBonus_;
		public NoteResultType inBestResult_;
        public NoteResultType outBestResult_;

		public OneFrameTotalData(int addScore, int addPower, int addCombo,
                                 bool isProtect, bool isBlueText, bool isMirrorBonus,
                                 NoteResultType inBestResult, NoteResultType outBestResult)
        {
            addScore_ = addScore;
            addPower_ = addPower;
            addCombo_ = addCombo;
			isProtect_ = isProtect;
            isBlueText_ = isBlueText;
            isMirrorBonus_ = isMirrorBonus;
			inBestResult_ = inBestResult;
            outBestResult_ = outBestResult;
        }

        /// <summary>
        /// Builds a new value on each read, and as a struct it is copied on assignment, so setting
        /// a field on a copy leaves the original unchanged.
        /// </summary>
        public static OneFrameTotalData Init
        {
            get
            {
                return new OneFrameTotalData(0, 0, 0, false, false, false, NoteResultType.None, NoteResultType.None);
            }
        }
    }

    // ミラーボーナスのノーツ数関連情報
    struct MirrorBonusNoteInfo
    {
        public int allNoteNum_;
        public int effectedNoteNum_;

        public MirrorBonusNoteInfo(int allNoteNum, int effectedNoteNum)
        {
            allNoteNum_ = allNoteNum;
            effectedNoteNum_ = effectedNoteNum;
        }

        /// <summary>
        /// True only for a positive count, so 0 and negative values both give false.
        /// </summary>
        public bool IsOverZeroAllNoteNum()
        {
            return allNoteNum_ > 0;
        }
    }
}
