/*
 * Turns NGUI press and drag events on a box-collider widget into tap and long-tap calls on the
 * cells a subclass registers in Awake, and forwards the same events to a UIScrollView. A press
 * finds the cell under the pointer by converting the screen position into this panel's space and
 * then into the cell group's space. Release without any drag fires NormalTapAction, while holding
 * for one second fires LongTapAction instead. Update also calls the subclass's UpdateScrollBar
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.ScrollView
{
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(UIWidget))]
    public abstract class ValdezoSimpleDragPanelBase : MonoBehaviour 
    {
        [SerializeField]
        protected UIScrollView scrollView_;

        [SerializeField]
        protected UIWidget cellParentpanel_;

        private Camera mCamera_;
        private UIWidget mWidget_;
        private List<List<ValdezoActionCellBase>> cellGroupList_ = new List<List<ValdezoActionCellBase>>();
        protected List<List<ValdezoActionCellBase>> CellGroupList_ { get { return cellGroupList_; } }

        private readonly float LongPressJudgeSecond = 1f;

        // 押下中のセル ※長押しだとここに保持される
        private ValdezoActionCellBase beganTouchedCell_;
        // 長押し時間
        private float touchSecond_;
        // ロングタップの有効期限内かどうか
        private bool isEnabledRecognizeTap_;

        protected abstract void RegistCellGroupList();

        protected abstract void UpdateScrollBar();
        
        public UIWidget CachedWidget_
        {
            get
            {
                if (!mWidget_) { mWidget_ = GetComponent<UIWidget>(); }
                return mWidget_;
            }
        }

        public GameObject CachedGameObject_
        {
            get { return CachedWidget_.cachedGameObject; }
        }

        public Transform CachedTransform_
        {
            get { return CachedWidget_.cachedTransform; }
        }

        public Camera CachedCamera_
        {
            get
            {
                if (!mCamera_)
                {
                    // NGUI's lookup of the camera that renders this widget's layer; screen
                    // positions are converted through it.
                    mCamera_ = NGUITools.FindCameraForLayer(this.CachedGameObject_.layer);
                }

                return mCamera_;
            }
        }

        protected virtual void OnAwake() {}

        protected virtual void OnStart() {}

        protected virtual void OnUpdate() {}

        /// <summary>
        /// Camera and widget are set here first, so both are available by the time
        /// RegistCellGroupList and OnAwake run.
        /// </summary>
        void Awake()
        {
            // カメラ生成
            mCamera_ = NGUITools.FindCameraForLayer(this.CachedGameObject_.layer);

            // ウィジェット取得
            mWidget_ = GetComponent<UIWidget>();

            beganTouchedCell_ = null;

            RegistCellGroupList();

            OnAwake();
        }

        void Start()
        {
            OnStart();
        }
            
        void Update()
        {
            // ロングタップの処理
            if (beganTouchedCell_ && isEnabledRecognizeTap_)
            {
                // Time accumulates only while a cell is held and no drag or earlier long tap has
                // cancelled recognition; clearing the flag makes the long tap fire once and blocks
                // the normal tap on release.
                if (( touchSecond_ += Time.deltaTime ) >= LongPressJudgeSecond)
                {
                    // 長押し即座にアクション
                    beganTouchedCell_.LongTapAction();

                    // ノーマルタップ抑制
                    isEnabledRecognizeTap_ = false;
                }
            }

            // スクロールの更新処理
            UpdateScrollBar();

            OnUpdate();
        }


        void OnDrag(Vector2 delta)
        {
            // ノーマルタップを抑制
            isEnabledRecognizeTap_ = false;

            scrollView_.Drag();
        }

        void OnPress(bool isTouched)
        {
            if (isTouched)
            {
                // 押された瞬間に押したセルを取得
                beganTouchedCell_ = FindTouchedCell(ConvertPosOnDragPanel(Input.mousePosition));

                // 押したセルのタッチポジションを確定
                if (beganTouchedCell_ != null)
                {
                    // Stores where the press landed in the cell's own local space, taken at press
                    // time.
                    beganTouchedCell_.TouchPosOnCell_ = ConvertPosOnAnyPanel(beganTouchedCell_.CachedTransform_, Input.mousePosition);
                }
            }
            else
            {
                // ドラッグなしで押した場合ノーマルタップ扱い！！
                if (beganTouchedCell_ && isEnabledRecognizeTap_)
                {
                    beganTouchedCell_.NormalTapAction();
                }

                beganTouchedCell_ = null;
            }

            // Press arms tap recognition and release disarms it, so every tap needs a fresh press;
            // the hold timer restarts either way.
            isEnabledRecognizeTap_ = isTouched;

            // 押してる時間初期化
            touchSecond_ = 0f;

            // The scroll view receives every press and release too, whether or not a cell was hit.
            scrollView_.Press(isTouched);
        }

        /// <summary>
        /// タッチ中の場所から目的のセルを探す
        /// </summary>
        private ValdezoActionCellBase FindTouchedCell(Vector3 touchPosOnDragPanel)
        {
            // Removes the scroll panel's and the cell parent's offsets so the point is in the
            // cells' shared local space. Example: point (350, 0), scroll panel at (-200, 0) and
            // parent at (0, 0) give (550, 0), which hits a 700 by 100 cell at (500, 0) since 150
            // <= 550 <= 850 and -50 <= 0 <= 50.
            var posOnCellGroup = touchPosOnDragPanel - scrollView_.panel.cachedTransform.localPosition - cellParentpanel_.cachedTransform.localPosition;

            foreach (var cellList in CellGroupList_)
            {
                foreach (var cell in cellList)
                {
                    var tmpPos = cell.CachedTransform_.localPosition;
                    // Edges are inclusive, so on a shared border the cell listed first wins.
                    if (tmpPos.x - cell.Size_.x * 0.5f <= posOnCellGroup.x &&
                        tmpPos.x + cell.Size_.x * 0.5f >= posOnCellGroup.x)
                    {
                        if (tmpPos.y - cell.Size_.y * 0.5f <= posOnCellGroup.y &&
                            tmpPos.y + cell.Size_.y * 0.5f >= posOnCellGroup.y)
                        {
                            return cell;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// このパネルの座標系に変換する
        /// </summary>
        protected Vector3 ConvertPosOnDragPanel(Vector3 pos)
        {
            return this.ConvertPosOnAnyPanel(CachedWidget_.cachedTransform, pos);
        }
            
        /// <summary>
        /// パネルの座標系に変換する
        /// </summary>
        protected Vector3 ConvertPosOnAnyPanel(Transform panelTrans, Vector3 pos)
        {
            // Converts the screen position to world space through the camera, then into the given
            // transform's local space.
            return panelTrans.InverseTransformPoint(CachedCamera_.ScreenToWorldPoint(pos));
        }
    }
}
