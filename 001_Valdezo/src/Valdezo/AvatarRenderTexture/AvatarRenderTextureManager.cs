/*
 * Provides one persistent manager, created from a Resources prefab on first access, that renders
 * the avatars through a camera into a render texture shown on an NGUI UITexture. OnDisplayActive
 * binds the widget and moves the avatar root to match it, and OnDisplayDeactive unbinds the widget
 * and disables the camera. Each frame after all avatars and the camera report ready, Update
 * projects the avatars' combined bounds into the camera viewport. It crops the widget's UVs and
 * resizes the widget to that rectangle, so only the area around the avatars is drawn. The same
 * rectangle drives PNG saving, and a raycast through the camera reports which avatar collider was
 * touched.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.NGUIExtendTools;
using Valdezo.AvatarRenderTexture;

namespace Valdezo.AvatarRenderTexture
{
    public class AvatarRenderTextureManager : MonoBehaviour
    {
        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        private static AvatarRenderTextureManager instance_ = null;

        /// <summary>
        /// 表示する画像
        /// </summary>
        public RenderTexture renderTexture_ { get; private set; }

        /// <summary>
        /// レンダリングターゲットの矩形
        /// </summary>
        public Rect uvRect_ { get; private set; }

        /// <summary>
        /// UVの矩形を計算するか？
        /// </summary>
        public bool isCalculateRectangle_
        {
            get;
            set;
        }

        /// <summary>
        /// レンダリングターゲットのUIの本来の座標
        /// </summary>
        public Vector2 uiTextureOriginalPosition_
        {
            get;
            set;
        }

        /// <summary>
        /// 親コンポーネント
        /// </summary>
        [SerializeField]
        public AvatarParentManager avatarParentManager_;
        
        /// <summary>
        /// アバターカメラ
        /// </summary>
        [SerializeField]
        public AvatarCameraManager avatarCameraManger_;

        /// <summary>
        /// 表示するUITexture
        /// </summary>
        private UITexture targetUITexture_ = null;

        [SerializeField]
        private GameObject cameraParent0_;


        public static float SamplingRatio_ = 1f;

        public UITexture TargetUITexture
        {
            get
            {
                return targetUITexture_;
            }
            // Also points the widget at renderTexture_; a null value throws.
            set
            {
                targetUITexture_ = value;
                targetUITexture_.mainTexture = renderTexture_;
            }
        }

        private Transform cachedTransform = null;
        //＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public Transform CachedTransform
        {
            get
            {
                if (cachedTransform == null)
                {
                    cachedTransform = transform;
                }
                return cachedTransform;
            }
        }

        public float manualHeight_
        {
            get;
            set;
        }

        public float manualWidth_
        {
            get;
            set;
        }

        /// <summary>
        /// タッチを有効にするか？
        /// </summary>
        public bool isEnableTouch_
        {
            get;
            set;
        }

        private float nearClip = 0f;


        /// <summary>
        /// シングルトンアクセッサ
        /// </summary>
        public static AvatarRenderTextureManager Instance
        {
            // First access instantiates the prefab, keeps it across scene loads and calls
            // OnDisplayDeactive, so the camera starts disabled and no widget is bound.
            get
            {
                if (instance_ == null)
                {
                    var gameObject = (GameObject)Instantiate(Resources.Load<GameObject>("Prefab/AvatarRenderTexture/AvatarRenderTextureManager"));

                    instance_ = gameObject.GetComponent<AvatarRenderTextureManager>();

                    DontDestroyOnLoad(gameObject);

                    instance_.OnDisplayDeactive();
                }
                return instance_;
            }
        }

        /// <summary>
        /// 全面にあるか
        /// </summary>
        public void SetAvatarCameraEnable(bool enabled)
        {
            // Leaves the camera running. Disabling moves the near plane to 0.1 below the far
            // plane, so almost nothing lies inside the frustum, and enabling restores the near
            // plane cached in Start.
            if (enabled)
            {
                avatarCameraManger_.renderTexCamera_.nearClipPlane = nearClip;
            }
            else
            {
                avatarCameraManger_.renderTexCamera_.nearClipPlane = avatarCameraManger_.renderTexCamera_.farClipPlane - 0.1f;
            }
        }

        /// <summary>
        /// 非表示位になった
        /// </summary>
        public void OnDisplayDeactive()
        {
            // With no widget bound, Update skips the UV and rect work.
            targetUITexture_ = null;
            uiTextureOriginalPosition_ = Vector3.zero;

            avatarCameraManger_.renderTexCamera_.enabled = false;
        }

        /// <summary>
        /// ヘッダとかが遷移で破棄されたら一緒に破棄
        /// </summary>
        public void ReleaseAllObject()
        {
            avatarParentManager_.ReleaseAvatarObject(-1);
            avatarCameraManger_.ReleaseAvatarObject(-1);
        }

        /// <summary>
        /// 表示位置になった
        /// </summary>
        /// <param name="uiTexture">レンダリング結果を表示するUI</param>
        /// <param name="originalPosition">UIの親の座標にしたときのワールド座標</param>
        public void OnDisplayActive(UITexture uiTexture, Vector2 originalPosition)
        {
            // The widget is disabled here and this method does not re-enable it.
            TargetUITexture = uiTexture;
            uiTexture.enabled = false;

            uiTexture.cachedTransform.localPosition = new Vector3(originalPosition.x, originalPosition.y);
            uiTextureOriginalPosition_ = originalPosition;
            
            // レンダリングターゲットの矩形計算可能に変更
            avatarCameraManger_.renderTexCamera_.enabled = true;

            manualHeight_ = ManualHeightUtility.ManualHeight_;
            manualWidth_ = ManualHeightUtility.ManualWidth_;

            // 座標を設れたUIの位置に変更
            var position = new Vector3(originalPosition.x, originalPosition.y, 0f);

            // Converts the widget's NGUI position into the avatars' world space so the rendered
            // avatars line up with the widget.
            position = avatarCameraManger_.ChangeNGUIWorldPositionToAvatarWorldPosition(CommonUIManager.Instance_.Panel_, position, 1.1f);

            avatarParentManager_.transform.localPosition = position;
        }

        /// <summary>
        /// Affects direct children only, not deeper descendants.
        /// </summary>
        public void SetChildActive(bool value)
        {
            var parent = transform;
            int count = parent.childCount;

            for (int i = 0; i < count; ++i)
            {
                var child = parent.GetChild(i);
                child.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// レンダリング結果を指定のパスに保存
        /// </summary>
        /// <param name="path"></param>
        public void SaveUITextureImage(string path)
        {
            uvRect_ = CalculateUV();

           
            // Pixel size of the cropped area, rounded to the nearest pixel. Example: 1024 × 0.4 =
            // 409.6, which becomes 410.
            int width = (int)((float)(renderTexture_.width * uvRect_.width) + 0.5f);
            int height =(int)((float)( renderTexture_.height * uvRect_.height) + 0.5f);
           
            Texture2D readTex = new Texture2D(width, height, TextureFormat.ARGB32, false);

            Rect readArea = new Rect(uvRect_.xMin * renderTexture_.width, uvRect_.yMin * renderTexture_.height, width, height);
            // Rendering once with the texture active ensures ReadPixels copies the current frame
            // from it.
            RenderTexture.active = renderTexture_;
            avatarCameraManger_.renderTexCamera_.Render();

            readTex.ReadPixels(readArea, 0, 0);
            readTex.Apply();
            byte[] bytes = readTex.EncodeToPNG();
            // The temporary texture is destroyed once its PNG bytes are taken.
            Destroy(readTex);
            Utility.FileUtility.WriteAllBytes(path, bytes, true);
        }


        private void Awake()
        {
            isCalculateRectangle_ = true;

            // A missing camera manager is only logged; Start and Update will then throw when they
            // use it.
            if (avatarCameraManger_ == null)
            {
                Log.Error("RenderTextureCamera is NULL");
                return;
            }
        }

        void Start()
        {
            // This value is restored when SetAvatarCameraEnable(true) is called.
            nearClip = avatarCameraManger_.renderTexCamera_.nearClipPlane;
        }

        void Update()
        {
            if (isCalculateRectangle_ == false)
            {
                return;
            }

            // If any avatar or the camera is not ready, the frame is skipped, leaving the previous
            // UVs and rect in place.
            foreach (var parent in avatarParentManager_)
            {
                if (parent.Value.isReady == false)
                {
                    return;
                }
            }

            {
                if (avatarCameraManger_.isReady_ == false)
                {
                    return;
                }
            }

            if (targetUITexture_ != null)
            {
                uvRect_ = CalculateUV();
                targetUITexture_.uvRect = uvRect_;

                float width = manualWidth_ * uvRect_.width;
                float height = manualHeight_ * uvRect_.height;

                // The rect is placed relative to the widget's centre. Example: width 720 with uv
                // xMin 0.25 and width 0.5 gives x = -180 + original x and width 360.
                targetUITexture_.SetRect((uvRect_.xMin - 0.5f) * manualWidth_ + uiTextureOriginalPosition_.x,
                    (uvRect_.yMin - 0.5f) * manualHeight_ + uiTextureOriginalPosition_.y, width, height);
            }
        }

        #region キャラクラの当たり判定の命中情報を取得する処理
        /// <summary>
        /// Casts through the render camera, so the position must be in that camera's screen space,
        /// and hits only this object's layer. It returns true for any collider hit, including when
        /// the callback throws, and false when nothing is hit or no AvatarParent is above the
        /// collider.
        /// </summary>
        public bool ExecuteRaycast(Vector2 screenPosition, System.Action<AvatarBoxColiderPart, int> onHitAction)
        {
            var ray = avatarCameraManger_.renderTexCamera_.ScreenPointToRay(screenPosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << gameObject.layer))
            {
                var t = hit.collider.transform;

                try
                {
                    AvatarParent parent = t.GetComponentInParent<AvatarParent>();

                    if (parent == null)
                    {
                        Log.Error("AvatarParent is not Found: " + t.name);
                        return false;
                    }

                    AvatarBoxColiderPart coliderPart = t.name.GetAvatarBoxColiderPart();

                    if (onHitAction != null)
                    {
                        onHitAction(coliderPart, parent.parentIndex_);
                    }
                }
                catch (System.Exception e)
                {
                    Log.Exception(e);
                    return true;
                }

                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 描画物を取り囲む正しい矩形を計算してUV座標を返す
        /// </summary>
        /// <returns></returns>
        private Rect CalculateUV()
        {
            // The extremes start inverted so the first avatar's bounds replace them.
            Vector3 maxPosition = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            Vector3 minPosition = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

            foreach (var parent1 in avatarParentManager_)
            {
                var bounds = parent1.Value.CalculateBounds();
                parent1.Value.SetMaxMin(bounds,  ref maxPosition, ref minPosition);
            }

            
            // Both corners are projected at the same depth so their viewport x and y are
            // comparable.
            minPosition.z = maxPosition.z;

            Vector3 max = avatarCameraManger_.renderTexCamera_.WorldToViewportPoint(maxPosition);
            Vector3 min = avatarCameraManger_.renderTexCamera_.WorldToViewportPoint(minPosition);

            Vector3 cache = max;
            // The swaps make max at least min on each axis. cache holds the original max, so the y
            // swap still sees the unswapped value.
            if (max.x <= min.x)
            {
                max.x = min.x;
                min.x = cache.x;
            }

            if (max.y <= min.y)
            {
                max.y = min.y;
                min.y = cache.y;
            }

            // Clamping keeps the rectangle inside the 0..1 viewport. Example: min (-0.1, 0.2) and
            // max (0.7, 1.3) give the rect x 0, y 0.2, width 0.7, height 0.8.
            max.x = max.x > 1f ? 1f : max.x;
            max.y = max.y > 1f ? 1f : max.y;

            min.x = min.x < 0f ? 0f : min.x;
            min.y = min.y < 0f ? 0f : min.y;

            Rect area = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
            return area;
        }
    }
}
