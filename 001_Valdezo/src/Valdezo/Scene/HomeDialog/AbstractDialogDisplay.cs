/*
 * Base component for one screen of the home dialog. On Awake it gives the screen hidden defaults
 * for the header, character, pre-display button and message settings. It then lets a subclass
 * replace any of them in OnAwake, and hides the screen by deactivating its children. Subclasses
 * supply four coroutine hooks for activation and deactivation, and callers show or hide the screen
 * through SetActive.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.HomeDialog.CommonUI;

namespace Valdezo.Scene.HomeDialog
{
    public abstract class AbstractDialogDisplay : MonoBehaviour
    {
        private Transform transform_;

        public abstract IEnumerator OnDeactiveStart();

        public abstract IEnumerator OnDeactiveComplete();

        public abstract IEnumerator OnActiveStart(SpesialProcessInTargetDisplay[] actionTypeArray);

        public abstract IEnumerator OnActiveComplete();

        /// <summary>
        /// Falls back to the component's own transform whenever the cache is null, so SetActive
        /// still works if a subclass assigns null here.
        /// </summary>
        protected Transform Transform_
        {
            set
            {
                transform_ = value;
            }
            get
            {
                if (transform_ == null)
                {
                    transform_ = transform;
                }
                return transform_;
            }
        }

        public DialogHeaderSetting DialogHeaderSetting_ { get; protected set; }

        public DialogCharacterSetting DialogCharactorSetting_ { get; protected set; }

        public DialogBeforeDisplayButtonSetting DialogBeforeDisplayButtonSetting_ { get; protected set; }

        public DialogMessageSetting DialogMessageSetting_ { get; protected set; }

        private void Awake()
        {
            transform_ = transform;

            DialogHeaderSetting_ = new DialogHeaderSetting(AbstractHomeDialogCommonUIController.State.Hide, string.Empty);
            DialogCharactorSetting_ = new DialogCharacterSetting(AbstractHomeDialogCommonUIController.State.Hide);
            DialogBeforeDisplayButtonSetting_ = new DialogBeforeDisplayButtonSetting(AbstractHomeDialogCommonUIController.State.Hide, HomeDialogDisplay.None, string.Empty);
            DialogMessageSetting_ = new DialogMessageSetting(AbstractHomeDialogCommonUIController.State.Hide, string.Empty);

            // Runs after the defaults are set so a subclass can overwrite them;
            // OtherMenuTopDisplay replaces the header default this way.
            OnAwake();
            // Hides only the children and not this object, so the component itself stays enabled
            // and can show the screen again later.
            SetActive(false);
        }

        protected virtual void OnAwake()
        {
        }

        public void SetActive(bool isActive)
        {
            // Iterating a Transform yields only its immediate children; deeper objects follow
            // their parent's active state.
            foreach (Transform el in Transform_)
            {
                el.gameObject.SetActive(isActive);
            }
        }
    }
}
