/*
 * Passes a navi character's finish event on to one callback. The callback is stored by the setter,
 * replaced on each call and cleared when the setter gets null.
 */
using UnityEngine;

namespace Valdezo.Scene.tutorial.Events
{
    public class tutorialNaviCharacterEvents : MonoBehaviour
    {
        public delegate void tutorialNaviCharacterEventCompleteDelegate();
        tutorialNaviCharacterEventCompleteDelegate tutorialNaviCharacterEventCompleteDelegate_ = null;

        /// <summary>
        /// ナビキャラクターイベントのdelegate設定
        /// </summary>
        /// <param name="_delegate"></param>
        public void setTutorialNaviCharacterEventCompleteDelegate(tutorialNaviCharacterEventCompleteDelegate _delegate = null)
        {
            tutorialNaviCharacterEventCompleteDelegate_ = _delegate;
        }

        /// <summary>
        /// ナビキャラクターコンプリートイベント
        /// </summary>
        public void tutorialNaviCharacterFinishEvent()
        {
            // If no callback has been set, the finish event is ignored.
            if (tutorialNaviCharacterEventCompleteDelegate_ != null) tutorialNaviCharacterEventCompleteDelegate_();
        }
    }
}
