/*
 * Shows a numeric badge with a cap. A count of 0 or less hides the badge, a count up to the
 * maximum shows the number, and a larger count shows the maximum followed by a separate "+" label.
 * The maximum starts at 99 and changes only through the two-argument UpdateCount. After such a
 * change it stays in force for later one-argument calls.
 */
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// カウント、最大数オーバーフロー対応のバッジ用の汎用スクリプト.
    /// </summary>
    public class MenuCountBadge : MonoBehaviour
    {
        /// <summary>
        /// 最大数デフォルト値.
        /// </summary>
        public const int DefaultMaxCount = 99;

        /// <summary>
        /// バッジラベル.
        /// </summary>
        [Header("カウントラベル")]
        [SerializeField]
        private UILabel countLabel_ = null;

        /// <summary>
        /// カウンターが最大数を超過した場合に表示する ”+” 記号.
        /// </summary>
        [Header("最大数オーバーフロー時の ”+” 文字")]
        [SerializeField]
        private UILabel overPlusLabel_ = null;

        /// <summary>
        /// バッジの親.
        /// </summary>
        private GameObject parentObject_;

        /// <summary>
        /// バッジの親のTransform.
        /// </summary>
        private Transform parentTransform_;

        /// <summary>
        /// 最大値.（デフォルト値を設定）
        /// </summary>
        private int maxCount_ = DefaultMaxCount;

        /// <summary>
        /// バッジの親を返す.
        /// </summary>
        public GameObject ParentObject_
        {
            get
            {
                // ParentObject_ is this component's own GameObject, cached on first read, so
                // SetBadgeActive and UpdateCount switch off this script's object together with the
                // badge.
                if (parentObject_ == null)
                {
                    parentObject_ = gameObject;
                }

                return parentObject_;
            }
        }
        
        /// <summary>
        /// バッジの親のTransformを返す.
        /// </summary>
        public Transform ParentTransform_
        {
            get
            {
                // MenuPanelController moves badges through this Transform, so it refers to this
                // object's own position.
                if (parentTransform_ == null)
                {
                    parentTransform_ = transform;
                }

                return parentTransform_;
            }
        }

        /// <summary>
        /// バッジの表示非表示を切り替える処理.
        /// </summary>
        /// <param name="isActive">trueの場合、表示</param>
        public void SetBadgeActive(bool isActive)
        {
            ParentObject_.SetActive(isActive);
        }

        /// <summary>
        /// カウントを更新（最大数を更新する場合はこちらを使用）.
        /// </summary>
        /// <param name="currentCnt">カウント数</param>
        /// <param name="maxCnt">更新する最大数</param>
        public void UpdateCount(int currentCnt, int maxCnt)
        {
            // The new maximum is stored before the update, so it applies to this count and to
            // every later call.
            maxCount_ = maxCnt;
            UpdateCount(currentCnt);
        }

        /// <summary>
        /// カウントを更新.
        /// </summary>
        /// <param name="currentCnt">カウント数</param>
        public void UpdateCount(int currentCnt)
        {
            // nullチェック（実装漏れ回答）
            if (countLabel_ == null || overPlusLabel_ == null)
            {
                // With either label missing, the error is logged and the whole badge is hidden
                // without showing any count.
                Debug.Log.Error($"label is null. (parentObjName = {ParentObject_.name})");
                ParentObject_.SetActive(false);
                return;
            }

            // 数が有効値でない場合は非表示
            if (currentCnt <= 0)
            {
                // Zero and negative counts hide the badge but leave the label text at its last
                // value.
                ParentObject_.SetActive(false);
                return;
            }

            // 有効値の場合は表示
            ParentObject_.SetActive(true);

            // そのまま表示処理
            if (IsInMaxCountRange(currentCnt))
            {
                // In range: the plain number is shown and the "+" label is hidden.
                countLabel_.text = currentCnt.ToString();
                overPlusLabel_.cachedGameObject.SetActive(false);
            }
            // maxCount表示 + オーバーフロー記号表示
            else
            {
                // カウントラベル
                string labelText = maxCount_.ToString();

                // maxCountテキストの長さに応じて、 ”+” の表示スペースを確保する
                for (int i = 0; i < overPlusLabel_.text.Length; i++)
                {
                    labelText += " ";
                }

                countLabel_.text = labelText;
                overPlusLabel_.cachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 最大数以下かどうか.
        /// </summary>
        private bool IsInMaxCountRange(int count)
        {
            // The check is inclusive, so a count equal to the maximum, for example 99 with max 99,
            // shows as the plain number.
            return count <= maxCount_;
        }
    }
}
