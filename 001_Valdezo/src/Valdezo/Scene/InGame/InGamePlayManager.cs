/*
 * Runs a normal play of the in-game scene as the concrete InGameManagerBase, overriding its hooks.
 * The hooks find parts, initialise them, build the per-tap score constants and starting power,
 * load sound and resources after the stage entry reply, and play the opening. During play,
 * ReflectOneFrameData folds the frame's note results into one total. It keeps the score fraction
 * in scoreFraction_ between frames and writes combo, judgement counts and the replay log to the
 * record. The end checks are IsGameOver and IsGameClear. OnGameEnd, reached here from the game
 * over path, fills the replay and result data and sends the stage close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.DanceScene.StageObject;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 通常プレイのインゲーム管理: 部品の検索と初期化、オープニング、1フレーム分の結果の集計、クリア・ゲームオーバーと結果の送信
    /// </summary>
    public class InGamePlayManager : InGameManagerBase
    {
        #region MemberVariables

        /// <summary>スコアの小数点以下 (次のフレームへ持ち越す)</summary>
        private decimal scoreFraction_;

        #endregion

        #region コンポーネントの検索・初期化

        /// <summary>
        /// Parts on this object come from GetComponent and children are found by name under this
        /// transform. Dialog and StageManager come from a scene-wide lookup instead.
        /// </summary>
        protected override void FindComponent()
        {
            GameCamera_ = InGameUtility.FindChild<Camera>("GameCamera", transform);
            UICamera_ = InGameUtility.FindChild<Camera>("UICamera", transform);
            ButtonManager_ = GetComponent<ButtonManagerBase>();
            NoteManager_ = GetComponent<NoteManagerBase>();
            MusicManager_ = GetComponent<MusicManager>();
            DirectionManager_ = InGameUtility.FindChild<DirectionManager>("DirectionManager", transform);
            FeverManager_ = InGameUtility.FindChild<FeverManager>("Fever", transform);
            UIManager_ = InGameUtility.FindChild<InGamePlayDisplay>("InGamePlay", transform);
            // The scene lookup can give null. StageManager_ is used only behind
            // IsStagePerformance_, and Dialog_ is null-checked.
            StageManager_ = FindSceneComponent<StageManager>("StageManager");
            Dialog_ = FindSceneComponent<InGameDialog>("Dialog");
            gameStartMainAnim_ = InGameUtility.FindChild<StartAnimController>("GameStart", transform);
            gameNormalClearAnim_ = FindClearAnimation(ClearAnimationMode.Normal);
            gameFullComboClearAnim_ = FindClearAnimation(ClearAnimationMode.FullCombo);
            gameRankSSClearAnim_ = FindClearAnimation(ClearAnimationMode.ScoreRankSS);
            gameFullComboAndMirrorClearAnim_ = FindClearAnimation(ClearAnimationMode.FullComboAndMirrorBonus);
            gameOverAnim_ = InGameUtility.FindChild<GameOverAnimController>("GameOver", transform);
        }

        /// <summary>シーンに置かれた名前のオブジェクトの部品 (テストプレイでは消されている)</summary>
        protected static T FindSceneComponent<T>(string objName) where T : Component
        {
            // GameObject.Find searches only active objects by name. A missing object gives null
            // here rather than an exception.
            GameObject obj = GameObject.Find(objName);
            return obj != null ? obj.GetComponent<T>() : null;
        }

        private ClearAnimController FindClearAnimation(ClearAnimationMode mode)
        {
            // Each clear mode's child object carries the same key that OnGameClear later passes to
            // Play.
            return InGameUtility.FindChild<ClearAnimController>(InGameUtility.GetClearAnimationKey(mode), transform);
        }

        protected override void DerivedAwake()
        {
            // An InputManager already on the object is reused; otherwise one is added. Either way,
            // Initialize has a target.
            InputManager_ = GetComponent<InputManager>();
            if (InputManager_ == null)
            {
                InputManager_ = gameObject.AddComponent<InputManager>();
            }
            InputManager_.Initialize(this);
        }

        protected override void OnAwakeStart()
        {
            // The music manager goes first because its master music supplies the resource id
            // copied to the static StageManager.music_resource_id_.
            MusicManager_.AwakeStart(this);
            MusicManager_.InitializeInternalData();
            StageManager.music_resource_id_ = MusicManager_.MasterMusic_.Music_recouce_id;

            ButtonManager_.Initialize(this);
            NoteManager_.Initialize(this);
            // The note start position is read from the launcher's local position, after
            // NoteManager_ has been initialised.
            NoteStartPos_ = NoteManager_.HeartLancher_.transform.localPosition;
            if (DirectionManager_ != null) DirectionManager_.Initialize(this);
            if (FeverManager_ != null) FeverManager_.Initialize(this);
            UIManager_.ExecAwakeStart(this);
            if (Dialog_ != null) Dialog_.InitializeInGame(this);
            if (gameOverAnim_ != null) gameOverAnim_.Initialize(this);
            // Every ClearAnimationMode value is visited. Modes whose child was not found give null
            // and are skipped.
            foreach (ClearAnimationMode mode in Enum.GetValues(typeof(ClearAnimationMode)))
            {
                ClearAnimController anim = GetClearAnimation(mode);
                if (anim != null) anim.Initialize(this);
            }
        }

        /// <summary>譜面、デッキ、スコアの固定値、お霊力</summary>
        protected override void InitData()
        {
            ButtonManager_.InitData();
            NoteManager_.InitializeNoteData();
            // The score constants and starting power read the girl buttons and the music manager,
            // and they are built after the button and note data calls.
            InGameScoreLogicData_ = CreateScoreLogicData();
            // The starting power is truncated to int by CalcStartIPower before it is stored.
            InGameRecord_.InitializeIPower(CalcStartIPower());
        }

        protected override IEnumerator LoadResource()
        {
            // The sound first: a refused stage entry (code 102) leaves the live from its pop-up, and the Destructor releases the sound pool.
            yield return StartCoroutine(MusicManager_.InitializeSound());
            // Waits until the entry reply is stored. Notes, girls, stage and start animation load
            // only after that.
            yield return StartCoroutine(SendStageEntry());
            NoteManager_.LoadResources();
            // Each girl's heart and cut-in resources load one after another, never in parallel.
            foreach (GirlButton girl in ButtonManager_.GetGirlButtonList())
            {
                yield return StartCoroutine(girl.LoadResources(Format.GirlsHeart));
                yield return StartCoroutine(girl.LoadResources(Format.GirlsCutin));
            }
            if (IsStagePerformance_)
            {
                StageManager_.Initialize(FillScreenAnimator_);
                yield return StartCoroutine(StageManager_.LoadInGameResources(DataManager.UserPreference.OptionPerformanceFlag));
                // A failed 3D load is passed to OnFailedLoad3DResources, and then loading goes on
                // to the start animation.
                if (!StageManager_.isLoadSuccess_)
                {
                    OnFailedLoad3DResources();
                }
            }
            if (gameStartMainAnim_ != null)
            {
                yield return StartCoroutine(gameStartMainAnim_.Initialize(MusicManager_.MasterMusic_.Music_recouce_id, MusicManager_.MasterMusicProfile_));
            }
        }

        protected override IEnumerator OnAwakeEnd()
        {
            ButtonManager_.ExecAwakeEnd();
            NoteManager_.ExecAwakeEnd();
            UIManager_.ExecAwakeEnd();
            yield break;
        }

        /// <summary>オープニング: カーテンを開け、開始演出の3つの流れを順に待つ</summary>
        protected override IEnumerator OnOPDirecter()
        {
            // Buttons, notes and UI are hidden before the curtain opens, so they appear only at
            // the chosen points of the start sequences.
            ButtonManager_.UpdateGirlButtonAlpha(0f);
            ButtonManager_.ChangeSkillButtonSpriteEnabled(false);
            NoteManager_.ExecHide();
            UIManager_.ChangeUIAlpha(0f);
            Spinner_.Deactive();

            // Forces a garbage collection and unloads unused assets, yielding each frame until the
            // unload finishes, so the curtain opens only after that.
            GC.Collect();
            AsyncOperation sync = Resources.UnloadUnusedAssets();
            while (!sync.isDone)
            {
                yield return null;
            }

            // カーテンオープン
            yield return DOTween.To(() => curtain_.alpha, x => curtain_.alpha = x, 0f, 1f).WaitForCompletion();
            // Once the 1-second fade reaches alpha 0, the curtain object is switched off.
            curtain_.cachedGameObject.SetActive(false);

            ChangeGameState(GameState.OPFirstAnimStart);
            if (IsStagePerformance_)
            {
                StageManager_.PlayStagePreviewMotion(null);
            }
            if (gameStartMainAnim_ != null)
            {
                // Sequences 1 and 2 run with notes and UI hidden, during the stage preview motion
                // if there is one.
                yield return StartCoroutine(PlayStartSequence(gameStartMainAnim_.PlaySequence1));
                yield return StartCoroutine(PlayStartSequence(gameStartMainAnim_.PlaySequence2));
            }
            if (IsStagePerformance_)
            {
                StageManager_.StopPreview();
            }

            NoteManager_.ExecShow();
            UIManager_.ChangeUIAlpha(1f);
            ButtonManager_.ChangeSkillButtonSpriteEnabled(true);

            if (gameStartMainAnim_ != null)
            {
                // Sequence 3 runs with the notes and UI shown, and the start animation object is
                // destroyed after its last use.
                yield return StartCoroutine(PlayStartSequence(gameStartMainAnim_.PlaySequence3));
                Destroy(gameStartMainAnim_.gameObject);
            }

            ButtonManager_.ChangeGirlAndMirrorBallButtonView(true);
            ButtonManager_.GetMirrorBallButton().ChangePos(false);
        }

        /// <summary>
        /// Turns a callback-style sequence into a coroutine. The sequence gets a callback that sets
        /// isEnd, and the loop yields each frame until it is called. If the callback is never
        /// invoked, the wait never ends.
        /// </summary>
        private IEnumerator PlayStartSequence(Action<Action> playSequence)
        {
            bool isEnd = false;
            playSequence(() => { isEnd = true; });
            while (!isEnd)
            {
                yield return null;
            }
        }

        #endregion

        #region スコアの固定値・お霊力

        /// <summary>デッキと衣装とアバターからタップ1回の固定値を作る</summary>
        protected virtual InGameScoreLogicData CreateScoreLogicData()
        {
            int musicCategory = MusicManager_.MasterMusic_.Category;
            // Three sums are kept over the filled girl slots: raw attack, friendliness bonus and
            // same-category bonus.
            decimal girlBase = 0m, girlFriendly = 0m, girlAttr = 0m;
            GirlButton leader = null, guest = null;
            List<GirlButton> girlList = ButtonManager_.GetGirlButtonList();
            foreach (GirlButton girl in girlList)
            {
                // 空いている枠 (カードのない既定のデータ) は数えない
                if (girl.InGameCardData_ == null || girl.MasterCardSkill_ == null)
                {
                    continue;
                }
                decimal attack = girl.CardInfo_.Attack;
                girlBase += attack;
                // For example, attack 1000 with a heart count whose rate is r adds 1000*r to
                // girlFriendly. Zero hearts add nothing.
                int heartNum = MasterDataUtility.GetCard(girl.CardInfo_).GetCurrentFriendlyHeartNum();
                if (heartNum > 0)
                {
                    girlFriendly += attack * InGameUtility.GetFriendlyCorrectionRate(heartNum);
                }
                // A card whose category matches the music's category adds attack x
                // SameAttrCorrectionRate.
                if (girl.MasterCard_.Category == musicCategory)
                {
                    girlAttr += attack * InGameUtility.SameAttrCorrectionRate;
                }
                // Leader and guest are kept for their leader skills. A missing one stays null and
                // contributes 0.
                if (girl.ButtonType_ == ButtonType.GirlLeader) leader = girl;
                if (girl.ButtonType_ == ButtonType.GirlGuest) guest = girl;
            }

            // The leader and guest skills are computed separately, each over the whole girl list.
            return new InGameScoreLogicData(
                girlBase, girlFriendly, girlAttr,
                CalcLeaderSkillScore(leader, girlList), CalcLeaderSkillScore(guest, girlList),
                MusicManager_.CalcCostumeBaseScore(), MusicManager_.CalcCostumeAttrScore(),
                MusicManager_.CalcCostumeSetAvatarScore(), MusicManager_.CalcCostumeLikeAvatarScore(),
                MusicManager_.CalcAvatarBonus());
        }

        /// <summary>リーダースキル(演奏力): 対象属性の女の子の演奏力 x 割合</summary>
        private decimal CalcLeaderSkillScore(GirlButton skillOwner, List<GirlButton> girlList)
        {
            // Only Attack-type leader skills count here. A missing owner or any other skill type
            // gives 0.
            if (skillOwner == null || !skillOwner.HasLeaderSkill() ||
                skillOwner.InGameCardData_.LeaderSkillTypeId_ != (int)CardLeaderSkillType.Attack)
            {
                return 0m;
            }
            decimal rate = skillOwner.InGameCardData_.LeaderSkillTypeValue_;
            decimal score = 0m;
            foreach (GirlButton girl in girlList)
            {
                if (girl.InGameCardData_ == null || girl.MasterCardSkill_ == null)
                {
                    continue;
                }
                // For example, rate 0.1 with matching girls of attack 1000 and 2000 gives 300. The
                // owner counts too if its own category matches.
                if (skillOwner.ContainsLeaderSkillCategory(girl.MasterCard_.Category))
                {
                    score += girl.CardInfo_.Attack * rate;
                }
            }
            return score;
        }

        /// <summary>開始時のお霊力: 女の子と衣装の合計、リーダースキル(回復)で増える</summary>
        private int CalcStartIPower()
        {
            // The base power is the girls' total plus the costume power.
            decimal iPower = ButtonManager_.CalcGirlTotalIPower() + MusicManager_.CalcCostumeIPower();
            decimal rate = 1m;
            foreach (GirlButton girl in ButtonManager_.GetGirlButtonList())
            {
                // The Heal leader skills of leader and guest each add their value to a multiplier
                // that starts at 1. For example, a total of 500 with one value of 0.1 gives
                // (int)(500 * 1.1) = 550, and the cast drops any fraction.
                if ((girl.ButtonType_ == ButtonType.GirlLeader || girl.ButtonType_ == ButtonType.GirlGuest) &&
                    girl.HasLeaderSkill() &&
                    girl.InGameCardData_.LeaderSkillTypeId_ == (int)CardLeaderSkillType.Heal)
                {
                    rate += girl.InGameCardData_.LeaderSkillTypeValue_;
                }
            }
            return (int)(iPower * rate);
        }

        #endregion

        #region 1フレーム分の集計

        /// <summary>1フレーム分の結果を合計し、コンボと判定数を記録する</summary>
        protected override OneFrameTotalData ReflectOneFrameData()
        {
            decimal addScore = 0m;
            int addPower = 0, addCombo = 0;
            bool isProtect = false, isBlueText = false, isMirrorBonus = false;
            NoteResultType inBest = NoteResultType.None, outBest = NoteResultType.None;

            // Every judged note of the frame is summed. Protect, blue text and mirror bonus are
            // set if any note had them, and the best in and out results are picked by enum order.
            foreach (OneFrameData data in oneFrameDataList_)
            {
                addScore += data.addScore_;
                addPower += data.addPower_;
                isProtect |= data.isProtect_;
                isBlueText |= data.isBlueText_;
                isMirrorBonus |= data.isMirrorBonus_;
                if (data.inResult_ > inBest) inBest = data.inResult_;
                if (data.outResult_ > outBest) outBest = data.outResult_;

                // Zero means the note does not touch the combo. Every nonzero change goes to the
                // record unchanged.
                if (data.addCombo_ != 0)
                {
                    // コンボが切れたら、そこから数え直す
                    addCombo = data.addCombo_ < 0 ? 0 : addCombo + data.addCombo_;
                    InGameRecord_.AddCombo(data.addCombo_);
                }
                // Every note counts toward its in-result and goes to the replay log, whether or
                // not it changed the combo.
                InGameRecord_.AddResultCount(data.inResult_);
                RecordReplayLog(data);
            }

            // Only whole points are returned and the fraction carries over. For example, 2.4 then
            // 2.8 returns 2 and leaves 0.4, then returns 3 and leaves 0.2.
            scoreFraction_ += addScore;
            int addIntScore = (int)decimal.Truncate(scoreFraction_);
            scoreFraction_ -= addIntScore;

            return new OneFrameTotalData(addIntScore, addPower, addCombo, isProtect, isBlueText, isMirrorBonus, inBest, outBest);
        }

        /// <summary>判定されたノーツをリプレイログに残す</summary>
        private void RecordReplayLog(OneFrameData data)
        {
            NoteGhostData ghost = new NoteGhostData();
            ghost.soundSec = data.musicSec_;
            // The ghost stores the note's score truncated to int and the combo read after this
            // note's AddCombo call.
            ghost.addScore = (int)data.addScore_;
            ghost.currentCombo = InGameRecord_.currentCombo_;
            // Normal and synchronized notes share one list. Any other note type is not logged.
            switch (data.note_)
            {
            case NoteType.Normal:
            case NoteType.Synchronized:
                ReplayLog_.normalNoteList.Add(ghost);
                break;
            case NoteType.LongFlont:
                ReplayLog_.longFlontNoteList.Add(ghost);
                break;
            case NoteType.Long:
                ReplayLog_.longAfterNoteList.Add(ghost);
                break;
            }
        }

        #endregion

        #region 終了判定

        /// <summary>お霊力がなくなった</summary>
        protected override bool IsGameOver()
        {
            // This is only checked during play. Power at or below zero ends the game.
            return IsGameStateCurrentPlay() && InGameRecord_.iPower_ <= 0;
        }

        /// <summary>全てのノーツを発射し、画面に残っていない</summary>
        protected override bool IsGameClear()
        {
            // Clear needs no next note left to launch, and every normal and long note must report
            // IsInitialize.
            if (!IsGameStateCurrentPlay() || NoteManager_.GetNextNoteInfomation() != null)
            {
                return false;
            }
            foreach (NoteNormal note in NoteManager_.NoteNormalArray_)
            {
                if (!note.IsInitialize()) return false;
            }
            foreach (NoteLong note in NoteManager_.NoteLongArray_)
            {
                if (!note.IsInitialize()) return false;
            }
            return true;
        }

        /// <summary>クリア演出を始める (演出の終わりで結果を送る)</summary>
        protected override void OnGameClear()
        {
            NoteManager_.DeactivateAllNote();
            UIManager_.GameClear();
            ButtonManager_.PlayAllButtonFadeTween(0f);
            ClearAnimationMode mode = GetClearAnimationMode();
            ClearAnimController anim = GetClearAnimation(mode);
            // Without an animation for the chosen mode, the state switches straight to
            // GameClearAnimStart.
            if (anim == null)
            {
                ChangeGameState(GameState.GameClearAnimStart);
                return;
            }
            // The mode's key is both the child name used in FindClearAnimation and the animation
            // played.
            StartCoroutine(anim.Play(InGameUtility.GetClearAnimationKey(mode), 0, 0f));
        }

        protected override void OnGameOver()
        {
            ExecGameOverCommonLogic();
            gameOverAnim_.PlayGameOver();
        }

        /// <summary>ゲームオーバーの共通処理: 音楽とノーツを止め、踊りをゲームオーバーのモーションにする</summary>
        protected void ExecGameOverCommonLogic()
        {
            // The state changes before the music and notes stop.
            ChangeGameState(GameState.GameOverMotionFirstStart);
            MusicManager_.PauseMusic(true);
            NoteManager_.DeactivateAllNote();
            ButtonManager_.GetMirrorBallButton().ExecHide(false);
            if (IsStagePerformance_)
            {
                // When the stage's game over motion finishes, gameOverAnim_ is told through
                // ChangeStateToMotionFirstEnd.
                StageManager_.PlayGameOverMotion(gameOverAnim_.ChangeStateToMotionFirstEnd);
            }
            // GameOverEnd runs alongside and polls the state each frame.
            StartCoroutine(GameOverEnd());
        }

        /// <summary>諦めた後のゲームオーバー演出の終わりで結果を送り、結果の行き先へ (コンティニューでプレイに戻ったら何もしない)</summary>
        private IEnumerator GameOverEnd()
        {
            // Waits for GameOverMotionLastEnd. A return to the play state, as after a continue,
            // ends the wait without sending results.
            while (GameStateCurrent_ != GameState.GameOverMotionLastEnd)
            {
                if (IsGameStateCurrentPlay())
                {
                    yield break;
                }
                yield return null;
            }
            yield return StartCoroutine(OnGameEnd(StageResult.GameOver));
            // The high-score flag is read from the close reply that SendStageClose waited for.
            // Together with the play type and result, it picks the next display, which fades in
            // through black.
            bool isHighScore = DataManager.ResponseStageClose.UpdateHighScore == ResponseStageClose.UpdateHighScoreID;
            GameManager.Instance_.FadeTransitionDisplay(InGameUtility.GetTargetDisplay(DataManager.InGamePrepareData.InGameType_, StageResult.GameOver, isHighScore), Color.black);
        }

        /// <summary>ゲーム終了: 結果を送り、リザルト用のデータを作る</summary>
        public override IEnumerator OnGameEnd(StageResult stageResult)
        {
            // The Finish state is set before the record is copied and sent.
            ChangeGameState(GameState.Finish);
            SetReplayLogResult();
            SetInGameResultData();
            // Replay and result data are filled from the record before the close request. The
            // event hook runs only after the close reply.
            yield return StartCoroutine(SendStageClose(stageResult));
            yield return StartCoroutine(CallGameEndAPI(stageResult));
        }

        /// <summary>ゲーム終了時のイベントのAPI (ゴーストイベントの結果); 通常のプレイには無い</summary>
        protected virtual IEnumerator CallGameEndAPI(StageResult stageResult)
        {
            yield break;
        }

        /// <summary>ステージ開始の送信: サーバーがLPを取り、コンティニューとステージ終了のStageEntryIdを返す</summary>
        protected virtual IEnumerator SendStageEntry()
        {
            InGamePrepareData prepareData = DataManager.InGamePrepareData;
            RequestStageEntry request = new RequestStageEntry();
            request.PlayType = (int)prepareData.PlayType_;
            request.PlayId = InGameUtility.GetRequestPlayId(prepareData);
            request.MusicId = prepareData.MusicId_;
            request.Difficulty = prepareData.Difficulty_;
            request.PlayerAvatarId = prepareData.PlayerAvatarId_;
            request.HeadPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Head);
            request.BodyPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Body);
            request.FootPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Foot);
            request.PlayerCardIdList = prepareData.DeckInfo_.PlayerCardIdList.ToArray();
            // Guest fields are set only when a guest exists.
            if (prepareData.StageGuestInfo_ != null)
            {
                request.GuestPlayerCode = prepareData.StageGuestInfo_.PlayerCode;
                request.GuestSupportCardId = prepareData.StageGuestInfo_.SupportCardInfo.CardId;
                request.GuestIsFriend = prepareData.StageGuestInfo_.IsFriend;
            }
            request.PlayRate = prepareData.PlayRate_;
            request.LessonTimeNoticeId = prepareData.LessonTimeNoticeId_;
            request.ClearDropType = prepareData.ClearDropType_;
            request.ClearDropId = prepareData.ClearDropId_;

            // The reply field is cleared, then polled each frame until a StageEntry reply is
            // stored. If none ever arrives, the coroutine keeps waiting.
            DataManager.ResponseStageEntry = null;
            Singleton<ApiManager>.Instance.StageEntry(request, null);
            while (DataManager.ResponseStageEntry == null)
            {
                yield return null;
            }
        }

        /// <summary>ステージ終了の送信</summary>
        protected virtual IEnumerator SendStageClose(StageResult stageResult)
        {
            InGamePrepareData prepareData = DataManager.InGamePrepareData;
            RequestStageClose request = new RequestStageClose();
            // Without an entry reply, the id is sent as an empty string.
            request.StageEntryId = DataManager.ResponseStageEntry != null ? DataManager.ResponseStageEntry.StageEntryId : string.Empty;
            request.StageResult = (int)stageResult;
            request.PlayType = (int)prepareData.PlayType_;
            request.PlayId = InGameUtility.GetRequestPlayId(prepareData);
            request.MusicId = prepareData.MusicId_;
            request.Difficulty = prepareData.Difficulty_;
            request.PlayerAvatarId = prepareData.PlayerAvatarId_;
            request.HeadPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Head);
            request.BodyPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Body);
            request.FootPlayerCostumeId = MusicManager_.GetPlayerCostumeId(CostumePosition.Foot);
            request.PlayerCardIdList = prepareData.DeckInfo_.PlayerCardIdList.ToArray();
            if (prepareData.StageGuestInfo_ != null)
            {
                request.GuestPlayerCode = prepareData.StageGuestInfo_.PlayerCode;
                request.GuestSupportCardId = prepareData.StageGuestInfo_.SupportCardInfo.CardId;
                request.GuestIsFriend = prepareData.StageGuestInfo_.IsFriend;
            }
            // Play results come from the record. PlayAppealCount carries the perfect count and
            // StageNoteTotal the record's max note count.
            request.ContinueCount = InGameRecord_.continueCount_;
            request.PlayScore = InGameRecord_.score_;
            request.PlayCombo = InGameRecord_.maxCombo_;
            request.PlayMirrorRate = CalcMirrorBallBonusIntRate();
            request.PlayAppealCount = InGameRecord_.perfectCount_;
            request.StageNoteTotal = InGameRecord_.maxNoteCount_;

            // Cleared and polled the same way as the entry reply, so GameOverEnd can read the new
            // close reply.
            DataManager.ResponseStageClose = null;
            Singleton<ApiManager>.Instance.StageClose(request, null);
            while (DataManager.ResponseStageClose == null)
            {
                yield return null;
            }
        }

        /// <summary>リプレイログにこのプレイの結果を書く</summary>
        private void SetReplayLogResult()
        {
            ReplayLog_.maxScore = InGameRecord_.score_;
            ReplayLog_.maxCombo = InGameRecord_.maxCombo_;
            ReplayLog_.perfectCount_ = InGameRecord_.perfectCount_;
            ReplayLog_.greatCount_ = InGameRecord_.greatCount_;
            ReplayLog_.goodCount_ = InGameRecord_.goodCount_;
            ReplayLog_.badCount_ = InGameRecord_.badCount_;
            ReplayLog_.missCount_ = InGameRecord_.missCount_;
            // This is the same int mirror bonus rate sent in the close request.
            ReplayLog_.mirrorBonusRate_ = CalcMirrorBallBonusIntRate();
        }

        /// <summary>リザルト演出用の判定数と開始時のプレイヤー情報、プレイしたデッキ</summary>
        private void SetInGameResultData()
        {
            PlayerInfo player = DataManager.PlayerData.PlayerInfo;
            // A level missing from master data gives a max exp of 0.
            MasterPlayerLevel level = FindData.GetMasterPlayerLevel(player.Level);
            // The judgement counts are passed from miss up to perfect.
            DataManager.InGameResultData.Set(
                player.Level, player.Exp, level != null ? level.Exp_max : 0,
                InGameRecord_.missCount_, InGameRecord_.badCount_, InGameRecord_.goodCount_,
                InGameRecord_.greatCount_, InGameRecord_.perfectCount_,
                DataManager.InGamePrepareData.PlayerAvatarId_,
                player.GalCount, player.GachaPoint);
            DataManager.InGameResultData.PlayerDeckInfo_ = DataManager.InGamePrepareData.DeckInfo_;
        }

        #endregion
    }
}
