/*
 * Long note made of a head, a tail and a connecting band. Activation borrows the tail and the band
 * from the note manager's pools. Each frame the head flies until it reaches the button and then
 * waits there, while the tail follows noteEndTime_ seconds behind and the band stretches between
 * them. A press judged in Wait only records the start result and moves to Stop; the release then
 * scores the worse of the two results. Missing the press window, or holding past the release
 * window, registers a Miss. Deactivate returns all three parts.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ロングノーツ: 先頭がボタンに着いたら押し、後ろのノーツ(NoteAfter)が着いたら離す。
    /// Move(飛行中) -> Wait(ボタンで待機) -> Stop(押下中) -> Deactive
    /// </summary>
    public class NoteLong : NoteFlontBase
    {
        /// <summary>後ろのノーツ</summary>
        protected NoteAfterBase afterNote_;
        /// <summary>先頭と後ろをつなぐメッシュ</summary>
        protected NoteMesh noteMesh_;
        /// <summary>押し始めの判定</summary>
        protected NoteResultType beganResult_ = NoteResultType.None;

        public override float TouchBeganJustSecond_
        {
            // The press is judged at the moment the head arrives on the button.
            get { return ArrivalSecond_; }
        }

        public override float TouchMovedJustSecond_
        {
            get { return -1f; }
        }

        /// <summary>押し始めから noteEndTime_ (長さ) 後に離す</summary>
        public override float TouchEndedJustSecond_
        {
            // With an arrival of 2 s and a length of 1.5 s, the release is judged 3.5 s after
            // launch, when the tail arrives.
            get { return ArrivalSecond_ + InfoData_.noteEndTime_; }
        }

        public NoteLong[] CreateInstances(Transform parent, int pool)
        {
            return CreateInstances(this, parent, pool, "NoteLong");
        }

        protected override NoteType GetNoteType()
        {
            return NoteType.Long;
        }

        protected override void OnActivate()
        {
            beganResult_ = NoteResultType.None;
            // Either pool may be empty; the note then runs without that part.
            afterNote_ = noteManager_.GetInitializeNoteAfter();
            if (afterNote_ != null)
            {
                afterNote_.Activate(this);
            }
            noteMesh_ = noteManager_.GetInitializeNoteMesh();
            if (noteMesh_ != null)
            {
                noteMesh_.Activate(this, afterNote_);
            }
        }

        public override void ExecuteUpdate(float deltaTime)
        {
            base.ExecuteUpdate(deltaTime);
            // base.ExecuteUpdate may have timed the note out. In that case its tail and band are
            // already released.
            if (IsInitialize())
            {
                return;
            }
            if (afterNote_ != null)
            {
                // The tail's time is negative until the tail should launch.
                afterNote_.ExecuteUpdate(moveSecond_ - InfoData_.noteEndTime_);
            }
            if (noteMesh_ != null)
            {
                noteMesh_.ExecuteUpdate();
            }
        }

        /// <summary>先頭はボタンに着いたらそこで止まる</summary>
        protected override void UpdatePosition()
        {
            // Moves only in Move. Once waiting or held, the head stays where ExecStateUpdate
            // pinned it.
            if (State_ == NoteState.Move)
            {
                base.UpdatePosition();
            }
        }

        protected override void ExecStateUpdate()
        {
            switch (State_)
            {
            case NoteState.Move:
                if (moveSecond_ >= ArrivalSecond_)
                {
                    // Snaps to the exact button position, because the frame's time may have
                    // overshot arrival.
                    CachedTransform_.localPosition = GetPositionAt(ArrivalSecond_);
                    State_ = NoteState.Wait;
                }
                break;
            case NoteState.Wait:
                // Not pressed by arrival plus the miss interval, so it counts as a Miss.
                if (IsOverMissSecond(ArrivalSecond_))
                {
                    ExecOverWaitState();
                }
                break;
            case NoteState.Stop:
                // Held past the release time plus the miss interval, so it counts as a Miss.
                if (IsOverMissSecond(TouchEndedJustSecond_))
                {
                    ExecOverStopState();
                }
                break;
            }
        }

        /// <summary>押されずにMissの時間を越えた</summary>
        protected virtual void ExecOverWaitState()
        {
            RegisterMiss(NoteType.Long);
            Deactivate(true);
        }

        /// <summary>押したまま離されずにMissの時間を越えた</summary>
        protected virtual void ExecOverStopState()
        {
            RegisterMiss(NoteType.Long);
            Deactivate(true);
        }

        /// <summary>押し始め: 判定とエフェクトのみ、コンボとスコアは離した時に数える</summary>
        public override void ExecTouchBegan(Vector2 touchPos, NoteResultType result)
        {
            // None means this press gave no judgement, and the note is left unchanged.
            if (result == NoteResultType.None) return;

            if (result == NoteResultType.Miss)
            {
                RegisterMiss(NoteType.Long);
                Deactivate(true);
                return;
            }

            RecordFirstEffectedActionLog();
            // The start result is corrected by the button before it is stored. The release
            // compares against it.
            beganResult_ = GetNoteResultType(result);
            // Registers only the start result, with zero score, damage and combo, so a long note
            // is counted once, at release.
            inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, 0, 0, false, 0, NoteType.LongFlont, NoteResultType.None, beganResult_, false, false));
            TargetButton_.PlayTapAnimation(beganResult_);
            TargetButton_.PlayLongTapParticle();
            // Stop turns on release handling and freezes the head's position.
            State_ = NoteState.Stop;
        }

        public override void ExecTouchMoved(Vector2 beganPos, Vector2 touchPos, NoteResultType result)
        {
        }

        /// <summary>離した: 押し始めと離しの悪い方の判定でスコアとコンボを数える</summary>
        public override void ExecTouchEnded(Vector2 beganPos, Vector2 touchPos, NoteResultType result)
        {
            // A release is ignored unless a press was accepted, so an early release in Wait does
            // nothing.
            if (State_ != NoteState.Stop) return;
            // Any result at or below Miss in the enum becomes Miss.
            if (result <= NoteResultType.Miss) result = NoteResultType.Miss;

            InfoData_.isResult_ = true;
            NoteResultType resultType = GetNoteResultType(result);
            // Takes the worse of the two by enum order: a Perfect press with a Good release scores
            // as Good.
            if (beganResult_ < resultType) resultType = beganResult_;

            bool isPerfect = resultType == NoteResultType.Perfect;
            int addCombo = GetAddCombo(resultType);
            int addDamage = CalcAddDamage(resultType);
            decimal originScore = scoreLogic_.GetFixScore(TargetButton_.IsSameAttribute());
            decimal blowCorrectedBaseScore = CalcBaseCorrentedScore(originScore, resultType);
            decimal blowCorrectedScore = CalcBlowCorrectedScore(blowCorrectedBaseScore, isPerfect);

            // Upgraded after the score is worked out, so it changes only the recorded result.
            if (IsPerfectPlus(resultType)) resultType = NoteResultType.PerfectPlus;

            inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, blowCorrectedScore, addDamage, TargetButton_.IsEffectedProtect(), addCombo, NoteType.Long, resultType, resultType, IsBlueText(blowCorrectedScore, resultType), InfoData_.isEffectedMirrorBonus_));
            TargetButton_.PlayTapAnimation(resultType);

            Deactivate(true);
        }

        public override void Deactivate(bool isPlayed)
        {
            // Stops the hold effect whether the note ended by release or by timeout.
            if (TargetButton_ != null)
            {
                TargetButton_.StopLongTapParticle();
            }
            if (afterNote_ != null)
            {
                afterNote_.Deactivate();
                // The references are cleared so that a second Deactivate cannot release the same
                // pooled parts again.
                afterNote_ = null;
            }
            if (noteMesh_ != null)
            {
                noteMesh_.Deactivate();
                noteMesh_ = null;
            }
            base.Deactivate(isPlayed);
        }
    }
}
