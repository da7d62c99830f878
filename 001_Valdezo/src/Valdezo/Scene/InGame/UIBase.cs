/*
 * Base for in-game UI components that gives subclasses shared access to the game's managers and to
 * the current stage's score and combo targets. InitializeBase copies each manager reference from
 * the in-game manager. It must run before any target property or lookup is read, since these all
 * go through the cached music manager's MasterStage_. GetScoreTarget and GetComboTarget map a rank
 * to the matching property; for any other rank they log an error and return -9999.
 */
using Valdezo.Scene.DanceScene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// UI基底クラス
    /// </summary>
    public class UIBase : MonoBehaviour {

        // インゲームマネージャー
        protected InGameManagerBase inGameManager_;

        // インゲーム記録
        protected InGameRecord inGameRecord_;

        // ボタン管理マネージャ
        protected ButtonManagerBase buttonManager_;

        // 方向押しマネージャ
        protected DirectionManager directionManager_;

        // フィーバー管理マネージャ
        protected FeverManager feverManager_;

        // ノーツ管理マネージャ
        protected NoteManagerBase noteManager_;

        // ミュージック管理マネージャ
        protected MusicManager musicManager_;

        // ステージ管理マネージャ
        protected DanceScene.StageObject.StageManager stageManager_;

        //==============================
        // 基底メソッド
        //==============================

        /// <summary>
        /// スコア目標(C)
        /// </summary>
        protected virtual int ScoreTargetC_ {
            // The score targets are virtual, so a subclass can supply values other than the stage
            // master's; the combo targets are not virtual.
            get { return musicManager_.MasterStage_.scoreTargetC_;}
        }

        /// <summary>
        /// スコア目標(B)
        /// </summary>
        protected virtual int ScoreTargetB_ {
            get { return musicManager_.MasterStage_.scoreTargetB_;}
        }

        /// <summary>
        /// スコア目標(A)
        /// </summary>
        protected virtual int ScoreTargetA_ {
            get { return musicManager_.MasterStage_.scoreTargetA_;}
        }

        /// <summary>
        /// スコア目標(S)
        /// </summary>
        protected virtual int ScoreTargetS_ {
            get { return musicManager_.MasterStage_.scoreTargetS_;} 
        }

        /// <summary>
        /// スコア目標(SS)
        /// </summary>
        protected virtual int ScoreTargetSS_ {
            get { return musicManager_.MasterStage_.scoreTargetSS_;}
        }

        /// <summary>
        /// コンボ目標(C)
        /// </summary>
        protected int ComboTargetC_ {
            get { return musicManager_.MasterStage_.comboTargetC_; }
        }

        /// <summary>
        /// コンボ目標(B)
        /// </summary>
        protected int ComboTargetB_ {
            get { return musicManager_.MasterStage_.comboTargetB_;}
        }

        /// <summary>
        /// コンボ目標(A)
        /// </summary>
        protected int ComboTargetA_ {
            get { return musicManager_.MasterStage_.comboTargetA_;}
        }

        /// <summary>
        /// コンボ目標(S)
        /// </summary>
        protected int ComboTargetS_ {
            get { return musicManager_.MasterStage_.comboTargetS_;}
        }

        /// <summary>
        /// 初期化(基底クラス)
        /// </summary>
        protected void InitializeBase(InGameManagerBase inGameManager) {
            inGameManager_ = inGameManager;
            // A null inGameManager throws here, after inGameManager_ is set but before any other
            // manager is set.
            inGameRecord_ = inGameManager.InGameRecord_;
            buttonManager_ = inGameManager.ButtonManager_;
            directionManager_ = inGameManager.DirectionManager_;
            feverManager_ = inGameManager.FeverManager_;
            noteManager_ = inGameManager.NoteManager_;
            musicManager_ = inGameManager.MusicManager_;
            // Each reference is read once here, so if one of these properties later returns a
            // different object, this UI keeps the old one.
            stageManager_ = inGameManager.StageManager_;
        }

        /// <summary>
        /// スコア目標取得
        /// </summary>
        /// <returns>The score target.</returns>
        protected int GetScoreTarget(ScoreRank scoreRank) {
            // This lookup goes through the virtual properties, so a subclass override changes the
            // result; for example, ScoreRank.S returns whatever ScoreTargetS_ yields.
            switch (scoreRank) {
            case ScoreRank.C:
                return ScoreTargetC_;
            case ScoreRank.B:
                return ScoreTargetB_;
            case ScoreRank.A:
                return ScoreTargetA_;
            case ScoreRank.S:
                return ScoreTargetS_;
            case ScoreRank.SS:
                return ScoreTargetSS_;
            default:
                Debug.Log.Error("ERROR");
                break;
            }
            // Reached only for a rank with no case above, after the error log.
            return -9999;
        }

        /// <summary>
        /// コンボ目標取得
        /// </summary>
        protected int GetComboTarget(ComboRank comboRank) {
            // This switch has no SS case, so only C, B, A and S give a target; any other value
            // falls to the default, logs an error and returns -9999.
            switch (comboRank) {
            case ComboRank.C:
                return ComboTargetC_;
            case ComboRank.B:
                return ComboTargetB_;
            case ComboRank.A:
                return ComboTargetA_;
            case ComboRank.S:
                return ComboTargetS_;
            default:
                Debug.Log.Error("ERROR");
                break;
            }
            return -9999;
        }
    }
}
