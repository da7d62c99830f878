/*
 * Animates an experience gauge that can fill across several levels. Initialize sets the current
 * and maximum values; GetMaxExpList builds the per-level maxima; SetStockExpGauge stores pending
 * ("stock") experience and callbacks; StartStockAnimation then lets Update move experience from
 * stock into the bar each frame. When the bar fills, CountUp carries the surplus into the next
 * level's maximum and resumes, and when stock reaches zero the end callback runs through
 * AnimationComplete. SkipAnimation jumps straight to the final values. All of this state lives in
 * fields shared by Update, CountUp and the public setters, so the call order above matters.
 */
namespace Valdezo.Scene.Common.UI.ProgressBar {

    using System.Collections.Generic;
    using UniLinq;
    using Data;
    using Utility;

    public class PowerUpProgressBar : UnityEngine.MonoBehaviour {

        /// <summary>
        /// 進化ペットの情報を見た中で一番長いゲージアニメーションである進化カードの最大値に合わせたもの
        /// </summary>
        private const float MinRestraint_ = 70.0f;

        /// <summary>
        /// ゲージ飛ばすときに圧制かける為の定数
        /// </summary>
        private const float MaxRestraint_ = 200.0f;

        /// <summary>
        /// 圧制かかるパーセンテージ
        /// </summary>
        private const int easePercentage_ = 4;

        [UnityEngine.SerializeField]
        private UISprite currentBar_;

        [UnityEngine.SerializeField]
        private UISprite resultBar_;

        [UnityEngine.SerializeField]
        private UILabel expLabel_;

        [UnityEngine.SerializeField]
        private UILabel nextExpLabel_;

        [UnityEngine.SerializeField]
        private UISprite maxSprite_;

        [UnityEngine.SerializeField]
        private UnityEngine.AnimationCurve animationCurve_;

        private float currentExp_;
        private float maxExp_;
        private float stockExp_;
        private List<int> maxExpList_;
        private System.Action updateAction_;
        private System.Action endAction_;
        private bool isCostume_;
        private bool isStockAnim_;
        private bool isMaxLevel_;
        private bool isMaxLevelAnimation_;
        /// <summary>
        /// Only Initialize resets this, so a slowdown reached near the end of one level carries
        /// over after a CountUp rollover.
        /// </summary>
        private float restraint_;

        public bool IsStockAnim_ {
            get {
                return isStockAnim_;
            }
        }

        public bool IsMaxLevel_ {
            get {
                return isMaxLevel_;
            }
        }

        public bool IsMaxLevelAnimation_ {
            get {
                return isMaxLevelAnimation_;
            }
        }

        private void Update() {
            // Runs only while stock remains and the animation is switched on; StartStockAnimation,
            // CountUp and AnimationComplete flip isStockAnim_.
            if (stockExp_ > 0 && isStockAnim_) {
                var amount = GetMoveAmount();

                // The last step adds only what is left, so stock never goes below zero.
                if (stockExp_ - amount >= 0) {
                    stockExp_ = stockExp_ - amount;
                    currentExp_ = currentExp_ + amount;
                }
                else {
                    currentExp_ = currentExp_ + stockExp_;
                    stockExp_ = 0;
                }

                SetAmount((float)currentExp_ / (float)maxExp_);
                SetLabel(currentExp_);

                // カウントアップ処理
                if (UnityEngine.Mathf.Round(currentExp_) >= UnityEngine.Mathf.Round(maxExp_)) {
                    isStockAnim_ = false;
                    CountUp();
                }

                // ストック分の経験値をアニメーション終えたら、削除予定のカード一覧アニメーションに移行
                if (stockExp_ == 0 && endAction_ != null) {
                    AnimationComplete(endAction_);
                    endAction_ = null;
                }
            }
        }

        /// <summary>
        /// プログレスバー初期化
        /// </summary>
        /// <param name="currentExp">経験値の初期値</param>
        /// <param name="maxExp">経験値の最大値</param>
        /// <param name="beforeMaxExp">経験値の最大値</param>
        /// <param name="isMaxLevel">進化後、もしくは選択してない状態の強化の時</param>
        public void Initialize(int currentExp, int maxExp, int beforeMaxExp = 0, bool isMaxLevel = false) {
            // Resets all animation state, which also stops any stock animation still running.
            restraint_ = MinRestraint_;
            stockExp_ = 0;
            isStockAnim_ = false;
            isMaxLevel_ = isMaxLevel;
            currentExp_ = currentExp;
            maxExp_ = maxExp;
            isMaxLevelAnimation_ = false;

            if (isMaxLevel_) {
                // At max level the bar is drawn full, and the label shows beforeMaxExp over itself
                // with 0 left to go.
                SetAmount();
                SetLabel(beforeMaxExp, isMaxLevel);
            }
            else {
                SetAmount((float)currentExp / maxExp);
                SetLabel(currentExp);
            }

            SetMaxObject(isMaxLevel);
            // A stock of 0 leaves result at 0, so this empties the preview bar.
            SetResultAmount(0);
        }

        public void SetResultAmount(int stockExp) {
            // Guards the division below; maxExp_ is 0 before Initialize or when Initialize got a
            // max of 0.
            if (maxExp_ == 0) {
                return;
            }

            float result = 0;

            if (stockExp != 0) {
                // Preview of where the bar ends: current 30, stock 50, max 100 gives 0.8.
                result = currentExp_ + stockExp;
            }

            resultBar_.fillAmount = result / maxExp_;
        }

        /// <summary>
        /// ストック経験値を追加
        /// </summary>
        /// <param name="stockExp">増加させる経験値</param>
        /// <param name="currentLevel">経験値増加前まで強化したパワーアップカードのレベル</param>
        /// <param name="maxLevel">パワーアップカードの最大レベル</param>
        /// <param name="maxExpList">カード一覧</param>
        public void SetStockExpGauge(int stockExp, int currentLevel, int maxLevel, List<int> maxExpList, System.Action updateAction = null, System.Action endAction = null) {
            // Nothing is stored here; the gauge moves only after StartStockAnimation sets
            // isStockAnim_.
            if (maxExp_ == 0) {
                return;
            }

            // 進化ペットの場合は最大レベルなのでゲージは進まない
            if (isMaxLevel_) {
                isMaxLevelAnimation_ = true;
                AnimationComplete(endAction);
                return;
            }

            // 強化の場合 => 最大レベルに強化例 現在のレベル 6 maxlevel 6
            if (currentLevel == maxLevel && maxExpList.Count == 0) {
                SetAmount();
                SetLabel(GetBeforeLevelMaxExp(maxLevel, isCostume_), isMaxLevel_);
                isMaxLevelAnimation_ = true;
                AnimationComplete(endAction);
                return;
            }

            // Marks that this batch reaches max level, so CountUp stops on the last list entry
            // instead of wrapping again.
            if (currentLevel == maxLevel) {
                isMaxLevel_ = true;
            }

            // ストック経験値の保存
            maxExpList_ = new List<int>(maxExpList);
            updateAction_ = updateAction;
            endAction_ = endAction;
            stockExp_ = stockExp;
        }

        public void SkipAnimation(int currentExp, int maxExp, int beforeMaxExp = 0, bool isMaxLevel = false) {
            // Initialize zeroes stock and clears isStockAnim_, which stops Update before the
            // pending end callback runs.
            Initialize(currentExp, maxExp, beforeMaxExp, isMaxLevel);

            // endAction_ is cleared before it runs, so it cannot run again later.
            if (endAction_ != null) {
                var endAction = endAction_;
                endAction_ = null;
                endAction();
            }
        }

        public void StartStockAnimation() {
            isStockAnim_ = true;
        }

        public void StopStockAnimation() {
            isStockAnim_ = false;
        }

        /// <summary>
        /// 現在のレベルの一つ前の経験値の最大値が10だから、
        /// レベル2以降の場合だけ現在のレベルの１つ前の経験値を取得
        /// </summary>
        /// <param name="isCostume">カードor衣装</param>
        public int GetBeforeLevelMaxExp(int maxLevel, bool isCostume = false) {
            // Looks up the row for level maxLevel - 1, e.g. level 5 for maxLevel 6. It returns 0
            // when maxLevel is 1 or no row matches, and the first matching row wins.
            int beforeMaxExp = 0;
            int searchLevel = maxLevel - 1;

            if (isCostume && searchLevel != 0) {
                foreach (var mcl in DataManager.MasterData.MasterCostumeLevel) {
                    if (searchLevel == mcl.Costume_level) {
                        beforeMaxExp = mcl.Exp_max;
                        break;
                    }
                }
            }
            else if (!isCostume && searchLevel != 0) {
                foreach (var mpul in DataManager.MasterData.MasterCardLevel) {
                    if (searchLevel == mpul.Card_level) {
                        beforeMaxExp = mpul.Exp_max;
                        break;
                    }
                }
            }

            return beforeMaxExp;
        }

        /// <summary>
        /// ゲージ増加する為に各レベルごとの最大値を取得し、保存しておく
        /// </summary>
        public List<int> GetMaxExpList(int currentLevel, int levelUpCount, bool isCostume = false) {
            // Stored for the later SetStockExpGauge call, which uses it to pick the costume or
            // card table.
            isCostume_ = isCostume;
            var list = new List<int>();
            // Collects maxima for levels pastLevel+1 through currentLevel in ascending order, e.g.
            // current 5 with 2 level-ups gives levels 4 and 5. A levelUpCount of 0 returns an
            // empty list.
            int pastLevel = currentLevel - levelUpCount;

            if (isCostume) {
                var masterPowerUpLevels = from n in DataManager.MasterData.MasterCostumeLevel where n.Costume_level > pastLevel where n.Costume_level <= currentLevel orderby n.Costume_level select n;

                foreach (var power in masterPowerUpLevels) {
                    list.Add(power.Exp_max);
                }
            }
            else {
                var masterPowerUpLevels = from n in DataManager.MasterData.MasterCardLevel where n.Card_level > pastLevel where n.Card_level <= currentLevel orderby n.Card_level select n;

                foreach (var power in masterPowerUpLevels) {
                    list.Add(power.Exp_max);
                }
            }

            return list;
        }

        private void UpdateMaxExpGauge(int nextMaxExp) {
            maxExp_ = nextMaxExp;
            SetLabel(currentExp_);
        }

        private float GetMoveAmount() {
            // The step is computed before restraint_ changes, so a new restraint_ only takes
            // effect next frame.
            var amount = maxExp_ / restraint_;
            //圧が掛かるタイミングの計算
            if (stockExp_ < maxExp_ / easePercentage_) {
                // value runs from 0 to 1 as stock drains. With max 100 the threshold is 25; stock
                // 10 gives 1 - 10/25 = 0.6, and a curve value of 0.5 makes restraint_ 100, so the
                // next step is 1.0.
                float value = 1 - (stockExp_ / (maxExp_ / easePercentage_));
                restraint_ = animationCurve_.Evaluate(value) * MaxRestraint_;
                if (restraint_ < MinRestraint_) {
                    restraint_ = MinRestraint_;
                }
            }

            return amount;
        }

        private void SetLabel(float exp, bool isMaxLevel = false) {
            var maxExp = maxExp_;
            if (isMaxLevel) {
                // At max level the shown maximum equals exp, so the label reads "exp/exp" and the
                // remaining amount is 0.
                maxExp = exp;
            }
            expLabel_.text = UnityEngine.Mathf.Round(exp) + "/" + UnityEngine.Mathf.Round(maxExp);
            nextExpLabel_.text = Localization.Get("ForNextLevel") + UnityEngine.Mathf.Round(maxExp - exp).ToString();
        }

        /// <summary>
        /// プログレスバー更新
        /// </summary>
        /// <param name="amount">プログレスバーの長さ 1がMAXの長さ</param>
        private void SetAmount(float amount = 1) {
            currentBar_.fillAmount = amount;
        }

        private void SetMaxObject(bool isMaxLevel) {
            // Shows the MAX sprite in place of the remaining-exp label, or the other way round.
            maxSprite_.gameObject.SetActive(isMaxLevel);
            nextExpLabel_.gameObject.SetActive(!isMaxLevel);
        }

        /// <summary>
        /// 次の経験値の最大値を更新しアニメーション実行
        /// </summary>
        private void CountUp() {
            // 最大レベルに達した時は値を変えないようにする
            if (maxExpList_.Count == 1 && isMaxLevel_) {
                SetAmount();
                SetLabel(maxExp_);
                SetMaxObject(isMaxLevel_);

                if (updateAction_ != null) {
                    updateAction_();
                }

                if (endAction_ != null) {
                    AnimationComplete(endAction_);
                    endAction_ = null;
                }

                return;
            }

            // Carries the surplus into the next level: current 105 against max 100 leaves current
            // 5 under the next maximum.
            var restExp = currentExp_ - maxExp_;
            currentExp_ = 0;

            // Empties the bar for an instant; the next Update redraws it with the carried
            // experience.
            SetAmount(0);
            currentExp_ = currentExp_ + restExp;

            // With an empty list maxExp_ stays unchanged, so the next rollover uses the same
            // maximum again.
            if (maxExpList_.Count > 0) {
                UpdateMaxExpGauge(maxExpList_[0]);
                maxExpList_.RemoveAt(0);
            }

            if (updateAction_ != null) {
                updateAction_();
            }

            isStockAnim_ = true;
        }

        private void AnimationComplete(System.Action endAction = null) {
            // Stops Update's animation before the callback runs, so the callback can safely start
            // a new one.
            isStockAnim_ = false;

            if (endAction != null) {
                endAction();
            }
        }
    }
}
