/*
 * Shows the player's LP as two sliders, one filling up to LpMax and an overflow slider for LP
 * above it, plus a label and a recovery countdown. Initialize reads DataManager's player info,
 * draws the bar, places the timer and turns on polling. From then on, Update refreshes the
 * countdown every frame. When LP differs from the last seen value, Update animates from the old
 * split to the new one and slides the timer when LP crosses the maximum. Static helpers compute
 * post-recovery LP and route API completion either into reinitialising or into a recovery effect
 * that is loaded from Resources and destroyed after its particle lifetimes.
 */
using System;
using Valdezo.Data;
using Valdezo.Scene.Home.Girls;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.ProgressBar
{
    public class PlayerStatusBar : BaseProgressBar
    {
        /// <summary>HPバーオーバー部のスライダー</summary>
        [SerializeField]
        private UISlider overProglessBar_;

        /// <summary>HPバーにおける、最大可能HPのラベル</summary>
        [SerializeField]
        private UILabel maxStatusLabel_;

        /// <summary>回復タイマーのコンテナ</summary>
        [SerializeField]
        private UIWidget timerContainer_;

        /// <summary>"あと"の画像</summary>
        [SerializeField]
        private UISprite timerBackGround_;

        /// <summary>"分"の画像</summary>
        [SerializeField]
        private UISprite timerLabelSprite_;

        /// <summary>時間アイコン画像のスプライト</summary>
        [SerializeField]
        private UISprite timerIconSprite_;

        /// <summary>回復時間のラベル</summary>
        [SerializeField]
        private UILabel timeCountLabel_;

        /// <summary>回復タイマー位置</summary>
        private Vector3 timerContainerPos_;

        /// <summary>プレイヤーデータの現在のLP</summary>
        private int currentLp_;

        /// <summary>プレイヤーデータの古いLP</summary>
        private int oldLp_;

        /// <summary>更新するか</summary>
        private bool isStatusUpdate_;

        /// <summary>回復タイマー表示をするかどうか</summary>
        private bool timerViewEnable_ = true;

        /// <summary>LPが最大値か判定</summary>
        private bool isLpMax_;

        /// <summary>
        /// Resources path of the recovery effect prefab and the names of the two child particle
        /// objects that CreateRecoveryEffect looks up.
        /// </summary>
        readonly string EffectRecoveryPath = "Animation/HpBar/HPMaxEffectsPrefab";
        readonly string ShineEffectName = "BarShine";
        readonly string GlitterEffectName = "HpKirakiraParticle";

        /// <summary>
        /// True only while the bar's GameObject and all its parents are active;
        /// UpdateLpAfterCompleteApi and StartRecoveryEffect both check it.
        /// </summary>
        public bool IsEnableStatusBar_ { get { return gameObject.activeInHierarchy; } }
        /// <summary>
        /// Bounds in seconds for the whole LP animation: however small or large the change, the
        /// normal plus over duration stays between 0.3 and 0.8.
        /// </summary>
        private const float MaxRecoverySpeed = 0.8f;
        private const float MinRecoverySpeed = 0.3f;

        private void Awake()
        {
            // Saved once so the timer can be slid 130 units left and back without drifting;
            // Initialize and UpdateRecoveryLpTime both position it relative to this value.
            timerContainerPos_ = timerContainer_.transform.localPosition;
        }

        private void Update()
        {
            // Nothing is drawn until player data exists, and nothing updates until Initialize or
            // StartStatusUpdate sets the flag.
            if (DataManager.PlayerData == null || DataManager.PlayerData.PlayerInfo == null)
            {
                return;
            }

            if (isStatusUpdate_ == false)
            {
                return;
            }

            SetTimeLabel();

            var currentPlayerInfo = DataManager.PlayerData.PlayerInfo;
            if (currentLp_ != currentPlayerInfo.Lp)
            {
                // The previously shown value becomes oldLp_, which StartAnimationProgressBar reads
                // as the starting point of the split animation.
                oldLp_ = currentLp_;
                currentLp_ = currentPlayerInfo.Lp;

                // The override ignores the duration argument and computes its own timing from the
                // size of the change. False is passed as the max-level flag so the label shows
                // numbers.
                StartAnimationProgressBar(currentPlayerInfo.Lp, currentPlayerInfo.LpMax, 0.0f, false);

                // Runs after currentLp_ is updated, because it compares that field with LpMax.
                UpdateRecoveryLpTime();
            }
        }

        /// <summary>
        /// ステータスラベルを設定します。
        /// </summary>
        protected override void OnUpdateStatusLabels(int currentStatus, int maxStatus)
        {
            int fontSize = 27;
            Color fontColor = Color.white;
            int spacingX = -1;
            // Overflow LP is drawn larger, yellow and with tighter spacing, e.g. 130 of 100 shows
            // "130" at size 31. At or below the maximum it reverts to white at size 27, and the
            // maximum goes to its own label.
            if (currentStatus > maxStatus)
            {
                fontSize = 31;
                fontColor = Color.yellow;
                spacingX = -2;
            }

            StatusLabel_.fontSize = fontSize;
            StatusLabel_.color = fontColor;
            StatusLabel_.spacingX = spacingX;

            StatusLabel_.text = currentStatus.ToString();
            maxStatusLabel_.text = maxStatus.ToString();
        }

        /// <summary>
        /// プログレスバーを再設定します。
        /// </summary>
        protected override void UpdateProgressSlider(int currentStatus, int maxStatus, bool isMaxPlaterLevel)
        {
            // The max-level flag is not consulted here and the bar is always split. For example,
            // 130 of 100 fills the normal slider to 1.0 and the over slider to 0.3, while 60 of
            // 100 gives 0.6 and 0.
            LpObject lpObj = GetLpObjectFromCurrentLp(currentStatus, maxStatus);

            ProgressSlider_.value = GetProgressPercentInStatusValue(lpObj.NormalLp_, maxStatus);
            overProglessBar_.value = GetProgressPercentInStatusValue(lpObj.OverLp_, maxStatus);
        }

        /// <summary>
        /// プログレスバーにアニメーションをかけます。
        /// </summary>
        /// <param name="nextLp">アニメーションさせる次回ステータス値</param>
        /// <param name="maxLp">アニメーションさせる最大ステータス値</param>
        /// <param name="durationSec">全体のアニメーション時間(秒)</param>
        /// <param name="isMaxPlayerLevel">プレイヤーレベルが最大かどうかのフラグ</param>
        public override void StartAnimationProgressBar(int nextLp, int maxLp, float durationSec, bool isMaxPlayerLevel)
        {
            // A zero maximum would make every ratio and speed meaningless, so no tween starts.
            if (maxLp == 0)
            {
                Debug.Log.Error("Max lp was not found.");
                return;
            }

            // Worked example, 80 to 130 with max 100: the old split is {80,0}, the new one
            // {100,30}, and the difference {20,30}. The timing step then gives the normal slider
            // 0.2 s and the over slider 0.3 s, starting after a 0.2 s delay.
            LpObject oldLpObject = GetLpObjectFromCurrentLp(oldLp_, maxLp);
            LpObject newLpObject = GetLpObjectFromCurrentLp(nextLp, maxLp);
            LpObject diffLpObject = GetDifferenceOfLpObject(oldLpObject, newLpObject);
            AnimationDurationObject durationObject = GetDurationFromDiffPreLpObject(diffLpObject, maxLp);

            SelectProgressSliderAnimation(ProgressSlider_, newLpObject.NormalLp_, maxLp,
                                          durationObject.NormalDuration_, durationObject.NormalDelay_, durationObject.IsMoveOtherSlider_);
            SelectProgressSliderAnimation(overProglessBar_, newLpObject.OverLp_, maxLp,
                                          durationObject.OverDuration_, durationObject.OverDelay_, durationObject.IsMoveOtherSlider_);
            // The label counts over the sum of both slider durations, which matches the end of the
            // chained case where one slider waits for the other.
            StatusLabelAnimation(nextLp, maxLp, (durationObject.NormalDuration_ + durationObject.OverDuration_), isMaxPlayerLevel);
        }

        /// <summary>
        /// ステータスバーの回復タイマー表示有無設定
        /// </summary>
        /// <param name="enable">ステータスバーの回復タイマー表示</param>
        public void SetTimerView(bool enable)
        {
            // Only Initialize and UpdateRecoveryLpTime read this, so it must be set before
            // Initialize to hide the timer.
            timerViewEnable_ = enable;
        }

        /// <summary>
        /// 初期化及び、更新開始
        /// </summary>
        public void Initialize()
        {
            if (!timerViewEnable_)
            {
                timerContainer_.gameObject.SetActive(false);
            }

            // Reads player info without null checks, so player data must be loaded before this is
            // called.
            var playerInfo = DataManager.PlayerData.PlayerInfo;
            currentLp_ = playerInfo.Lp;
            SetUpProgressBar(currentLp_, playerInfo.LpMax, false);

            // 表示設定でなければ処理を続けない
            if (timerViewEnable_)
            {
                // At or above the maximum the timer is pushed 130 left of its saved position and
                // made transparent with no animation; below it, it sits at its saved position, visible.
                if (playerInfo.LpMax <= currentLp_)
                {
                    isLpMax_ = true;
                    timerContainer_.transform.localPosition = timerContainerPos_ + Vector3.left * 130;
                    timerContainer_.color = new Color(1, 1, 1, 0);
                }
                else
                {
                    isLpMax_ = false;
                    timerContainer_.transform.localPosition = timerContainerPos_;
                    timerContainer_.color = new Color(1, 1, 1, 1);
                }
            }

            // Polling in Update begins only here, after currentLp_ matches the displayed value, so
            // the first frame does not animate.
            StartStatusUpdate();
        }

        /// <summary>
        /// ステータス更新を行うフラグをfalseにします
        /// </summary>
        public void StopStatusUpdate()
        {
            isStatusUpdate_ = false;
        }

        /// <summary>
        /// ステータス更新を行うフラグをtrueにします
        /// </summary>
        public void StartStatusUpdate()
        {
            isStatusUpdate_ = true;
        }

        /// <summary>
        /// 時間表記が１桁の時の、処理
        /// </summary>
        private string GetTimeLabel(int time)
        {
            // Pads to two digits, e.g. 7 becomes "07".
            if (time < 10)
            {
                return "0" + time.ToString();
            }
            return time.ToString();
        }

        /// <summary>
        /// 回復時間のラベルをセットします
        /// </summary>
        private void SetTimeLabel()
        {
            var playerInfo = DataManager.PlayerData.PlayerInfo;
            // One second is subtracted and negatives are held at zero, e.g. 125 remaining shows
            // "2:04" and 0 shows "0:00".
            int recoveryTime = playerInfo.LpRecoveryLast - 1;
            if (recoveryTime < 0)
            {
                recoveryTime = 0;
            }
            var time = TimeSpan.FromSeconds(recoveryTime);
            timeCountLabel_.text = time.Minutes.ToString() + ":" + GetTimeLabel(time.Seconds); // MM:SS
        }

        /// <summary>
        /// 回復時間とLPの描画を更新する
        /// </summary>
        private void UpdateRecoveryLpTime()
        {
            var playerInfo = DataManager.PlayerData.PlayerInfo;

            if (timerViewEnable_)
            {
                // isLpMax_ makes each slide fire only on the frame LP crosses the maximum:
                // reaching it moves the timer toward 130 left of its saved x, and dropping below
                // moves it back.
                if (playerInfo.LpMax <= currentLp_ && !isLpMax_)
                {
                    GirlsUtility girlUtility = new GirlsUtility();
                    girlUtility.moveXAnimation(timerContainer_, timerContainerPos_.x - 130, 0, 1.0f);
                    isLpMax_ = true;
                }
                else if (currentLp_ < playerInfo.LpMax && isLpMax_)
                {
                    GirlsUtility girlUtility = new GirlsUtility();
                    girlUtility.moveXAnimation(timerContainer_, timerContainerPos_.x, 1.0f, 1.0f);
                    isLpMax_ = false;
                }
            }
        }

        /// <summary>
        /// 選択したスライダーに遅延付きのアニメーションをさせます
        /// </summary>
        /// <param name="nextStatus">アニメーションさせる次回ステータス値</param>
        /// <param name="maxStatus">アニメーションさせる最大ステータス値</param>
        /// <param name="durationSec">全体のアニメーション時間(秒)</param>
        private DG.Tweening.Tween SelectProgressSliderAnimation(
            UISlider slider, int nextStatus, int maxStatus, float durationSec, float delaySec, bool isOtherSlider)
        {
            float progress = GetProgressPercentInStatusValue(nextStatus, maxStatus);

            DG.Tweening.Ease ease = DG.Tweening.Ease.InOutQuad;
            // The ease changes only when the two sliders are chained. The slider without a delay
            // accelerates into the handoff with InQuad, and the delayed one decelerates out with
            // OutQuad. Otherwise both use InOutQuad.
            if (isOtherSlider)
            {
                if (delaySec <= 0.0f)
                {
                    ease = DG.Tweening.Ease.InQuad;
                }
                else
                {
                    ease = DG.Tweening.Ease.OutQuad;
                }
            }

            // Each tween reads the slider's current value when it starts, and the delay holds the
            // second slider until the first has finished.
            return DG.Tweening.DOTween.To(() => slider.value, x => slider.value = x,
                               progress, durationSec).SetEase(ease).SetDelay(delaySec);
        }

        /// <summary>
        /// 回復後のLPを取得します
        /// </summary>
        public static int GetLpWhenRecovered()
        {
            var playerInfo = DataManager.PlayerData.PlayerInfo;
            int postColapserLp;
            // At or above the maximum the base is capped at LpMax - 1, and either way LpMax is
            // added. For example, with max 100, LP 40 gives 140 and LP 120 gives 199.
            if (playerInfo.Lp >= playerInfo.LpMax)
            {
                postColapserLp = playerInfo.LpMax - 1;
            }
            else
            {
                postColapserLp = playerInfo.Lp;
            }
            return postColapserLp + playerInfo.LpMax;
        }

        /// <summary>
        /// LPの通信が終わり、LPを更新する関数
        /// ステータスバーのEffect処理を呼びだす
        /// </summary>
        /// <param name="status">どのLPの通信が終わったのか</param>
        /// <param name="playerStatusBar">PlayerStatusBar</param>
        public static void UpdateLpAfterCompleteApi(ApiLpStatus status, PlayerStatusBar playerStatusBar)
        {
            //HPバーが有効になっていない場合はこの後の処理を行わない
            if (playerStatusBar.IsEnableStatusBar_ == false)
            {
                // Initialize also restarts polling, so the bar picks up the latest LP without any
                // effect playing.
                playerStatusBar.Initialize();
                return;
            }

            // Consume needs nothing here; while the bar is active, Update's polling picks up the
            // LP change itself.
            if (status == ApiLpStatus.Recovery)
            {
                playerStatusBar.StartRecoveryEffect();
            }
        }

        private LpObject GetLpObjectFromCurrentLp(int currentLp, int maxLp)
        {
            // At or below the maximum all LP is normal and over is 0. Above it, normal is capped
            // at maxLp and the remainder goes to over, e.g. 130 of 100 gives {100,30}.
            LpObject obj = new LpObject(currentLp, 0);
            if (currentLp > maxLp)
            {
                obj.OverLp_ = currentLp - maxLp;
                obj.NormalLp_ = maxLp;
            }
            return obj;
        }

        private LpObject GetDifferenceOfLpObject(LpObject oldLpObject, LpObject newLpObject)
        {
            // Signed differences per part, e.g. 130 to 80 with max 100 gives {-20,-30}.
            int normalLpDiff = newLpObject.NormalLp_ - oldLpObject.NormalLp_;
            int overLpDiff = newLpObject.OverLp_ - oldLpObject.OverLp_;
            return new LpObject(normalLpDiff, overLpDiff);
        }

        private float CorrectOutOfRange(float value, float minValue, float maxValue)
        {
            if (value < minValue)
            {
                return minValue;
            }
            else if (value > maxValue)
            {
                return maxValue;
            }
            else
            {
                return value;
            }
        }

        private AnimationDurationObject GetDurationFromDiffPreLpObject(LpObject diffPreLp, int maxLp)
        {
            AnimationDurationObject duration = default(AnimationDurationObject);

            // Durations use magnitudes, while the signs of the original differences decide below
            // which slider waits.
            LpObject absDiffPreLp = new LpObject(Math.Abs(diffPreLp.NormalLp_), Math.Abs(diffPreLp.OverLp_));

            int totalAbsDiffPreLp = absDiffPreLp.NormalLp_ + absDiffPreLp.OverLp_;
            DebugPlayerStatusBar(string.Format("[Diff] total:{0}, normal:{1}, over:{2}",
                                               totalAbsDiffPreLp, diffPreLp.NormalLp_, diffPreLp.OverLp_));

            // The share of the maximum that changed is taken as the total time in seconds and
            // clamped to the speed bounds, e.g. 50 of 100 gives 0.5 s and 10 of 100 becomes 0.3 s.
            float speed = (float)totalAbsDiffPreLp / (float)maxLp;
            speed = CorrectOutOfRange(speed, MinRecoverySpeed, MaxRecoverySpeed);

            // The total time is spread in proportion to each part's change. For example, 0.5 s
            // over 50 LP is 0.01 s per LP, so 20 normal and 30 over take 0.2 s and 0.3 s.
            float durationIncrement = speed / totalAbsDiffPreLp;
            duration.NormalDuration_ = absDiffPreLp.NormalLp_ * durationIncrement;
            duration.OverDuration_ = absDiffPreLp.OverLp_ * durationIncrement;
            DebugPlayerStatusBar(string.Format("[Seed] total:{0}, normal:{1}, over:{2} ,",
                                               speed, duration.NormalDuration_, duration.OverDuration_));

            // When both parts rise, the normal slider fills first and the over slider waits for
            // it. When both fall, the over slider drains first and the normal slider waits. In any
            // other case both start together with no delay.
            if (diffPreLp.NormalLp_ > 0 && diffPreLp.OverLp_ > 0)
            {
                duration.OverDelay_ = duration.NormalDuration_;
                duration.IsMoveOtherSlider_ = true;
            }
            else if (diffPreLp.NormalLp_ < 0 && diffPreLp.OverLp_ < 0)
            {
                duration.NormalDelay_ = duration.OverDuration_;
                duration.IsMoveOtherSlider_ = true;
            }
            return duration;
        }

        /// <summary>
        /// ステータスバーを囲むように表現されるエフェクトを再生
        /// </summary>
        public void StartRecoveryEffect()
        {
            if (!IsEnableStatusBar_)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Heal, null);
            EffectObject effect = CreateRecoveryEffect();

            if (GameManager.Instance_.CurrentSceneManagerRef_ != null)
            {
                // Places the effect under the current scene's panel when a scene manager exists,
                // then sets its scale to one and moves it to the bar's world position.
                effect.ParentObjct_.transform.parent = GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedTransform;
            }
            effect.ParentObjct_.transform.localScale = Vector3.one;
            effect.ParentObjct_.transform.position = transform.position;

            effect.ParentObjct_.SetActive(true);
            // The shine particle size follows the screen aspect, so the effect keeps its reach
            // around the bar on wider or narrower screens.
            effect.ShineEffect_.startSize = GetParticleScalingByAspect();
            // Destruction is scheduled immediately; the effect is not stored anywhere else.
            DeleteAfterEffectEnd(effect);
        }

        /// <summary>
        /// ステータスバーを囲むように表現されるエフェクトを作成
        /// </summary>
        /// <returns>エフェクトのObjectを含んだ構造体</returns>
        private EffectObject CreateRecoveryEffect()
        {
            EffectObject effect = default(EffectObject);
            // Each failed step logs an error and returns the struct, leaving the fields from that
            // step onward at their defaults.
            var prefab = Resources.Load(EffectRecoveryPath);
            if (prefab == null)
            {
                Debug.Log.Error("CreateRecoveryEffect Error: " + EffectRecoveryPath + " is not found.");
                return effect;
            }

            // Instantiate returns Object, so the cast yields null if the prefab is not a
            // GameObject, which the next check catches.
            var effectObj = Instantiate(prefab, Vector3.one, Quaternion.identity) as GameObject;
            if (effectObj == null)
            {
                Debug.Log.Error("CreateRecoveryEffect Error: effectObj is null.");
                return effect;
            }
            effect.ParentObjct_ = effectObj;

            var shineEffectObj = effectObj.transform.Find(ShineEffectName);
            if (shineEffectObj == null)
            {
                Debug.Log.Error("CreateRecoveryEffect Error: shineEffect is null.");
                return effect;
            }
            effect.ShineEffect_ = shineEffectObj.GetComponent<ParticleSystem>();

            var glitterEffectObj = effectObj.transform.Find(GlitterEffectName);
            if (glitterEffectObj == null)
            {
                Debug.Log.Error("CreateRecoveryEffect Error: glitterEffect is null.");
                return effect;
            }
            effect.GlitterEffect_ = glitterEffectObj.GetComponent<ParticleSystem>();

            return effect;
        }

        /// <summary>
        /// エフェクトを生成から削除までを行う
        /// </summary>
        /// <param name="effect">親オブジェクトと各パーティクルシステムがセットになった構造体</param>
        private void DeleteAfterEffectEnd(EffectObject effect)
        {
            float shineDuration = effect.ShineEffect_.duration;
            float shineStartLifeTime = effect.ShineEffect_.startLifetime;
            float glitterStartLifeTime = effect.GlitterEffect_.startLifetime;

            // The object lives for the shine system's duration plus both start lifetimes, e.g. 1.0
            // + 0.5 + 0.8 means destruction after 2.3 s.
            float effectLifeTimeTotal = shineDuration + shineStartLifeTime + glitterStartLifeTime;

            DebugPlayerStatusBar(string.Format(
                "shineDuration: {0} + shineLifeTime: {1} + glitterLifeTime: {2} = {3}",
                shineDuration, shineStartLifeTime, glitterStartLifeTime, effectLifeTimeTotal));

            Destroy(effect.ParentObjct_, effectLifeTimeTotal);
        }

        /// <summary>
        /// エフェクトの発生範囲が足りなくなる挙動があるため調整する
        /// </summary>
        /// <returns>Effect.startSizeの値</returns>
        private float GetParticleScalingByAspect()
        {
            // Scales 0.475 by the screen's aspect relative to 16:9, giving 0.475 at 16:9, about
            // 0.53 at 2:1 and about 0.36 at 4:3.
            float targetAspect = 16.0f / 9.0f;
            float screenAspect = (float)Screen.width / (float)Screen.height;
            DebugPlayerStatusBar(string.Concat("CommonUIManager Screen Width : ",
                          Screen.width, " Height: ", Screen.height));
            float widthScale = screenAspect / targetAspect;
            float scaling = 0.475f * widthScale;
            return scaling;
        }

        /// <summary>
        /// ステータスバーの回復に使う構造体
        /// 回復前と回復後のLPを判定して回復するかを判定する
        /// </summary>
        public struct LpManager
        {
            /// <summary>
            /// Standalone change detector for LP. Both fields start at the first value, and each
            /// call that sees a different LP shifts current into old and returns true once. Being a
            /// value type, it keeps its state only in the variable it is called on.
            /// </summary>
            private int cachedCurrentLp_;
            private int cachedOldLp_;

            public LpManager(int firstLp)
            {
                cachedCurrentLp_ = firstLp;
                cachedOldLp_ = firstLp;
            }

            public int CachedOldLp_ { get { return cachedOldLp_; } }

            public bool CheckForUpdateOfLp()
            {
                var playerInfo = DataManager.PlayerData.PlayerInfo;
                if (cachedCurrentLp_ == playerInfo.Lp)
                {
                    return false;
                }
                cachedOldLp_ = cachedCurrentLp_;
                cachedCurrentLp_ = playerInfo.Lp;
                return true;
            }
        }

        /// <summary>
        /// Holds an LP value split into the part up to the maximum and the part above it; it is
        /// also reused for signed differences between two splits.
        /// </summary>
        private struct LpObject
        {
            public int NormalLp_;
            public int OverLp_;

            public LpObject(int normalLp, int overLp)
            {
                this.NormalLp_ = normalLp;
                this.OverLp_ = overLp;
            }
        }

        private struct AnimationDurationObject
        {
            /// <summary>
            /// Durations and delays in seconds for each slider; IsMoveOtherSlider_ marks the
            /// chained case that switches the eases.
            /// </summary>
            public float NormalDuration_;
            public float OverDuration_;
            public float NormalDelay_;
            public float OverDelay_;
            public bool IsMoveOtherSlider_;
        }

        public enum ApiLpStatus
        {
            Recovery, //回復
            Consume   //消費
        }

        private struct EffectObject
        {
            /// <summary>
            /// CreateRecoveryEffect fills these in step by step, so later fields stay null if an
            /// earlier lookup failed.
            /// </summary>
            public GameObject ParentObjct_;
            public ParticleSystem ShineEffect_;
            public ParticleSystem GlitterEffect_;
        }

        /// <summary>
        /// The body is empty, so the diagnostic strings built for it produce no output.
        /// </summary>
        private void DebugPlayerStatusBar(string text)
        {
        }
    }
}
