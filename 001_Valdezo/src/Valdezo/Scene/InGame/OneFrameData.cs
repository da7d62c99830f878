/*
 * Holds one frame's scoring event as a value: music time, note index, button, score, power and
 * combo gains, note type, in and out results, and two display flags. The full constructor copies
 * every field from its argument. The short constructor sets only time, score, power and the
 * blue-text flag, and gives every other field a neutral value.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public struct OneFrameData
    {
        public float musicSec_;
        public int index_;
        public ButtonType buttonType_;
        /// <summary>
        /// A decimal; the short constructor widens its int score into it.
        /// </summary>
        public decimal addScore_;
        public int addPower_;
        public bool isProtect_;
        public int addCombo_;
        public NoteType note_;
        public NoteResultType inResult_;
        public NoteResultType outResult_;
        public bool isBlueText_;
        public bool isMirrorBonus_;

        public OneFrameData(
            float musicSec,
            int index,
            ButtonType buttonType,
            decimal addScore,
            int addPower,
            bool isProtect,
            int addCombo,
            NoteType note,
            NoteResultType inResult,
            NoteResultType outResult,
            bool isBlueText,
            bool isMirrorBonus)
        {
            musicSec_ = musicSec;
            index_ = index;
            buttonType_ = buttonType;
            addScore_ = addScore;
            addPower_ = addPower;
            isProtect_ = isProtect;
            addCombo_ = addCombo;
            note_ = note;
            inResult_ = inResult;
            outResult_ = outResult;
            isBlueText_ = isBlueText;
            isMirrorBonus_ = isMirrorBonus;
        }

        /// <summary>
        /// For events not tied to a note: index -1, ButtonType.None, NoteType.None, both results
        /// None, and no combo, protect or mirror bonus.
        /// </summary>
        public OneFrameData(float musicSec, int addScore, int addPower, bool isBlueText)
        {
            musicSec_ = musicSec;
            index_ = -1;
            buttonType_ = ButtonType.None;
            addScore_ = addScore;
            addPower_ = addPower;
            isProtect_ = false;
            addCombo_ = 0;
            note_ = NoteType.None;
            inResult_ = NoteResultType.None;
            outResult_ = NoteResultType.None;
            isBlueText_ = isBlueText;
            isMirrorBonus_ = false;
        }
    }
}
