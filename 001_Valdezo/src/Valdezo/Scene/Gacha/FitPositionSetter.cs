/*
 * Shifts an NGUI object vertically to make up for a UIRoot whose active height differs from the
 * 1080 base, either in Awake or when SetToBottom or SetToTop is called. The shift is half the
 * height difference, applied relative to the current local position, so each call moves the object
 * again.
 */
using UnityEngine;

namespace Valdezo.Scene.Gacha
{
    public class FitPositionSetter : MonoBehaviour
    {
        //UIRootのデフォルト高さ
        private const float baseHight_ = 1080.0f;

        //自動で高さ調整をするか。falseにした場合、フィットメソッドを好きな時に呼ぶこととなる。
        [SerializeField][Header("取り付けたオブジェクトのAwake時に勝手に合わせるようにしたいならTRUE")]
        private bool isAwakeFit_ = true;

        //下にフィットさせるか
        [Header("下をベースに位置を調整したいならTRUE、上ならFALSE")]
        [SerializeField]
        private bool fitToBottom_ = true;

        // Use this for initialization
        private void Awake()
        {
            // With isAwakeFit_ false, nothing moves until SetToBottom or SetToTop is called from
            // elsewhere.
            if (isAwakeFit_ == false)
            {
                return;
            }

            if (fitToBottom_ == true)
            {
                SetToBottom();
            }
            else
            {
                SetToTop();

            }
        }

        /// <summary>
        /// オブジェクトの位置を下に合わせる
        /// </summary>
        public void SetToBottom()
        {
            //親オブジェクトから、UIRootを取得する
            UIRoot uiRoot = GetComponentInParent<UIRoot>();
            if (uiRoot != null)
            {
                //ベース部分の高さを差っ引く
                float adj = (uiRoot.activeHeight - baseHight_) / 2.0f;
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - adj, gameObject.transform.localPosition.z);
            }
            else
            {
                // Without a UIRoot ancestor, the position is left unchanged and only an error is
                // logged.
                Valdezo.Debug.Log.Error("親にUIRootがないため位置の調整ができません");
            }
        }

        /// <summary>
        /// オブジェクトの位置を上に合わせる
        /// </summary>
        public void SetToTop()
        {
            //親オブジェクトから、UIRootを取得する
            UIRoot uiRoot = GetComponentInParent<UIRoot>();
            if (uiRoot != null)
            {
                //ベース部分の高さを差っ引く
                float adj = (uiRoot.activeHeight - baseHight_) / 2.0f;
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + adj, gameObject.transform.localPosition.z);
            }
            else
            {
                Valdezo.Debug.Log.Error("親にUIRootがないため位置の調整ができません");
            }
        }
    }
}
