/*
 * Shows a full-screen background image chosen by numeric id, loading it through a texture cache
 * and sizing it to cover this object's UIWidget. Two UITextures alternate: SetById reloads into
 * the current one, while SetByIdWithFade loads into the other one, fades it in over the old one
 * and then releases the old image. After a load, the image may be blurred, is resized to the
 * widget and is placed by EasyMoveDefaultPosition. The EasyMove methods pan the image in units of
 * the widget size, clamped to how far the texture overhangs the widget. EasyMoveTo and EasyMoveBy
 * report completion through an iTween message.
 */
using Valdezo.Common;
using Valdezo.Utility;
using System;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    [RequireComponent(typeof(UIWidget))]
    public sealed class Background : MonoBehaviour
    {
        private static readonly string KEY_OF_CACHE = "Background";	// テクスチャキャッシャに登録するキャッシュのキー
        private static readonly string BACKGROUND_TWEEN_NAME = "BackgroundTween";

        #region 変数
        /// <summary>
        /// Starts at 0; UnloadBackgroundTexture sets it to -1 and ClearTheID sets it to 0.
        /// </summary>
        private int targetIdNumber;
        private bool targetBlurEnable;

        [SerializeField]
        private UITexture texture0_;
        [SerializeField]
        private UITexture texture1_;

        /// <summary>
        /// Cross-fade tween of SetByIdWithFade; it is killed before a new fade starts and when this
        /// object is destroyed.
        /// </summary>
        private DG.Tweening.Tween fadeTween_;

        /// <summary>
        /// Tells which of the two textures is current; SwithCurrentTexture flips it.
        /// </summary>
        private bool useTexture0_;

        private UITexture currentTexture_;

        [SerializeField]
        private Camera backgroundCamera_;

        public Camera BackgroundCamera { get { return backgroundCamera_; } }

        /// <summary>
        /// Completion callback of the running EasyMoveTo or EasyMoveBy, run by
        /// OnCompleteEasyMoveTo.
        /// </summary>
        private System.Action easyMoveToCallback;

        /// <summary>
        /// True while an EasyMove tween started here is running, so TweenInitialize knows to stop
        /// it.
        /// </summary>
        private bool isMoveBackground;

        /// <summary>
        /// Last pan target in widget units, set by EasyMove, EasyMoveBy and
        /// EasyMoveDefaultPosition; EasyMoveBy adds to it, and EasyMoveTo leaves it unchanged.
        /// </summary>
        private Vector2 easyMovePosition = Vector2.zero;

        /// <summary>
        /// Handle of the pending cache load, used to stop that load before another one begins.
        /// </summary>
        private string loadQue = string.Empty;

        private GameObject go_ = null;
        private UnityEngine.GameObject Go_
        {
            get
            {
                if (!go_)
                {
                    go_ = gameObject;
                }
                return go_;
            }
        }

        private UIWidget mywidget = null;

        private UIWidget MyWidget
        {
            get
            {
                if (mywidget == null)
                {
                    mywidget = GetComponent<UIWidget>();
                }

                return mywidget;
            }
        }
        #endregion

        #region 入力データ
        /// <summary>
        /// 背景id取得
        /// </summary>
        /// <returns>背景id</returns>
        public int TargetIdNumber_ { get { return targetIdNumber; } }

        /// <summary>
        /// ぼかしを入れるか取得
        /// </summary>
        /// <returns>ぼかしが入っているか</returns>
        public bool TargetBlurEnable_ { get { return targetBlurEnable; } }

        public int  GetBackgroundLayerValue()
        {
            return Go_.layer;
        }

        #endregion

        void Awake()
        {
            useTexture0_ = true;
            // Starts on texture0_; fades then alternate it with texture1_.
            currentTexture_ = texture0_;
        }


        void OnDestroy()
        {
            Valdezo.Common.TextureCacher.ClearByKey(KEY_OF_CACHE); // どこかで使うかもしれないので

            fadeTween_.Kill();
        }

        /// <summary>
        /// かならずTextureを更新するようにする
        /// </summary>
        /// <remarks>
        /// テキストの移動バグ対策
        /// </remarks>
        public void UpdateBackgroundUITexture()
        {
            if (currentTexture_ != null)
            {
                currentTexture_.Update();
            }
        }

        /// <summary>
        /// 表示するかどうか
        /// </summary>
        /// <param name="isVisible">表示するフラグ</param>
        public void SetVisible( bool isVisible)
        {
            // Only the current texture and the background camera are affected; the other texture
            // and this object's own active state are untouched.
            currentTexture_.cachedGameObject.SetActive(isVisible);
            BackgroundCamera.enabled = isVisible;
        }

        /// <summary>
        /// 背景IDで直接指定
        /// </summary>
        /// <param name="idNumber">背景id
        /// <param name="enableBlur">ぼかしフラグ</param>
        public void SetById(int idNumber, bool enableBlur = false)
        {
            SetById(idNumber, null, enableBlur);
        }

        /// <summary>
        /// テクスチャを開放する
        /// </summary>
        public void UnloadBackgroundTexture()
        {
            // Clears the cache entry for the current id's image file, then marks that nothing is
            // loaded with -1 and hides this object.
            var keyName = FileUtility.GetImage(Utility.Format.Background, new string[]
            {
                 targetIdNumber.ToString(),
            });
            TextureCacher.ClearByKey(keyName);

            targetIdNumber = -1;

            Go_.SetActive(false);
        }

        /// <summary>
        /// 背景IDで直接指定
        /// </summary>
        /// <param name="idNumber">背景id
        /// <param name="loadEndCallback">読み込み完了定時に実行する</param>
        /// <param name="enableBlur">ぼかしフラグ</param>
        public void SetById(int idNumber, System.Action loadEndCallback, bool enableBlur = false)
        {
            // An id of -1 hides the background, and 0 keeps whatever is shown and only reactivates
            // it; in both cases the callback runs at once.
            if (idNumber == -1)
            {
                Go_.SetActive(false);

                if (loadEndCallback != null)
                {
                    loadEndCallback();
                }

                return;
            }
            else if (idNumber == 0)
            {
                // 変更の必要がないなら、終了
                if (loadEndCallback != null)
                {
                    loadEndCallback();
                }
                Go_.SetActive(true);

                return;
            }

            if (targetIdNumber == idNumber && targetBlurEnable == enableBlur)
            {
                // 変更の必要がないなら、終了
                if (loadEndCallback != null)
                {
                    loadEndCallback();
                }
                Go_.SetActive(true);

                return;
            }

            // From here a reload happens, either for a new id or for the same id with a different
            // blur setting.
            Resources.UnloadUnusedAssets();

            if (targetIdNumber == idNumber)
            {
                Go_.SetActive(true);
            }
            {
                // This block runs in every case, clearing the cache entry of the previously
                // targeted id before the new id is recorded.
                var keyName = FileUtility.GetImage(Utility.Format.Background, new string[]
            {
                 targetIdNumber.ToString(),
            });
                TextureCacher.ClearByKey(keyName);
            }
            targetIdNumber = idNumber;
            targetBlurEnable = enableBlur;

            // Any earlier pending load is stopped before the new one is queued.
            Valdezo.Common.TextureCacher.Instance.GetContainer(KEY_OF_CACHE).StopLoad(loadQue);
            var key = idNumber.ToString();

            // The current texture is emptied and made fully opaque, so no fade is involved here.
            currentTexture_.mainTexture = null;
            currentTexture_.alpha = 1.0f;
            loadQue = Valdezo.Common.TextureCacher.Instance.GetContainer(KEY_OF_CACHE).
                LoadTextureExt(currentTexture_, Utility.Format.Background, key,
                (obj,width,height) =>
                {
                    // On success, the image is optionally blurred, resized and repositioned before
                    // the callback runs; on failure only the callback runs.
                    if (enableBlur)
                    {
                        BlurTexture(currentTexture_);
                    }

                    ResizeTexture(width,height);
                    EasyMoveDefaultPosition();

                    if (loadEndCallback != null)
                    {
                        loadEndCallback();
                    }
                }, () =>
                {
                    if (loadEndCallback != null)
                    {
                        loadEndCallback();
                    }
                });

            // The object is activated right away, before the load completes.
            Go_.SetActive(true);
        }

        /// <summary>
        /// 背景IDで直接指定
        /// </summary>
        /// <param name="idNumber">背景id
        /// <param name="loadEndCallback">読み込み完了定時に実行する</param>
        /// <param name="enableBlur">ぼかしフラグ</param>
        public void SetByIdWithFade(int idNumber, System.Action loadEndCallback, bool enableBlur = false)
        {
            // Only the id is compared here, so a request for the same id with another blur setting
            // changes nothing.
            if (targetIdNumber == idNumber)
            {
                Go_.SetActive(true);

                if (loadEndCallback != null)
                {
                    loadEndCallback();
                }

                return;
            }

            // Copied so the fade's completion handler clears the cache of the image being
            // replaced, not of the new one.
            int prevIdNumber = targetIdNumber;  // クロージャ用保存

            targetIdNumber = idNumber;
            targetBlurEnable = enableBlur;

            Valdezo.Common.TextureCacher.Instance.GetContainer(KEY_OF_CACHE).StopLoad(loadQue);

            var prevTexture = currentTexture_;
            // The other texture becomes current and is drawn on top; it starts empty and
            // transparent while the previous one stays visible.
            SwithCurrentTexture();
            currentTexture_.mainTexture = null;
            currentTexture_.alpha = 0.0f;

            loadQue = Valdezo.Common.TextureCacher.Instance.GetContainer(KEY_OF_CACHE).
                LoadTextureExt(currentTexture_, Utility.Format.Background, idNumber.ToString(),
                (obj, width, height) =>
                {
                    if (enableBlur)
                    {
                        BlurTexture(currentTexture_);
                    }

                    ResizeTexture(width,height);

 EasyMoveDefaultPosition();

                    // A fade that is still running is killed; the new one takes alpha from 0 to 1
                    // over 0.25 seconds.
                    fadeTween_.Kill();
                    fadeTween_ = DOTween.To(() => currentTexture_.alpha, (alpha) =>
                        {
                            currentTexture_.alpha = alpha;
                        }, 1.0f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            {
                                // Only after the fade ends is the old texture emptied and its
                                // cache entry and unused assets released.
                                prevTexture.mainTexture = null;
                                var keyName = FileUtility.GetImage(Utility.Format.Background, new string[]
                            {
                                 prevIdNumber.ToString(),
                            });
                                TextureCacher.ClearByKey(keyName);

                                Resources.UnloadUnusedAssets();
                            }
                        });

                    // The callback runs as soon as the fade starts, not when it ends.
                    if (loadEndCallback != null)
                    {
                        loadEndCallback();
                    }
                }, () =>
                {
                    if (loadEndCallback != null)
                    {
                        loadEndCallback();
                    }
                });

            Go_.SetActive(true);
        }

        /// <summary>
                /// テクスチャを切り替える
                /// </summary>
                /// <returns>次にこのテクスチャ使う。</returns>
        private UITexture SwithCurrentTexture()
        {
            // The outgoing texture drops to depth 0 and the incoming one gets depth 1, so the new
            // image draws above the old one.
            currentTexture_.depth = 0;

            if (useTexture0_)
            {
                useTexture0_ = false;
                currentTexture_ = texture1_;
            }
            else
            {
                useTexture0_ = true;
                currentTexture_ = texture0_;
            }

            currentTexture_.depth = 1;

            return currentTexture_;
        }

        /// <summary>
        /// 背景をぼかししたテクスチャに切り替える（重い）
        /// </summary>
        /// <param name="texture">オリジナルテクスチャ</param>
        private void BlurTexture(UITexture texture)
        {
            // The blurred copy is made at half the original width and height and replaces the
            // texture.
            texture.mainTexture = ValdezoBlurTexture.Create(
                texture.mainTexture,
                    (int)(texture.mainTexture.width * 0.5f),
                    (int)(texture.mainTexture.height * 0.5f),
                    0.2f,
                    0.7f);

            Resources.UnloadUnusedAssets();
        }

        private void ResizeTexture(int width,int height)
        {
            var resizer = currentTexture_.GetComponent<Valdezo.Common.UIResizer>();

            resizer.RatioMaintainResize((int)(MyWidget.localSize.x), (int)(MyWidget.localSize.y));

            var textureWidth = currentTexture_.mainTexture.width;
            var textureHeight = currentTexture_.mainTexture.height;

            // With compressed textures, the size passed in by the loader is used instead of the
            // texture's own size.
            if (Singleton<Valdezo.Common.TextureCacher>.Instance.
                GetContainer(KEY_OF_CACHE).IsUseCompressedTexture(Utility.Format.Background))
            {
                // 圧縮テクスチャ使用時は、読み込み時に渡されたサイズを使う
                textureWidth = width;
                textureHeight = height;
            }

            // A texture at least as large as the widget on both axes keeps its own size; otherwise
            // it is scaled by the larger factor so that it covers the widget. With a 1280x720
            // widget and a 1024x512 texture, calcX = 1.25 and calcY = 1.40625, which gives
            // 1440x720.
            float calcX = MyWidget.localSize.x / textureWidth;
            float calcY = MyWidget.localSize.y / textureHeight;

            if (calcX <= 1.0f && calcY <= 1.0f)
            {
                currentTexture_.width = (int)textureWidth;
                currentTexture_.height = (int)textureHeight;
            }
            else if (calcX > 1.0f || calcY > 1.0f)
            {
                // 大きい方に合わせる
                var value = calcX > calcY ? calcX : calcY;

                currentTexture_.width = (int)(textureWidth * value);
                currentTexture_.height = (int)(textureHeight * value);
            }
        }



        /// <summary>
        /// 今の背景IDをもらう
        /// </summary>
        /// <returns>背景ID</returns>
        public int GetTheID()
        {
            return targetIdNumber;
        }

        /// <summary>
        /// 背景IDをクリアする
        /// </summary>
        public void ClearTheID()
        {
            // With 0 stored, the next SetById for any nonzero id reloads, even if that id is the
            // one already shown.
            targetIdNumber = 0;
        }

        /// <summary>
        /// ブラーの有効無効を変更
        /// </summary>
        /// <param name="isEnable">ぼかすかどうか</param>
        /// <param name="loadEndCallback">読み込み完了時に実行する</param>
        public void ChangeBlur(bool isEnable, System.Action loadEndCallback = null)
        {
            // Nothing reloads when the blur setting is unchanged; otherwise the current id is
            // reloaded through SetById with the new setting.
            if (isEnable == targetBlurEnable)
            {
                if (loadEndCallback != null)
                {
                    loadEndCallback();
                }

                return;
            }

            SetById(targetIdNumber, loadEndCallback, isEnable);
        }

        /// <summary>
        /// オリジナルテクスチャのサイズを返す
        /// </summary>
        /// <returns>テクスチャのサイズ</returns>
        public Valdezo.Common.Point GetOriginalTextureSize()
        {
            // Reads the size from the texture currently assigned, so after a blur it is the size
            // of the half-size blurred copy.
            return new Valdezo.Common.Point(currentTexture_.mainTexture.width, currentTexture_.mainTexture.height);
        }

        /// <summary>
        /// アクティベート
        /// </summary>
        public void Activate()
        {
            Go_.SetActive(true);
        }

        /// <summary>
        /// デアクティベート
        /// </summary>
        public void Deactivate()
        {
            Go_.SetActive(false);
        }

        /// <summary>
        /// Each call multiplies the current scale, so repeated calls compound.
        /// </summary>
        public void Scale(int num)
        {
            currentTexture_.cachedTransform.localScale *= (float)num;
        }

        public void Scale(float num)
        {
            currentTexture_.cachedTransform.localScale *= num;
        }

        private void TweenInitialize()
        {
            easyMoveToCallback = null;

            // Only a tween started here is stopped; the stored callback is cleared first, so this
            // class never runs the callback of a move that was replaced.
            if (isMoveBackground)
            {
                iTween.StopByName(BACKGROUND_TWEEN_NAME);
            }

            isMoveBackground = false;
        }

        // 左: -1, 右:1, 上:1, 下:-1
        public void EasyMoveTo(Vector2 easyMovePoint, float time, iTween.EaseType easeType =iTween.EaseType.linear)
        {
            EasyMoveTo(easyMovePoint, time, null, easeType);
        }

        /// <summary>
        /// easyMovePoint is in widget sizes: (1, 0) asks for a shift right by one widget width,
        /// clamped by GetMovePositionByEasyMovePoint.
        /// </summary>
        public void EasyMoveTo(Vector2 easyMovePoint, float time, System.Action completeCallback, iTween.EaseType easeType = iTween.EaseType.linear)
        {
            TweenInitialize();

            isMoveBackground = true;

            easyMoveToCallback = completeCallback;
                     
            Vector3 movePosition = GetMovePositionByEasyMovePoint(easyMovePoint);

            var hashTable = iTween.Hash("name", BACKGROUND_TWEEN_NAME, "position", movePosition, "time", time, "islocal", true, "easetype", easeType);

            // iTween sends OnCompleteEasyMoveTo to this object when the move ends, which runs the
            // callback and clears isMoveBackground.
            hashTable.Add("oncomplete", "OnCompleteEasyMoveTo");
            hashTable.Add("oncompletetarget", gameObject);

            iTween.MoveTo(currentTexture_.cachedGameObject, hashTable);
        }

        public void EasyMoveBy(Vector2 easyMovePointTo, float time, System.Action completeCallback, iTween.EaseType easeType = iTween.EaseType.linear)
        {
            TweenInitialize();

            isMoveBackground = true;

            easyMoveToCallback = completeCallback;

            // The target is relative to the last stored pan point, and the stored point is then
            // replaced by the unclamped sum.
            Vector2 toPoint = easyMovePosition + easyMovePointTo;

            Vector3 movePosition = GetMovePositionByEasyMovePoint(toPoint);

            var hashTable = iTween.Hash("name", BACKGROUND_TWEEN_NAME, "position", movePosition, "time", time, "islocal", true, "easetype", easeType);

            hashTable.Add("oncomplete", "OnCompleteEasyMoveTo");
            hashTable.Add("oncompletetarget", gameObject);

            iTween.MoveTo(currentTexture_.cachedGameObject, hashTable);

            easyMovePosition = toPoint;
        }

        private Vector3 GetMovePositionByEasyMovePoint(Vector2 easyMovePoint)
        {
            Vector3 movePosition = Vector3.zero;
            // Converts widget units to a local position, then clamps each axis by the texture's
            // overhang. With a 1280x720 widget, a 1440x720 texture and point (1, 0), x starts at
            // 1280. The check gives 720 - 1280 - 640 = -1200, so x becomes 80, the full overhang.
            // For y = 0 the check gives 360 + 0 - 360 = 0, so y stays 0.
            movePosition.x = easyMovePoint.x * MyWidget.localSize.x;
            movePosition.y = easyMovePoint.y * MyWidget.localSize.y;

            // Y 算出
            if (movePosition.y > 0.0f)
            {
                // 上
                float testSan = (currentTexture_.localSize.y * 0.5f) - movePosition.y - (MyWidget.localSize.y * 0.5f);

                if (testSan < 0.0f)  // 予想より足りない
                {
                    movePosition.y += testSan;
                }
            }
            else
            {
                // 下
                float testSan = (currentTexture_.localSize.y * 0.5f) + movePosition.y - (MyWidget.localSize.y * 0.5f);

                if (testSan < 0.0f)  // 予想より足りない
                {
                    movePosition.y -= testSan;  // 不足分を引く
                }
            }

            // X 算出
            if (movePosition.x > 0.0f)
            {
                // 右
                float testSan = (currentTexture_.localSize.x * 0.5f) - movePosition.x - (MyWidget.localSize.x * 0.5f);

                if (testSan < 0.0f)  // 予想より足りない
                {
                    movePosition.x += testSan;
                }
            }
            else
            {
                // 左
                float testSan = (currentTexture_.localSize.x * 0.5f) + movePosition.x - (MyWidget.localSize.x * 0.5f);

                if (testSan < 0.0f)  // 予想より足りない
                {
                    movePosition.x -= testSan;  // 不足分を引く
                }
            }

            return movePosition;
        }

        private void OnCompleteEasyMoveTo()
        {
            if (easyMoveToCallback != null)
            {
                easyMoveToCallback();
            }

            isMoveBackground = false;
        }

        public void EasyMoveDefaultPosition()
        {
            TweenInitialize();

            // The point is half the height overhang divided by the widget height, which the
            // conversion turns back into half the overhang in units. For example, an 810-high
            // texture in a 720-high widget gets its center placed 45 units up.
            float TestSan = currentTexture_.localSize.y - MyWidget.localSize.y;

            currentTexture_.cachedTransform.localPosition = GetMovePositionByEasyMovePoint(new Vector3(0.0f, (TestSan * 0.5f) / MyWidget.localSize.y, 0.0f));

            easyMovePosition = Vector2.zero;
        }

        public void EasyMove(Vector2 easyMovePoint)
        {
            TweenInitialize();

            Vector3 movePosition = GetMovePositionByEasyMovePoint(easyMovePoint);

            // Placed at once without a tween; any running pan was stopped just before.
            currentTexture_.cachedTransform.localPosition = movePosition;

            easyMovePosition = easyMovePoint;
        }

        public Vector2 TextureSize
        {
            // Size of the current texture after ResizeTexture, not the source image size, which
            // GetOriginalTextureSize gives.
            get { return new Vector2(currentTexture_.width, currentTexture_.height); }
        }

        #region テスト用
        [ContextMenu("EasyMoveLeft")]
        public void EasyMoveLeft()
        {
            // Editor context-menu tests: each one pans a full widget width or height in one
            // direction over 2 seconds.
            EasyMoveTo(new Vector2(-1.0f, 0.0f), 2, iTween.EaseType.linear);
        }
        [ContextMenu("EasyMoveRight")]
        public void EasyMoveRight()
        {
            EasyMoveTo(new Vector2(1.0f, 0.0f), 2, iTween.EaseType.linear);
        }
        [ContextMenu("EasyMoveTop")]
        public void EasyMoveTop()
        {
            EasyMoveTo(new Vector2(0.0f, 1.0f), 2, iTween.EaseType.linear);
        }
        [ContextMenu("EasyMoveBottom")]
        public void EasyMoveBottom()
        {
            EasyMoveTo(new Vector2(0.0f, -1.0f), 2, iTween.EaseType.linear);
        }

        [ContextMenu("EasyMoveDefault")]
        public void EasyMoveDefault()
        {
            EasyMoveDefaultPosition();
        }
        #endregion

    }
}
