/*
 * Shows touch feedback effects. On a single-finger press it plays one of three pooled tap effects
 * at the touch point, and while the press moves it places and plays a single drag effect under the
 * finger. OnAwake builds the pool and the drag effect as children of this object and wires their
 * stop callback, so each finished effect deactivates itself. Update reads Input every frame and
 * carries isMouseDown_, prevMouse_ and lastFingerId_ from one frame to the next. Enable and
 * Disable switch the whole object on and off.
 */
using UnityEngine;
namespace Valdezo.TapEffect
{
    /// <summary>
    /// タップマネージャ
    /// </summary>
    public class TapEffectLayerManager : TalsaRa.MonoBehaviourSingleton<TapEffectLayerManager>
    {
        [SerializeField]
        private GameObject TapEffectPrefab_;

        [SerializeField]
        private GameObject DrgEffectPrefab_;

        [SerializeField]
        private Camera camera_;

        private bool isMouseDown_;
        private Vector3 prevMouse_;
        private ShurikenController dragEffect_;
        private ShurikenController[] tapParticles_;
        private int tapParticleCount_;
        private int lastFingerId_;
        /// <summary>
        /// Size of the tap-effect ring buffer: at most three tap effects play at once, and a press
        /// that lands on a slot still playing is skipped.
        /// </summary>
        private static readonly int MAX_NUM_TAP_PARTICLES_ = 3;

        /// <summary>
        /// 有効
        /// </summary>
        public void Enable()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 無効
        /// </summary>
        public void Disable()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void OnAwake()
        {
            // The object is kept across scene loads, so the effects created below, which are
            // parented to it, persist along with it.
            DontDestroyOnLoad(gameObject);
            tapParticles_ = new ShurikenController[MAX_NUM_TAP_PARTICLES_];
            for(int i = 0; i < MAX_NUM_TAP_PARTICLES_; i++)
            {
                var tapEffect = Instantiate(TapEffectPrefab_);
                tapEffect.transform.SetParent(transform);
                var tapShuriken = tapEffect.GetComponent<ShurikenController>();
                // When an effect stops, OnEffectEnd deactivates it, so an inactive effect is one
                // that is free to reuse.
                tapShuriken.OnStopped_ = OnEffectEnd;
                tapShuriken.gameObject.SetActive(false);
                tapParticles_[i] = tapShuriken;
            }

            var dragEffectObj = Instantiate(DrgEffectPrefab_);
            dragEffect_ = dragEffectObj.GetComponent<ShurikenController>();
            dragEffect_.transform.SetParent(transform);
            dragEffect_.gameObject.SetActive(false);
            dragEffect_.OnStopped_ = OnEffectEnd;
        }


        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // 2本以上指が触れている場合エフェクトを生成しないよう対応
            if(Input.touchCount == 1)
            {
                // タッチダウン時にエフェクト再生
                if(Input.GetMouseButtonDown(0))
                {
                    isMouseDown_ = true;
                    var tap = GetTapParticle();
                    // If the next slot is still playing, Update returns at once, so this frame
                    // neither hides the drag effect nor runs the release and drag checks.
                    // isMouseDown_ stays true, though.
                    if(tap.IsPlaying_ == false)
                    {
                        tap.gameObject.SetActive(true);

                        // エフェクト発生位置を指定
                        var pos = camera_.ScreenToWorldPoint(Input.mousePosition);
                        // The depth is forced to 0, so every effect sits on the z = 0 plane.
                        pos.z = 0;
                        tap.transform.position = pos;
                        tap.Play();
                    }
                    else
                    {
                        return;
                    }
                    // A new press hides any drag effect left from the previous gesture. prevMouse_
                    // is set to the press point, so dragging starts only after the pointer moves.
                    dragEffect_.gameObject.SetActive(false);
                    prevMouse_ = Input.mousePosition;
                }

                // タッチアップ時に終了
                if(Input.GetMouseButtonUp(0))
                {
                    isMouseDown_ = false;
                }

                if(isMouseDown_ && prevMouse_ != Input.mousePosition)
                {
                    // When the touching finger changes, the drag effect is hidden first and then
                    // switched back on below, which restarts it at the new position.
                    if(lastFingerId_ != GetTouchOrMouseId())
                    {
                        dragEffect_.gameObject.SetActive(false);
                    }

                    // エフェクト発生位置を指定
                    var pos = camera_.ScreenToWorldPoint(Input.mousePosition);
                    pos.z = 0;
                    dragEffect_.transform.position = pos;

                    if(dragEffect_.gameObject.activeSelf == false)
                    {
                        // 指示したオブジェクトをアクティブにする
                        dragEffect_.gameObject.SetActive(true);
                    }
                    // エフェクト再生
                    if(dragEffect_.IsPlaying_ == false)
                    {
                        dragEffect_.Play();
                    }
                    prevMouse_ = Input.mousePosition;
                    lastFingerId_ = GetTouchOrMouseId();
                }
            }
        }

        /// <summary>
        /// Returns the fingerId of the first touch, or 0 when there are no touches, so mouse input
        /// always counts as the same id.
        /// </summary>
        private int GetTouchOrMouseId()
        {
            if(Input.touchCount > 0)
            {
                return Input.GetTouch(0).fingerId;
            }
            return 0;
        }

        /// <summary>
        /// エフェクト終了時コールバック
        /// </summary>
        /// <param name="shuriken">End shuriken.</param>
        private void OnEffectEnd(ShurikenController shuriken)
        {
            shuriken.gameObject.SetActive(false);
        }


        /// <summary>
        /// タップエフェクトを取得
        /// </summary>
        private ShurikenController GetTapParticle()
        {
            var ret = tapParticles_[tapParticleCount_];
            tapParticleCount_++;

            // Slots cycle 0, 1, 2, 0. After slot 2 is returned the counter goes to 3 and wraps to
            // 0.
            if(tapParticleCount_ >= MAX_NUM_TAP_PARTICLES_)
            {
                tapParticleCount_ = 0;
            }

            return ret;
        }
    }
}
