/*
 * Tap-catching collider whose click runs an action, either at once or only after a delay has
 * passed. SetAction drops any pending delay and clears the current action first, so taps during a
 * delay do nothing and an older action never fires late.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class LoginBonusModal : MonoBehaviour
    {
        System.Action tapAction_;
        System.Action delayTapAction_;
        float delayTime_;
        [SerializeField]
        UIWidget colliderWidget_;
        [SerializeField]
        UIEventTrigger tapEventTrigger_;

        Coroutine delaySetActionCoroutine;

        GameObject CachedColliderObject_
        {
            get { return colliderWidget_.cachedGameObject; }
        }

        public bool IsActive_
        {
            get { return CachedColliderObject_.activeSelf; }
        }

        public void Activate(System.Action action = null, float delay = 0f)
        {
            SetAction(action, delay);
            CachedColliderObject_.SetActive(true);
        }

        public void Deactivate()
        {
            SetAction(null, 0f);
            CachedColliderObject_.SetActive(false);
        }

        public void SetAction(System.Action action, float delay = 0f)
        {
            if (delaySetActionCoroutine != null)
            {
                StopCoroutine(delaySetActionCoroutine);
            }

            tapAction_ = null;
            if (delay <= 0f)
            {
                tapAction_ = action;
            }
            else
            {
                delayTapAction_ = action;
                delayTime_ = delay;
                delaySetActionCoroutine = StartCoroutine(DelaySetAction());

            }
            // NGUI's EventDelegate finds the method by its name string, so renaming
            // TapDelegateMethod breaks the tap.
            tapEventTrigger_.onClick.AddEventDelegateOnce(new EventDelegate(this, "TapDelegateMethod" ));
        }

        private System.Collections.IEnumerator DelaySetAction ()
        {
            float timer = 0f;
            // Counts scaled Time.deltaTime, so a delay of 1.0 at 60 frames per second takes about
            // 60 frames, and the delay never ends while timeScale is 0.
            while (timer < delayTime_)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            tapAction_ = delayTapAction_;
        }

        private void TapDelegateMethod()
        {
            tapAction_.ExecuteAction();
        }
    }
}
