/*
 * Keeps a registry of home-dialog screens keyed by HomeDialogDisplay, which the screens fill
 * themselves through RegistDisplay. On Start it finds the HomeDialogManager among its parents so
 * screens can ask it to change display.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.HomeDialog
{
    public class BaseDialogDisplayManager : MonoBehaviour
    {
        /// <summary>
        /// Created with the object, so a screen can register from its own Awake before this
        /// component's Start has run.
        /// </summary>
        private Dictionary<HomeDialogDisplay, AbstractDialogDisplay> displayDic
                = new Dictionary<HomeDialogDisplay, AbstractDialogDisplay>();


        public HomeDialogManager HomeDialogManager_ { get; private set; }


        private void Start()
        {
            HomeDialogManager_ = NGUITools.FindInParents<HomeDialogManager>(gameObject);
        }


        public AbstractDialogDisplay GetDialogDisplay(HomeDialogDisplay display)
        {
            AbstractDialogDisplay resultValue = null;
            // An unregistered key leaves the out value null, so callers get null instead of an
            // exception.
            displayDic.TryGetValue(display, out resultValue);
            return resultValue;
        }

        public bool RegistDisplay(HomeDialogDisplay display, AbstractDialogDisplay abstractDialogDisplay)
        {
            // The first screen registered under a key wins; a later one is refused and the caller
            // gets false.
            if (displayDic.ContainsKey(display))
            {
                return false;
            }
            displayDic.Add(display, abstractDialogDisplay);
            return true;
        }

        protected virtual void OnStart()
        {
        }
    }
}
