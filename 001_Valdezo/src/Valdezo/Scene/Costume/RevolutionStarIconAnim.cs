/*
 * Forwards ChangeColor to the assigned RevolutionStarAnimation, which recolors the star at its
 * stored level index.
 */
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// 限界突破演出専用
    /// </summary>
    public class RevolutionStarIconAnim : MonoBehaviour
    {
        [SerializeField]
        private RevolutionStarAnimation revolutionStarAnimation_ = null;

        // 色を変更
        public void ChangeColor()
        {
            revolutionStarAnimation_.ChangeColorAnimation();
        }

    }
}
