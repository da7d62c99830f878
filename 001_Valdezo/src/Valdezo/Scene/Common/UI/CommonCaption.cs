/*
 * Shows a caption label with an optional warning icon. SetWarning moves the icon sideways by 140
 * and shows or hides it according to enableWarning_, and SetDepth applies the configured depth to
 * both widgets.
 */
namespace Valdezo.Scene.Common.UI
{
    using UnityEngine;

    public class CommonCaption : MonoBehaviour
    {
        // 警告アイコンが有効の場合の表示位置オフセット
        private const int EnableOffset = 140;

        // キャプションのラベル
        [SerializeField]
        private UILabel captionLabel_ = null;

        // 警告アイコン用スプライト
        [SerializeField]
        private UISprite warningPict_ = null;

        // Depth
        [SerializeField]
        private int depth_ = 0;

        // 警告アイコンの有無(インスペクタから変更する際に用いる)
        [SerializeField]
        private bool enableWarning_ = false;

        /// <summary>
        /// キャプションラベル取得プロパティ
        /// </summary>
        public UILabel CaptionLabel
        {
            get
            {
                return this.captionLabel_;
            }
        }

        /// <summary>
        /// 警告アイコンが有効かを返却するプロパティ
        /// </summary>
        public bool EnableWarning
        {
            get
            {
                return this.enableWarning_;
            }
        }

        /// <summary>
        /// Depthの値を取得するプロパティ
        /// </summary>
        public int Depth
        {
            get
            {
                return this.depth_;
            }
        }

        /// <summary>
        /// 警告アイコンの表示処理
        /// </summary>
        public void SetWarning()
        {
            // ローカル座標を取得
            var localPosition = this.warningPict_.cachedTransform.localPosition;
            // Copies the icon's current local position; each call shifts from wherever the icon is
            // now, not from a fixed base.
            Vector3 pos = new Vector3(localPosition.x, this.warningPict_.cachedTransform.localPosition.y, this.warningPict_.cachedTransform.localPosition.z);

            // 警報フラグの有無に応じて座標を制御
            if (this.enableWarning_)
            {
                // Every call moves the icon again, so two calls with the warning on move x from 0
                // to 140 and then to 280.
                this.warningPict_.cachedTransform.localPosition = new Vector3(pos.x + EnableOffset, pos.y, pos.z);
            }
            else
            {
                this.warningPict_.cachedTransform.localPosition = new Vector3(pos.x - EnableOffset, pos.y, pos.z);
            }

            // The icon is hidden after being shifted left when the warning is off.
            this.warningPict_.gameObject.SetActive(this.enableWarning_);
        }

        /// <summary>
        /// キャプションラベルにテキストを設定
        /// </summary>
        /// <param name="newText">新しいテキスト</param>
        public void SetText(string newText)
        {
            this.captionLabel_.text = newText;
        }

        /// <summary>
        /// Depthの値を変更する
        /// </summary>
        public void SetDepth()
        {
            // The label and icon get the same depth, so their draw order is decided by NGUI rather
            // than by this value.
            this.captionLabel_.depth = this.depth_;
            this.warningPict_.depth = this.depth_;
        }
    }
}
