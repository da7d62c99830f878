using UnityEngine;

using UI = UnityEngine.UI;

namespace Valdezo.Scene.PreTitleScene
{
    /// <summary>
    /// タイトルより前にプリロード的なことを行うシーンを制御する。
    /// </summary>
    public class PreTitleScene : ValdezoSceneManagerBase
    {
        /// <summary>
        /// LanrorioLogoSceneへの遷移が開始されたか。
        /// </summary>
        public bool isLanrorioLogoSceneTransition_ { get; set; }
    }
}
