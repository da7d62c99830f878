/*
 * Drives the UI texture that shows the rendered avatar and keeps the 3D avatar in step with it.
 * Show and ShowAnimation turn the render-texture camera on, Hide hands off to the render texture
 * manager, and ShowAvatar sets the avatar up through the ScriptCharacter singleton.
 * InitializeDirection records the avatar's offset to the camera and its parent's position.
 * SetScale, ResetScale and SetAvatarTexturePosition then scale or move the UI texture and shift
 * the avatar parent to match, so InitializeDirection must run before them.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.Common;
using Valdezo.EventScript;
using Valdezo.Scene;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{

    public class AvatarTexture : MonoBehaviour, ICommonUI
    {
        public enum State
        {
            Hide = 0,
            Show,
        }
        public UITexture AvatarUITexture { get { return avatarUITexture_; } }

        [SerializeField]
        UITexture avatarUITexture_;

        [SerializeField]
        GameObject effectLoader_;

        public GameObject GetEffectLoader() { return effectLoader_; }

         Transform cachedTransform = null;
            
        private Transform CachedTransform{
            get{
                if (cachedTransform == null )
                {
                    cachedTransform = transform;
                }
                return cachedTransform;
            }
        }

        private void Awake()
        {
            // When no texture is assigned in the inspector, a child named Texture is searched for;
            // if that child is absent, avatarUITexture_ stays null.
            if (!avatarUITexture_)
            {
                Transform texture = transform.FindChild("Texture");
                if ( texture!= null )
                {
                    avatarUITexture_ = texture.GetComponent<UITexture>();
                }
               
            }

        }
        public void Hide()
        {
            AvatarRenderTextureManager.Instance.OnDisplayDeactive();
        }
        /// <summary>
        /// In the in-game debug play scene the camera is left as it is; every other target scene
        /// turns it on.
        /// </summary>
        public void Show(DisplayStatus target)
        {
            // ゲーム内デバッグ画面でアバターが見える様に！
            if (target.scenes_ != GameManager.Scenes.InGameDebugPlay)
            {
                // カメラをONに
                AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.enabled = true;
            }
          
        }
        public DG.Tweening.Tweener HideAnimation(DisplayStatus current, DisplayStatus target)
        {
            // No hide tween is created.
            return null;
        
        }
        public DG.Tweening.Tweener ShowAnimation(DisplayStatus current, DisplayStatus target)
        {
            // カメラをONに
            AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.enabled = true;

            return null;

        }

        // とりあえず呼ぶ
        public IEnumerator ShowAvatar()
        {
            Singleton<ScriptCharacter>.Instance.SetupAvatar(1);

            // The loop adds only motion 1, the default standing motion.
            List<int> motions = new List<int>();

            // デフォルトのモーションは立ちモーション
            for (int i = 1; i < 2; i++)
            {
                motions.Add(i);
            }

            // モーションを読み込み・終了を待つ
            yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.InitMotion(motions));

            // モデルを読み込み・終了を待つ
            yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupModel(0, 0, 0));

            // 読み込みが終了するまで待つ
            while (Singleton<ScriptCharacter>.Instance.IsEndSetupModel() == false)
            {
                yield return null;
            }

            // Runs only after the model reports that setup has finished in the loop above.
            Singleton<ScriptCharacter>.Instance.LoadMotion(1, true, true);

            // タイムラインから表示コマンドを実行するまで待つ必要がある
            Singleton<ScriptCharacter>.Instance.SetDisplayOn(0, 0, 1, 1, true);

            Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.BustUp;

            Singleton<ScriptCharacter>.Instance.SetPosition(new Vector3() { x = 0.0f, y = 0.0f, z = 0.0f });

            Singleton<ScriptCharacter>.Instance.SetDirectionToCamera();

            Singleton<ScriptCharacter>.Instance.SetupLookAt();

            yield return null;
        }

        public void Clear()
        {
            // Nothing is done when there is no child named Texture; otherwise the first UITexture
            // on that child loses its texture.
            if (gameObject.transform.FindChild("Texture") == null )
            {
                return;
            }
            var temp = gameObject.transform.FindChild("Texture").GetComponents<UITexture>();

            temp[0].mainTexture = null;
        }


        public void InitializeDirection()
        {
            Vector3 diffrenceVector;

            // Scale is reset to 1 first, so the recorded position is the one that matches scale 1.
            AvatarUITexture.cachedTransform.localScale = Vector3.one;

            diffrenceVector = Singleton<ScriptCharacter>.Instance.GetWorlDiffToCamera();

            Vector3 nowWorldPosition = AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position;

            this.diffrenceVector = diffrenceVector;

            this.nowWorldPosition = nowWorldPosition;
        }
        private Vector3 diffrenceVector = Vector3.zero;
        private Vector3 nowWorldPosition = Vector3.zero;

        private static readonly float scaleCoefficient = 1.0f;

        public void SetScale(float scale)
        {
            AvatarUITexture.cachedTransform.localScale = Vector3.one * scale;

            // The avatar parent moves along the recorded offset by (scale - 1). With scale 1.5, an
            // offset z of -2 and a recorded z of 10, z becomes 10 + (-2) * 1 * 0.5 = 9. Only z is
            // applied; x and y keep their current values.
            Vector3 rcword = this.nowWorldPosition + this.diffrenceVector * scaleCoefficient * (scale-1.0f );

            AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position =
                new Vector3(AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position.x,
                AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position.y,
                rcword.z);
        }

        public void ResetScale()
        {
            AvatarUITexture.cachedTransform.localScale = Vector3.one;
            // SetScale(1) puts z back at the position recorded by InitializeDirection.
            SetScale(AvatarUITexture.cachedTransform.localScale.x);
        }

        public Vector3 GetNowAvatarTexturePosition()
        {
            return AvatarUITexture.cachedTransform.localPosition;
        }

        public void SetAvatarTexturePosition(Vector3 newPositon, float? uiCameraZ = null)
        {
            // uiCameraZは、nullじゃなければそこから
            uiCameraZ = uiCameraZ ?? (AvatarRenderTextureManager.Instance.
                avatarCameraManger_.RenderTexCameraTransform_).localPosition.z;

            // まず、NGUIの画像を適切な位置に位置調整（この変換のためにuiCameraZが必要）
            AvatarUITexture.cachedTransform.localPosition = newPositon;

            // 適切にコンバート
            Vector3 result = AvatarRenderTextureManager.Instance.
                avatarCameraManger_.ChangeNGUIWorldPositionToAvatarWorldPosition(
                CommonUIManager.Instance_.Panel_, newPositon, uiCameraZ.Value);

            // The converted position is set locally, then SetScale overwrites z from the recorded
            // position and the current texture scale.
            AvatarRenderTextureManager.Instance.avatarParentManager_.transform.localPosition = result;

            SetScale(AvatarUITexture.cachedTransform.localScale.x);
        }
    }

}
