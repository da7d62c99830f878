/*
 * Manages the camera behind an avatar render texture. It switches the field of view between a
 * default and a narrower page setting, scaling the camera distance to match, and maps NGUI panel
 * positions onto the camera's view plane. For gacha sequences, a load coroutine resolves camera
 * ids, has an OutGameCameraLoader component load three height variants per camera plus a Taiki
 * set, and attaches the camera to a Taiki variant. ChangeCamera then moves the camera between
 * variants, and motion-end callbacks report back through onGachaChangeCameraAction_.
 * ReleaseAvatarObject undoes the parenting and removes the loader before the base release.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader;

namespace Valdezo.AvatarRenderTexture
{
    /// <summary>
    /// アバターのレンダーテクスチャのカメラをまとめるコンポーネント
    /// </summary>
    public class AvatarCameraManager : BaseAvatarObjectManager<Transform>
    {
        /// <summary>カメラの初期値FOV</summary>
        public const float DefaultFOV = 30f;
        /// <summary>MyPageTopのFOV</summary>
        public const float MyPageTopFOV = 15f;

        /// <summary>レンダーテクスチャカメラ</summary>
        public Camera renderTexCamera_;
        /// <summary>
        /// Cache for the render camera's transform, filled on first read of
        /// RenderTexCameraTransform_.
        /// </summary>
        private Transform renderTexCameraTransform_;
        public Transform RenderTexCameraTransform_
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed transform as null, so the
                // cache refills after destruction; if renderTexCamera_ itself is unset, the access
                // below throws.
                if (renderTexCameraTransform_ == null)
                {
                    renderTexCameraTransform_ = renderTexCamera_.transform;
                }
                return renderTexCameraTransform_;
            }
        }
        /// <summary>
        /// The transform that is moved, rotated and reparented under loaded camera parts; Awake
        /// sets it from cameraGameObject_, and while it is null the FOV and camera-change methods
        /// throw on access.
        /// </summary>
        public Transform cameraTransform_ { get; set; }
        /// <summary>ガチャのカメラが行けない場合、フラグあげて残しておく</summary>
        public bool isTaikiMotion_ { get; private set; }
        /// <summary>現在再生中のカメラアニメーション</summary>
        public int currentPlayIndex_ { get; private set; }
        /// <summary>ガチャカメラの切り替えを通知する</summary>
        public Action<int> onGachaChangeCameraAction_ { get; set; }
        /// <summary><see cref="errorAction_"/></summary>
        public Action<string, AssetBundleLoadError> errorAction_ { get; set; }
        /// <summary>カメラがロードし終わっているか</summary>
        public bool isReady_ { get; private set; }

        /// <summary>カメラの種類</summary>
        public enum CameraTypeEnum
        {
            None = 0,
            /// <summary>頭のカメラ</summary>
            Head = 1,
            /// <summary>身体全体のカメラ</summary>
            Body = 2,
            /// <summary>下半身メインのカメラ</summary>
            Shoe = 3,
            /// <summary>全己己灰己カメラ</summary>
            Taiki = 4,
        }

        /// <summary>カメラのオブジェクトの参照</summary>
        [SerializeField]
        private GameObject cameraParent0_;

        /// <summary>
        /// Its transform is the one Awake stores in cameraTransform_, and ReleaseAvatarObject puts
        /// it back under cameraParent0_.
        /// </summary>
        public GameObject cameraGameObject_;
        
        /// <summary>Mayaから出てきたカメラのローダー親</summary>
        private OutGameCameraLoader outGameCameraLoader_;
        /// <summary>
        /// The one converter left enabled after a load or camera change; the previous one is
        /// disabled before another is chosen.
        /// </summary>
        private MayaCameraConverter currentGachaCameraMayaCameraConverter_;

        private readonly float Radian_ = Mathf.Deg2Rad;
        /// <summary>
        /// Factor applied to the camera's local z when entering the 15° setting: tan(15°)/tan(7.5°)
        /// ≈ 0.2679/0.1317 ≈ 2.03.
        /// </summary>
        private readonly float MyPageTopBias_;
        /// <summary>
        /// Exact reciprocal of MyPageTopBias_ (≈ 0.491), so entering and then leaving the 15°
        /// setting returns z to its starting value.
        /// </summary>
        private readonly float MypageToOtherBias_;

        public AvatarCameraManager()
        {
            // Both factors depend only on constants, so they are computed once per instance here.
            MyPageTopBias_ = Mathf.Tan(MyPageTopFOV * Radian_) / Mathf.Tan(MyPageTopFOV * 0.5f * Radian_);
            MypageToOtherBias_ = Mathf.Tan(MyPageTopFOV * 0.5f * Radian_) / Mathf.Tan(MyPageTopFOV * Radian_);
        }

        /// <summary>
        /// カメラの設定をデフォルトに戻す
        /// </summary>
        public void ReSetDefaultFOVSetting()
        {
            if (renderTexCamera_ == null)
            {
                Valdezo.Debug.Log.Warning("AvatarCamera is NULL");
                return;
            }
            var fieldOfView = renderTexCamera_.fieldOfView;
            // Returning when the FOV is already the default keeps z from being scaled down a
            // second time on repeated calls.
            if (fieldOfView == DefaultFOV)
            {
                return;
            }
            var localPosition = cameraTransform_.localPosition;
            // The same factor is applied whatever the current non-default FOV is, so the restored
            // distance matches only when the previous setting came from SetMyPageTopFOVSetting.
            localPosition.z *= MypageToOtherBias_;
            cameraTransform_.localPosition = localPosition;
            renderTexCamera_.fieldOfView = DefaultFOV;
        }

        /// <summary>
        /// カメラの設定をマイページTop用に変更
        /// </summary>
        public void SetMyPageTopFOVSetting()
        {
            // No current-FOV check is made here, so each call multiplies z by about 2.03 again;
            // callers pair it with ReSetDefaultFOVSetting.
            var localPosition = cameraTransform_.localPosition;
            localPosition.z *= MyPageTopBias_;
            cameraTransform_.localPosition = localPosition;
            renderTexCamera_.fieldOfView = MyPageTopFOV;
        }

        /// <summary>
        /// NGUIのワールド座標をカメラのワールド座標に変換
        /// </summary>
        /// <param name="fullScreenPanel">カメラを含む画面サイズのNGUIパネル</param>
        /// <param name="nguiWorldPosition">変換するNGUIワールド座標</param>
        /// <param name="uiCameraZ">UIカメラのZ座標</param>
        /// <returns>変換後のワールド座標</returns>
        public Vector3 ChangeNGUIWorldPositionToAvatarWorldPosition(UIPanel fullScreenPanel, Vector3 nguiWorldPosition, float uiCameraZ)
        {
            // 座標を -1～1に正規化
            var corners = fullScreenPanel.localCorners;
            // Corners 0 and 2 are the panel's opposite corners, so these are half the panel's
            // width and height, used to normalise the position to -1..1.
            var half_width = (corners[2].x - corners[0].x) * 0.5f;
            var half_height = (corners[2].y - corners[0].y) * 0.5f;

            var X = nguiWorldPosition.x / half_width;
            var Y = nguiWorldPosition.y / half_height;
            X = -X; // カメラ位置が上下逆さまにあるので、左右も逆にする

            // 正規化した座標を、レンダーテクスチャのカメラの視錐体に照らし合わせて XY スケールを求め 3D 座標を算出
            float halfFOV = renderTexCamera_.fieldOfView * Mathf.PI / 180.0f * 0.5f;

            // Half-height of the view frustum at distance uiCameraZ. Example: FOV 30, uiCameraZ 10
            // gives 10 × tan(15°) ≈ 2.68; a panel of 1280×720 and a position (320, 180) give X =
            // -0.5 and Y = 0.5, so x ≈ 1.34 and, with aspect 16/9, y ≈ -2.38.
            var topEdge = uiCameraZ * Mathf.Tan(halfFOV);
            var x = topEdge * Y;
            var rightEdge = renderTexCamera_.aspect * topEdge;
            var y = rightEdge * X;

            // The local x holds the vertical and y the horizontal result, so they are swapped back
            // into (horizontal, vertical, 0) here.
            return new Vector3(y, x, 0.0f);
        }

        /// <summary>
        /// コンポーネントのみに参照がある場合、参照をセットする処理
        /// </summary>
        void Awake()
        {
            // Only when no parent was serialized is the child named "cameraParent0" looked up and
            // registered under key 0 of the base dictionary; a serialized parent is not added
            // here.
            if(cameraParent0_ == null)
            {
                var target = transform.FindChild("cameraParent0");
                if (target != null)
                {
                    objectDictionary_.Add(0, target);
                }
            }
            if(cameraGameObject_ != null)
            {
                cameraTransform_ = cameraGameObject_.transform;
            }
        }

        /// <summary>
        /// リソースの解放を行う（オブジェクトは除く）
        /// </summary>
        /// <param name="index">リソースの解放を行うディクショナリのキー。</param>
        public override void ReleaseAvatarObject(Int32 index = -1)
        {
            currentGachaCameraMayaCameraConverter_ = null;
            // The FOV is reset without scaling z, unlike ReSetDefaultFOVSetting.
            renderTexCamera_.fieldOfView = AvatarCameraManager.DefaultFOV ;

            // 今までのオブジェクトをデストロイ
            cameraParent0_.transform.SetParent(transform, true);
            // The camera may be parented under loaded part objects at this point; moving it back
            // under cameraParent0_ (keeping world pose) first keeps it out of those hierarchies
            // before the loader is destroyed and the base release runs. cameraParent0_ and
            // cameraGameObject_ must both be assigned here.
            cameraGameObject_.transform.SetParent(cameraParent0_.transform, true);
            cameraGameObject_.transform.localScale = Vector3.one;
            // Destroying the component forces the next load to add a fresh loader.
            Destroy(outGameCameraLoader_);
            outGameCameraLoader_ = null;

            base.ReleaseAvatarObject(index);
        }

        /// <summary>
        /// カットインなしで、CamerIdのリストからカメラの一覧を取得して読み込む
        /// </summary>
        /// <param name="cameraIdList">カメラの一覧を取得するリスト</param>
        /// <param name="taikiCameraId">全己己灰己で再生するカメラアニメーション</param>
        public IEnumerator LoadCameraObjects(List<int> cameraIdList, int taikiCameraId)
        {
            List<OutGameCameraInfomation> cameraInfoList = new List<OutGameCameraInfomation>();
            var cameraIdListCount = cameraIdList.Count;
            // Ids not found in the container are skipped, so later indices count only found ids:
            // ids [5, 7, 9] with 7 missing make index 1 refer to id 9.
            for (int index = 0; index < cameraIdListCount; ++index)
            {
                OutGameCameraInfomation temp = default(OutGameCameraInfomation);
                var isSuccess = OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(cameraIdList[index], out temp);
                if (isSuccess)
                {
                    cameraInfoList.Add(temp);
                }
            }

            OutGameCameraInfomation taikiInfo = default(OutGameCameraInfomation);
            var isTaikiLoadSuccess = OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(taikiCameraId, out taikiInfo);

            // Loading goes ahead only if the Taiki id resolves and at least one camera id does;
            // otherwise nothing is loaded and isReady_ stays false.
            if (isTaikiLoadSuccess && 0 < cameraInfoList.Count)
            {
                yield return StartCoroutine(LoadCameraObjects(cameraInfoList, taikiInfo));
            }
            else
            {
                Valdezo.Debug.Log.Error("GachaCameraLoad Fail All");
                yield break;
            }
        }

        /// <summary>
        /// カメラモデルの読み込み (ガチャのカットイン用)
        /// </summary>
        /// <param name="cameraInfoList">カメラの情報のリスト</param>
        /// <param name="taikiCameraInfo">全己己灰己で再生するカメラの情報</param>
        /// <returns>実行を待つ</returns>
        public IEnumerator LoadCameraObjects(List<OutGameCameraInfomation> cameraInfoList, OutGameCameraInfomation taikiCameraInfo)
        {
            // The loader component is added once and reused for later loads until
            // ReleaseAvatarObject destroys it.
            if (outGameCameraLoader_ == null)
            {
                outGameCameraLoader_ = gameObject.AddComponent<OutGameCameraLoader>();
            }
            // カメラにモーションを流し込む
            outGameCameraLoader_.targetCamera_ = renderTexCamera_;
            outGameCameraLoader_.Initialize(errorAction_, null);
            yield return StartCoroutine(outGameCameraLoader_.LoadGachaCameraObject(cameraInfoList, taikiCameraInfo ));

            // On a loader error the coroutine ends before any object is reparented or made ready.
            if(outGameCameraLoader_.GetError() != AssetBundleLoadError.None)
            {
                Valdezo.Debug.Log.Error("OutGameのカメラの読み込みに失敗しました");
                yield break;
            }

            // ロードに成功したときの処理
            var cameraListCount = outGameCameraLoader_.loadedMayaCameraConverterArrayList_.Count;
            for(int index = 0; index < cameraListCount; ++index)
            {
                // Each loaded row is read as three height variants, indexed 0 to 2 as
                // GetHeightTypeIndex returns; every row needs at least three entries.
                for(int innerIndex = 0; innerIndex < 3; ++innerIndex)
                {
                    var converter = outGameCameraLoader_.loadedMayaCameraConverterArrayList_[index][innerIndex];
                    if(converter == null)
                    {
                        // A missing converter also leaves its game object where the loader put it.
                        continue;
                    }
                    converter.endCameraMotionAction_ = () => OnCameraMotionEndAction();
                    // Loaded parts are moved under this object keeping their world pose, and their
                    // converters are disabled so that no motion plays until one is chosen.
                    outGameCameraLoader_.loadedGameObjectArrayList_[index][innerIndex].transform.SetParent(gameObject.transform, true);
                    converter.enabled = false;
                }
            }

            for (int index = 0; index < 3; ++index)
            {
                // Only the first Taiki row is used, with the same three height variants.
                if (outGameCameraLoader_.taikiMayaCameraConverterArrayList_[0][index] == null)
                {
                    continue;
                }
                outGameCameraLoader_.taikiMayaCameraConverterArrayList_[0][index].endCameraMotionAction_ = () => OnCameraMotionEndAction();
                outGameCameraLoader_.taikiPartObjectArrayList_[0][index].transform.SetParent(this.gameObject.transform, true);
                outGameCameraLoader_.taikiMayaCameraConverterArrayList_[0][index].enabled = false;
            }
            // The first Taiki variant is where the camera starts, so loading fails here if it is
            // missing.
            if (outGameCameraLoader_.taikiPartObjectArrayList_[0][0] == null)
            {
                Valdezo.Debug.Log.Error("OutGameのカメラの読み込みに失敗しました");
                yield break;
            }
            

            isTaikiMotion_ = true;
            currentPlayIndex_ = -1;
            // Parenting with worldPositionStays false and then zeroing the local position with a
            // fixed 270° yaw puts the camera exactly on the part's origin in the orientation the
            // motion expects.
            cameraTransform_.SetParent(outGameCameraLoader_.taikiPartObjectArrayList_[0][0].transform, false);
            cameraTransform_.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
            cameraTransform_.localPosition = Vector3.zero;
            outGameCameraLoader_.taikiAnimatorArrayList_[0][0].SetTrigger("Start");
            
            // The start always uses height variant 0, whatever the body height type.
            currentGachaCameraMayaCameraConverter_ = outGameCameraLoader_.taikiMayaCameraConverterArrayList_[0][0];
            currentGachaCameraMayaCameraConverter_.enabled = true;
            // isReady_ turns true only when every step above succeeded.
            isReady_ = true;
        }

        /// <summary>
        /// Index[n]から、ガチャの内容を指すスクリプト系に置き換える
        /// </summary>
        /// <param name="index">前郷子己・獲得郷子己の何番目か</param>
        /// <param name="bodyHeightType">値の分布 対象になる彡己 どのゲゐムでも共通</param>
        public void ChangeCamera(int index, BodyHeightType bodyHeightType)
        {
            if (outGameCameraLoader_ == null)
            {
                Valdezo.Debug.Log.Error("CameraLoader is NULL. Are you sure? Does not Load Camera");
                return;
            }
            var heightTypeIndex = GetHeightTypeIndex(bodyHeightType);
            // A negative index selects the Taiki camera and skips the row length check, but it
            // still needs a non-null loaded list.
            if(outGameCameraLoader_.loadedGameObjectArrayList_ == null || outGameCameraLoader_.loadedGameObjectArrayList_.Count <= index || (0 <= index && outGameCameraLoader_.loadedGameObjectArrayList_[index].Length < 3))
            {
                Valdezo.Debug.Log.Error("load Object Error AccessIndex: " + index);
                return;
            }
            if(currentGachaCameraMayaCameraConverter_ != null)
            {
                currentGachaCameraMayaCameraConverter_.enabled = false;
            }
            // Taiki branch: the converter is taken from the part with GetComponent, and no change
            // notification is sent.
            if(index < 0)
            {
                isTaikiMotion_ = true;
                currentPlayIndex_ = -1;
                currentGachaCameraMayaCameraConverter_ = outGameCameraLoader_.taikiPartObjectArrayList_[0][heightTypeIndex].GetComponent<MayaCameraConverter>();
                if (currentGachaCameraMayaCameraConverter_ != null)
                {
                    currentGachaCameraMayaCameraConverter_.enabled = true;
                }
                
                cameraTransform_.SetParent(outGameCameraLoader_.taikiPartObjectArrayList_[0][heightTypeIndex].transform, false);
                cameraTransform_.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
                cameraTransform_.localPosition = Vector3.zero;
                outGameCameraLoader_.taikiAnimatorArrayList_[0][heightTypeIndex].SetTrigger("Start");
                return;
            }
            isTaikiMotion_ = false;
            // A null converter is tolerated; the camera is still attached and the animator
            // triggered.
            currentGachaCameraMayaCameraConverter_ = outGameCameraLoader_.loadedMayaCameraConverterArrayList_[index][heightTypeIndex];
            if (currentGachaCameraMayaCameraConverter_ != null)
            {
                currentGachaCameraMayaCameraConverter_.enabled = true;
            }
            cameraTransform_.SetParent(outGameCameraLoader_.loadedGameObjectArrayList_[index][heightTypeIndex].transform, false);
            cameraTransform_.localRotation = Quaternion.Euler(new Vector3(0f, 270f, 0f));
            cameraTransform_.localPosition = Vector3.zero;
            outGameCameraLoader_.loadedAnimatorArrayList_[index][heightTypeIndex].SetTrigger("Start");
            if (onGachaChangeCameraAction_ != null)
            {
                // Runs before currentPlayIndex_ is updated, so the callback still sees the
                // previous index.
                onGachaChangeCameraAction_(index);
            }

            currentPlayIndex_ = index;

        }

        /// <summary>
        /// カメラが終わる度によばれるAction
        /// </summary>
        private void OnCameraMotionEndAction()
        {
            // Called by every hooked converter when its motion ends. In Taiki mode the current
            // index is reported again, which is -1 after a load or ChangeCamera(-1). After a
            // numbered camera ends, the mode flips back to Taiki and -1 is reported once.
            if (isTaikiMotion_)
            {
                if (onGachaChangeCameraAction_ != null)
                {
                    onGachaChangeCameraAction_(currentPlayIndex_);
                }
            }
            else
            {
                isTaikiMotion_ = true;
                if (onGachaChangeCameraAction_ != null)
                {
                    onGachaChangeCameraAction_(-1);
                }
            }
        }

        /// <summary>
        /// 高さの種類をインデックスに変換
        /// </summary>
        /// <param name="heightType">高さの種類（WearHeightObject類に渡す値）</param>
        /// <returns></returns>
        private int GetHeightTypeIndex(BodyHeightType heightType)
        {
            // Maps the height type to one of the three loaded variants: First to 0, Fifth to 2,
            // and every other value, including unlisted ones, to 1.
            switch (heightType)
            {
                case BodyHeightType.First: return 0;
                case BodyHeightType.Fifth: return 2;
                default: return 1;
            }
        }
    }
}
