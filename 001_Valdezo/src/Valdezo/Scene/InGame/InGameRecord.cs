/*
 * Holds the running tally of one play: score, current and best combo, the count of each judgement,
 * the iPower_ gauge and the continue count. Callers feed it through the Add and Increment methods.
 * The gauge must be set with InitializeIPower before AddIPower means anything, because clamping
 * uses maxIPower_, and a maximum of 0 pins the value at 0.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// インゲーム記録: スコア、コンボ、判定数、お霊力(ゲージ)、コンティニュー回数
    /// </summary>
    public class InGameRecord
    {
        #region MemberVariables

        /// <summary>スコア</summary>
        public int score_;
        /// <summary>現在のコンボ</summary>
        public int currentCombo_;
        /// <summary>最大コンボ</summary>
        public int maxCombo_;
        /// <summary>ノーツ総数</summary>
        public int maxNoteCount_;
        /// <summary>現在のスコアランク</summary>
        public ScoreRank currentScoreRank_ = ScoreRank.None;
        /// <summary>現在のコンボランク</summary>
        public ComboRank currentComboRank_ = ComboRank.None;
        /// <summary>現在のお霊力</summary>
        public int iPower_;
        /// <summary>お霊力の最大値</summary>
        public int maxIPower_;
        /// <summary>コンティニュー回数</summary>
        public int continueCount_;

        public int perfectCount_;
        public int greatCount_;
        public int goodCount_;
        public int badCount_;
        public int missCount_;

        /// <summary>Great未満(Good, Bad, Miss)の判定数</summary>
        public int GreatUnderCount_
        {
            // Worked out on every read, so it always matches the three counters below Great.
            get { return goodCount_ + badCount_ + missCount_; }
        }

        #endregion

        public InGameRecord(InGameManagerBase inGameManager)
        {
        }

        /// <summary>スコア加算</summary>
        public void AddScore(int addScore)
        {
            score_ += addScore;
        }

        /// <summary>お霊力加算 (0 から最大値の間)</summary>
        public void AddIPower(int addPower)
        {
            // Clamped to 0..maxIPower_. With a maximum of 100 and a value of 90, adding 30 gives
            // 100 and adding -120 gives 0.
            iPower_ = Mathf.Clamp(iPower_ + addPower, 0, maxIPower_);
        }

        /// <summary>お霊力の初期化 (最大値で始まる)</summary>
        public void InitializeIPower(int iPower)
        {
            maxIPower_ = iPower;
            iPower_ = iPower;
        }

        /// <summary>お霊力を全回復</summary>
        public void FullRecoveryIPower()
        {
            iPower_ = maxIPower_;
        }

        /// <summary>お霊力の割合 0..1</summary>
        public float GetIPowerRate()
        {
            // Guards the division: with no maximum set, the rate is 0 rather than NaN or infinity.
            if (maxIPower_ <= 0)
            {
                return 0f;
            }
            // Example: 30 of 120 gives 0.25.
            return Mathf.Clamp01((float)iPower_ / maxIPower_);
        }

        public void IncrementContinueCount()
        {
            ++continueCount_;
        }

        /// <summary>コンボ加減算: 負の値はコンボを切る</summary>
        public void AddCombo(int addCombo)
        {
            // Any negative amount resets the current combo to 0, whatever its size, and leaves
            // maxCombo_ as it is.
            if (addCombo < 0)
            {
                currentCombo_ = 0;
                return;
            }
            currentCombo_ += addCombo;
            // The best value is updated on each increase, so it never drops when the combo later
            // breaks.
            maxCombo_ = Mathf.Max(maxCombo_, currentCombo_);
        }

        /// <summary>判定数の記録</summary>
        public void AddResultCount(NoteResultType result)
        {
            switch (result)
            {
            case NoteResultType.PerfectPlus:
            // PerfectPlus falls through and is counted as a Perfect. None, and any value not
            // listed, is not counted.
            case NoteResultType.Perfect: ++perfectCount_; break;
            case NoteResultType.Great: ++greatCount_; break;
            case NoteResultType.Good: ++goodCount_; break;
            case NoteResultType.Bad: ++badCount_; break;
            case NoteResultType.Miss: ++missCount_; break;
            }
        }
    }
}
