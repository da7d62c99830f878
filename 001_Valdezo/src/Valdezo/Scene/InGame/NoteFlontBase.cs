/*
 * Base for notes that fly from the launcher to a target button. Activate binds the note to its
 * button, timing and score data and counts it as active. Each frame, ExecuteUpdate advances
 * moveSecond_, moves the note and lets the subclass check timeouts in ExecStateUpdate. Touch
 * judgements arrive through the abstract ExecTouch methods. The protected helpers turn a result
 * into combo, gauge damage and a score by chaining the base correction and then the boost
 * correction. Deactivate releases the button reference and the active count once, returning the
 * note to the pool.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ランチャーからボタンへ飛ぶ手前のノーツ: 移動、判定に使う時間、スコア計算
    /// </summary>
    public abstract class NoteFlontBase : NoteBase
    {
        /// <summary>ノーツ情報</summary>
        public NoteBatchInfomation.NoteInfomation InfoData_ { get; protected set; }

        /// <summary>目的のボタン</summary>
        public GirlButton TargetButton_ { get; protected set; }

        /// <summary>発射からボタンに到達するまでの時間</summary>
        public float ArrivalSecond_ { get; protected set; }

        /// <summary>同時押しノーツか</summary>
        protected bool IsSynchronized_ { get; set; }

        /// <summary>発射からの経過時間</summary>
        protected float moveSecond_;

        /// <summary>スコアの固定値</summary>
        protected InGameScoreLogicData scoreLogic_;

        /// <summary>タップ開始の判定時間 (負なら判定しない)</summary>
        public abstract float TouchBeganJustSecond_ { get; }
        /// <summary>スワイプの判定時間 (負なら判定しない)</summary>
        public abstract float TouchMovedJustSecond_ { get; }
        /// <summary>タップ終了の判定時間 (負なら判定しない)</summary>
        public abstract float TouchEndedJustSecond_ { get; }

        public abstract void ExecTouchBegan(Vector2 touchPos, NoteResultType result);
        public abstract void ExecTouchMoved(Vector2 beganPos, Vector2 touchPos, NoteResultType result);
        public abstract void ExecTouchEnded(Vector2 beganPos, Vector2 touchPos, NoteResultType result);

        /// <summary>スコア補正に使うノーツの種類</summary>
        protected abstract NoteType GetNoteType();

        /// <summary>状態ごとの時間切れ判定</summary>
        protected abstract void ExecStateUpdate();

        /// <summary>発射からの経過時間</summary>
        public float GetMoveTapSecond()
        {
            return moveSecond_;
        }

        /// <summary>発射: 遅れた分(errorTime)だけ進めた位置から始める</summary>
        public void Activate(NoteBatchInfomation.NoteInfomation info, float errorTime, bool isSynchronized)
        {
            // An unknown button type logs an error and leaves the note pooled and hidden.
            TargetButton_ = inGameManager_.ButtonManager_.GetGirlButton(info.buttonType_);
            if (TargetButton_ == null)
            {
                Valdezo.Debug.Log.Error("error : " + info.buttonType_);
                return;
            }
            InfoData_ = info;
            IsSynchronized_ = isSynchronized;
            // The travel time is read at launch, so a later change in the note manager does not
            // alter this flight.
            ArrivalSecond_ = noteManager_.NoteArrivalSecond_;
            scoreLogic_ = inGameManager_.InGameScoreLogicData_;
            // Starting at errorTime keeps a late launch in time. A note launched 0.05 s late
            // appears 0.05 s along its path.
            moveSecond_ = errorTime;
            State_ = NoteState.Move;
            gameObject.SetActive(true);
            // Paired with DecreaseActiveNoteNum in Deactivate, per button type.
            noteManager_.IncreaseActiveNoteNum(info.buttonType_);
            OnActivate();
            // OnActivate runs before the first placement, so subclasses can set up attached parts
            // first.
            UpdatePosition();
        }

        protected virtual void OnActivate()
        {
        }

        public virtual void ExecuteUpdate(float deltaTime)
        {
            // The order is advance, then place, then judge timeouts, so a timeout sees this
            // frame's position.
            moveSecond_ += deltaTime;
            UpdatePosition();
            ExecStateUpdate();
        }

        /// <summary>プールに戻す</summary>
        public virtual void Deactivate(bool isPlayed)
        {
            // Returns early once pooled, so a second call never decreases the active count twice.
            if (IsInitialize())
            {
                return;
            }
            State_ = NoteState.Deactive;
            if (TargetButton_ != null)
            {
                TargetButton_.RemoveNoteRef(this);
                noteManager_.DecreaseActiveNoteNum(TargetButton_.ButtonType_);
            }
            gameObject.SetActive(false);
        }

        /// <summary>ランチャーから目的のボタンまでの位置 (到達後もそのまま進む)</summary>
        protected virtual void UpdatePosition()
        {
            CachedTransform_.localPosition = GetPositionAt(moveSecond_);
            // The scale grows from the start scale to one during flight and stays at one
            // afterwards. The position is not clamped and keeps going past the button.
            float rate = Mathf.Clamp01(moveSecond_ / ArrivalSecond_);
            CachedTransform_.localScale = Vector3.Lerp(InGameUtility.NoteStartScale, Vector3.one, rate);
        }

        protected Vector3 GetPositionAt(float moveSecond)
        {
            Vector3 start = inGameManager_.NoteStartPos_;
            Vector3 end = TargetButton_.CachedTransform_.localPosition;
            // Linear and unclamped. At ArrivalSecond_ the note is on the button. At twice that
            // time it lies as far beyond the button as the launcher lies before it.
            Vector3 pos = start + (end - start) * (moveSecond / ArrivalSecond_);
            pos.z = InGameUtility.FlontNoteBasePosZ;
            return pos;
        }

        /// <summary>ボタンを通り過ぎてMissの時間を越えたか</summary>
        protected bool IsOverMissSecond(float justSecond)
        {
            // Example: with a just time of 2 s, Miss applies once moveSecond_ reaches 2 s plus
            // MissSecondInterval.
            return moveSecond_ - justSecond >= NoteUtility.MissSecondInterval;
        }

        #region 判定・スコア

        /// <summary>最初に判定されたノーツへミラーボーナスの適用を記録する</summary>
        protected void RecordFirstEffectedActionLog()
        {
            // Stores whether the bonus is active at the first judgement. CalcBlowCorrectedScore
            // later reads this stored flag, not the current one.
            InfoData_.isEffectedMirrorBonus_ = inGameManager_.IsMirrorBallBonus_;
            TargetButton_.FirstEffectCount_++;
        }

        /// <summary>認識アップによる判定補正</summary>
        protected NoteResultType GetNoteResultType(NoteResultType result)
        {
            return TargetButton_.CorrectNoteResult(result);
        }

        /// <summary>Good以上でコンボ+1、Bad・Missでコンボを切る</summary>
        protected int GetAddCombo(NoteResultType result)
        {
            // Depends on enum order: Good and anything ranked above it add 1. Anything lower gives
            // -1, which AddCombo treats as a combo break.
            return result >= NoteResultType.Good ? 1 : -1;
        }

        /// <summary>お霊力の減少 (プロテクトで軽減)</summary>
        protected int CalcAddDamage(NoteResultType result)
        {
            // The base damage for the result times the button's protect rate. decimal.Round rounds
            // halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            decimal damage = InGameUtility.CalcBasePowerPoint(result) * TargetButton_.GetCurrentProtectRate();
            return (int)decimal.Round(damage);
        }

        /// <summary>固定値 x ノーツ種類 x 判定 x コンボの補正</summary>
        protected decimal CalcBaseCorrentedScore(decimal originScore, NoteResultType result)
        {
            // All factors multiply, so any factor of 0 makes the score 0. The combo factor reads
            // the record's combo at the moment of judging.
            return originScore
                * InGameUtility.GetNoteTypeCorrectionRate(GetNoteType())
                * InGameUtility.GetResultTypeCorrectionRate(result)
                * InGameUtility.GetComboCorrectionRate(inGameRecord_.currentCombo_);
        }

        /// <summary>スコアアップ・パーフェクトスコアアップ・ミラーボーナスの補正</summary>
        protected decimal CalcBlowCorrectedScore(decimal baseScore, bool isPerfect)
        {
            // Score-up always applies. Perfect score-up applies only when isPerfect is true.
            decimal score = baseScore * TargetButton_.GetCurrentScoreUpRate();
            if (isPerfect)
            {
                score *= TargetButton_.GetCurrentPerfectScoreUpRate();
            }
            // Uses the flag stored at the first judgement. A bonus that starts while a long note
            // is held does not apply to it.
            if (InfoData_.isEffectedMirrorBonus_)
            {
                score *= InGameUtility.MirrorBonusRate;
            }
            return score;
        }

        /// <summary>パーフェクトスコアアップ中のパーフェクト</summary>
        protected bool IsPerfectPlus(NoteResultType result)
        {
            return result == NoteResultType.Perfect && TargetButton_.IsEffectedPerfectChance();
        }

        /// <summary>スコアアップの効いたスコアは青文字</summary>
        protected bool IsBlueText(decimal score, NoteResultType result)
        {
            // A zero or negative score, such as a Miss, is never blue.
            if (score <= 0)
            {
                return false;
            }
            return TargetButton_.IsEffectedScoreChance() || IsPerfectPlus(result);
        }

        /// <summary>Missの登録</summary>
        protected void RegisterMiss(NoteType noteType)
        {
            InfoData_.isResult_ = true;
            // A Miss scores 0, takes Miss damage and breaks the combo. isResult_ marks the note as
            // judged.
            inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, CalcAddDamage(NoteResultType.Miss), TargetButton_.IsEffectedProtect(), GetAddCombo(NoteResultType.Miss), noteType, NoteResultType.Miss, NoteResultType.Miss, false, false));
            TargetButton_.PlayTapAnimation(NoteResultType.Miss);
        }

        #endregion
    }
}
