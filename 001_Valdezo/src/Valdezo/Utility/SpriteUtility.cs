using UnityEngine;

namespace Valdezo.Utility
{
    public class SpriteUtility : MonoBehaviour
    {
        /// <summary>
        /// SpriteのAlpha値を変える処理
        /// </summary>
        /// <param name="g"></param>
        /// <param name="alpha"></param>
        /// <returns></returns>
        public static bool ChangeAlpha(GameObject g, float alpha)
        {
            var spriteRenderer = g.GetComponent<SpriteRenderer>();
            if (spriteRenderer == null)
            {
                return false;
            }

            Color c = spriteRenderer.color;
            c.a = alpha;
            spriteRenderer.color = c;
            return true;
        }

        /// <summary>
        /// アルファ値を最大　=　1.０に変更する処理
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static bool AlphaMax(GameObject g)
        {
            return ChangeAlpha(g, 1.0f);
        }

        /// <summary>
        /// アルファ値を0に変更する処理
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static bool AlphaZero(GameObject g)
        {
            return ChangeAlpha(g, 0.0f);
        }

        /// <summary>
        /// Spriteの大きさを測る処理
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static Vector3 GetBound(GameObject g)
        {
            var spriteRenderer = g.GetComponent<SpriteRenderer>();
            if (spriteRenderer == null)
            {
                return Vector3.zero;
            }
            return spriteRenderer.bounds.size;
        }

        /// <summary>
        /// スプライト幅の呼び方
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static float GetBoundX(GameObject g)
        {
            return GetBound(g).x;
        }

        /// <summary>
        /// スプライト高さの呼び方
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static float GetBoundY(GameObject g)
        {
            return GetBound(g).y;
        }

        /// <summary>
        /// スプライト奥行きの呼び方
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public static float GetBoundZ(GameObject g)
        {
            return GetBound(g).z;
        }
    }
}
