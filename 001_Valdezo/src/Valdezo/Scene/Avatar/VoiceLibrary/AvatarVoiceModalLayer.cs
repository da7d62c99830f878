/*
 * Receives clicks through its required BoxCollider and forwards each one to OnClickAction. The
 * voice library display turns the collider on during the avatar effect and off once it is
 * restored.
 */
namespace Valdezo.Scene.Avatar.VoiceLibrary
{
    using System;
    using UnityEngine;

    [RequireComponent(typeof(BoxCollider))]
    public class AvatarVoiceModalLayer : MonoBehaviour
    {
        private BoxCollider cachedBoxCollider;
        public Action OnClickAction;

        /// <summary>
        /// Looks the collider up on first use and caches it; RequireComponent ensures one exists.
        /// </summary>
        private BoxCollider CachedBoxCollider
        {
            get
            {
                if (this.cachedBoxCollider == null)
                {
                    this.cachedBoxCollider = base.GetComponent<BoxCollider>();
                }
                return this.cachedBoxCollider;
            }
        }

        public void SetColliderEnable(bool isEnable)
        {
            this.CachedBoxCollider.enabled = isEnable;
        }

        /// <summary>
        /// NGUI sends OnClick to this object when its collider is clicked; nothing happens when no
        /// action is set.
        /// </summary>
        private void OnClick()
        {
            if (this.OnClickAction != null)
            {
                this.OnClickAction();
            }
        }
    }
}
