/*
 * Runs the in-game play screen by caching the game manager and its record, finding four child
 * components (Result, Combo, Score, IPower) by name under its transform, and passing setup,
 * per-frame update and clear calls on to them. ExecAwakeStart must run first, because
 * ExecAwakeEnd, ExecUpdate, GameClear and the fade methods use the fields it assigns. Fading works
 * through the alpha of the UIWidget on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// インゲームディスプレイそのもの
    /// </summary>
    public class InGamePlayDisplay : DisplayBase
    {
        #region メンバ変数

        protected InGameManagerBase inGameManager_; // インゲームマネージャー

        protected InGameRecord inGameRecord_; // インゲーム記録

        /// <summary>
        /// Fetched in ExecAwakeStart. ChangeUIAlpha and PlayFadeTweener both write its alpha.
        /// </summary>
        protected UIWidget widget_;

        #endregion

        #region プロパティ

        /// <summary>
        /// 結果
        /// </summary>
        public Result Result_ { get; protected set; }

        /// <summary>
        /// Combo数
        /// </summary>
        public Combo Combo_ { get; protected set; }

        /// <summary>
        /// スコア
        /// </summary>
        public Score Score_ { get; protected set; }

        /// <summary>
        /// 出力
        /// </summary>
        public IPower IPower_ { get; protected set; }

        #endregion

        #region プロテクテッドプロパティ

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.InGamePlay; }
        }

        #endregion

        #region パブリックメソッド

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // Activating this display frees the background texture. The other transition hooks do
            // nothing.
            Background_.UnloadBackgroundTexture();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {

        }

        /// <summary>
        /// [ 開始時に実行 ] 初期化
        /// </summary>
        /// <param name="inGameManager">インゲーム：基盤</param>
        public void ExecAwakeStart(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;

            inGameRecord_ = inGameManager.InGameRecord_;

            widget_ = this.GetComponent<UIWidget>();

            // Children are looked up by exact name, so renaming a child object in the scene breaks
            // this lookup.
            Result_ = InGameUtility.FindChild<Result>("Result", transform);
            Combo_ = InGameUtility.FindChild<Combo>("Combo", transform);
            Score_ = InGameUtility.FindChild<Score>("Score", transform);
            IPower_ = InGameUtility.FindChild<IPower>("IPower", transform);

            // Each child has its own setup method name, and all four receive the same manager.
            Result_.AwakeStart(inGameManager);
            Combo_.AwakeStart(inGameManager);
            Score_.ExecAwakeStart(inGameManager);
            IPower_.Initialize(inGameManager);
        }

        /// <summary>
        /// [ 開始時に実行 ] 初期化終了時
        /// </summary>
        public void ExecAwakeEnd()
        {
            // The end-of-setup phase calls IPower, then Score, then Result.
            IPower_.InitializeScoreGauge();

            Score_.OnAwakeEnd();

            Result_.AwakeEnd();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="deltaTime">経過時間</param>
        public void ExecUpdate(float deltaTime)
        {
            // Each frame updates IPower before Score, using the same deltaTime.
            IPower_.ExecUpdate(deltaTime);

            Score_.ExecUpdate(deltaTime);
        }
        #endregion

        #region  エフェクト関係

        public void ChangeUIAlpha(float alpha)
        {
            widget_.alpha = alpha;
        }

        public Tweener PlayFadeTweener(float alpha, float duration)
        {
            // Tweens the widget alpha from its current value to the target over duration. The
            // caller gets the Tweener so it can chain or kill it.
            return DOTween.To(() => widget_.alpha, x => widget_.alpha = x, alpha, duration);
        }

        #endregion

        #region Gameクリア時の処理　

        /// <summary>
        /// インゲーム終了時
        /// </summary>
        public void GameClear()
        {
            // On clear, only IPower is told. Score, Combo and Result are not called here.
            IPower_.GameClear();
        }

        #endregion
    }
}
