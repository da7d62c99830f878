/*
 * Shows one equipped-costume slot: a costume icon loaded by costume id, a default image while the
 * slot is empty, and an X button that clears the slot. Assigning CostumeData runs SetUp. SetUp
 * hides the icon and either starts the texture load and enables the X button, or shows the default
 * image for null. LoadComplete then reveals the icon and hides the default image. Every assignment
 * and every delete invokes OnChangeCostumeDataCallback, so an owner can recompute its own buttons
 * from the slot's current data.
 */
using Valdezo.Common;
using Valdezo.NGUIExtendTools;
using System;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarDressUp
{
    /// <summary>
    /// ドレスアイコン
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class AvatarDressIcon : MonoBehaviour
    {
        /// <summary>ボタンバーテクスチャ</summary>
        [SerializeField]
        private UITextureCacher IconTexture;
        /// <summary>Xボタン</summary>
        [SerializeField]
        private UIButton XButton;
        /// <summary>設定されていない時のタイプ</summary>
        [SerializeField]
        private UIWidget DefaultImage;

        /// <summary>
        /// Invoked with no arguments at the end of each SetUp and again after a delete; null means
        /// no listener is attached.
        /// </summary>
        public Action OnChangeCostumeDataCallback;

        /// <summary>コスチュームの情報</summary>
        private PlayerCostumeInfo costumeData = null;
        /// <summary>コスチュームの情報</summary>
        public PlayerCostumeInfo CostumeData
        {
            get
            {
                return this.costumeData;
            }
            set
            {
                // Assigning the same non-null instance skips the store but still reruns SetUp. Any
                // assignment, even a repeated one, therefore reloads the icon and fires the
                // callback.
                if ((this.costumeData != null) && object.ReferenceEquals(this.costumeData, value))
                {
                    this.SetUp(this.costumeData);
                    return;
                }
                this.costumeData = value;
                this.SetUp(this.costumeData);
            }
        }

        /// <summary>コンポーネント取得の有効性のチェック</summary>
        private bool Valid()
        {
            // Checks the three serialized references in order, logs the first one that is missing
            // and returns false at that point.
            if (this.IconTexture == null)
            {
                Debug.Log.Error("IconTexture is not set.");
                return false;
            }
            if (this.XButton == null)
            {
                Debug.Log.Error("XButton is not set.");
                return false;
            }
            if (this.DefaultImage == null)
            {
                Debug.Log.Error("DefaultImage is not set.");
                return false;
            }
            return true;
        }

        /// <summary>インスペクター表示の変更があったときのイベント</summary>
        private void OnValidate()
        {
            // The check runs only in edit mode on an active object; play mode and inactive objects
            // skip it.
            if (Application.isPlaying || !NGUITools.GetActive(this)) return;

            if (!this.Valid()) return;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void SetUp(PlayerCostumeInfo data)
        {
            // The icon stays hidden until LoadComplete, so the previous texture is not shown while
            // a new one loads.
            this.IconTexture.cachedGameObject.SetActive(false);
            bool xButtonEnable = false;
            if (null != data)
            {
                xButtonEnable = true;
                // The texture key is CostumeId converted to its string form. The default image
                // keeps its current visibility here and is hidden only when LoadComplete runs.
                this.IconTexture.LoadTexture(string.Empty + data.CostumeInfo.CostumeId, LoadComplete);
            }
            else
            {
                this.SetDefaultImageVisiblity(true);
            }
            // The X button is enabled only when a costume is set, so an empty slot offers nothing
            // to delete.
            this.XButton.isEnabled = xButtonEnable;
            
            if (null != this.OnChangeCostumeDataCallback)
            {
                this.OnChangeCostumeDataCallback();
            }
        }

        private void LoadComplete(string idString)
        {
            // Called when the texture load ends. It reveals the icon, enables the X button and
            // hides the empty-slot image.
            this.IconTexture.cachedGameObject.SetActive(true);
            this.XButton.isEnabled = true;
            this.SetDefaultImageVisiblity(false);
        }


        /// <summary>アイコンをクリックした時</summary>
        public void OnClick()
        {
        }

        /// <summary>
        /// Dress削除時のイベント
        /// </summary>
        public void OnCLickDressDelete()
        {
            // A load started by SetUp ends in LoadComplete, which shows the texture and hides the
            // default image. The load is stopped here before the data is cleared.
            this.IconTexture.StopLoad();
            // Setting null goes through SetUp(null), which disables the X button, shows the
            // default image and fires the callback.
            this.CostumeData = null;

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

            this.SetDefaultImageVisiblity(true);

            if (null != this.OnChangeCostumeDataCallback)
            {
                this.OnChangeCostumeDataCallback();
            }
            return;
        }

        /// <summary>
        /// UIの表示非表示を設定
        /// </summary>
        private void SetDefaultImageVisiblity(bool isVisible)
        {
            this.DefaultImage.cachedGameObject.SetActive(isVisible);
        }

    }//class end

}//namespace end
