/*
 * Base class for displays whose content lives in child objects. Awake caches the GameObject and
 * Transform, runs the OnAwake hook for subclasses, then hides every direct child, so a display
 * starts hidden until SetActive(true) is called.
 */
using UnityEngine;

namespace Valdezo.Scene
{
    public class CommonDisplayBase : MonoBehaviour
    {
        private GameObject cachedObject_ = null;
        public GameObject CachedObject_
        {
            get
            {
                if (cachedObject_ == null)
                {
                    cachedObject_ = gameObject;
                }

                return cachedObject_;
            }
        }

        private Transform cachedTransform_ = null;
        public Transform CachedTransform_
        {
            get
            {
                if (cachedTransform_ == null)
                {
                    cachedTransform_ = transform;
                }

                return cachedTransform_;
            }
        }

        private void Awake()
        {
            cachedObject_ = gameObject;
            cachedTransform_ = transform;

            // The hook runs before the children are hidden, so subclasses still see them active
            // here.
            OnAwake();

            SetActive(false);
        }

        protected virtual void OnAwake()
        {
        }

        public void SetActive(bool isActive)
        {
            // Only direct children are toggled; this object itself stays active.
            foreach (Transform child in CachedTransform_)
            {
                child.gameObject.SetActive(isActive);
            }
        }
    }
}
