/*
 * Result screen manager whose awake step only calls the base class OnAwake.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.GameResult
{
    /// <summary>
    /// ゲームリザルト画面のマネージャークラス
    /// </summary>
    public class GameResultScene : ValdezoSceneManagerBase
    {
        /// <summary>
        /// Awake時の処理
        /// </summary>
        protected override void OnAwake()
        {
            base.OnAwake();
        }
    }
}
