/*
 * Supplies UI button callbacks that send the player back to the pre-title display, re-run
 * maintenance checks, open the store page, start a support mail or fade to my page. Each public
 * method ending in Delegate wraps one handler in an EventDelegate, so the UI can call it later.
 * The pre-title transitions clear the network cache and set IsSameDisplayTransition before
 * LoadSceneDisplay. The retry and maintenance handlers show the shared spinner, defer the real
 * work with Invoke and then find the pre-title display by object name.
 */
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using System;
using UnityEngine;
using Valdezo.Scene.PreTitle;
using Valdezo.Utility;

namespace Valdezo.Scene
{
	public class ValdezoSceneManager : Singleton<ValdezoSceneManager>
    {
        /// <summary>
        /// Unlike most handlers here, this callback plays no sound effect.
        /// </summary>
        public EventDelegate ForceMentenanceScreenDelegate()
        {
            return new EventDelegate(ForceMentenanceScreen);
        }

        /// <summary>
        /// Takes the same steps as JumpToPreTitle, except that PreTitleSceneDisplay.SetRestart is
        /// not called.
        /// </summary>
        public void ForceMentenanceScreen()
        {
            Singleton<NetworkManager>.Instance.CacheAllClear();
            // In every pre-title path in this class, this flag is set before LoadSceneDisplay is
            // called.
            GameManager.Instance_.IsSameDisplayTransition = true;
            GameManager.Instance_.LoadSceneDisplay(GameManager.Displays.PreTitleSceneDisplay, true, null);
        }

        public EventDelegate OpenStoreUrlDelegate()
        {
            return new EventDelegate(openStoreUrl);
        }

        private void openStoreUrl()
        {
            MainSoundManager.Instance_.PlaySEOk();

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        }


        public EventDelegate JumpToMigrationDelegate()
        {
            return new EventDelegate(jumpToMigration);
        }

        private void jumpToMigration()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // Deletes the migration data from user preferences first, so it is gone before the
            // cache is cleared and the pre-title display loads.
            UserPreferenceUtility.MigrationDelete();
            Singleton<NetworkManager>.Instance.CacheAllClear();
            GameManager.Instance_.IsSameDisplayTransition = true;
            GameManager.Instance_.LoadSceneDisplay(GameManager.Displays.PreTitleSceneDisplay, true, null);
        }
        public EventDelegate JumpToPreTitleDelegate()
        {
            return new EventDelegate(JumpToPreTitle);
        }
        public void JumpToPreTitle()
        {
            Singleton<NetworkManager>.Instance.CacheAllClear();

            GameManager.Instance_.IsSameDisplayTransition = true;
            // Only this path marks the pre-title display for restart; ForceMentenanceScreen and
            // jumpToMigration load it without doing so.
            PreTitleSceneDisplay.SetRestart();
            GameManager.Instance_.LoadSceneDisplay(GameManager.Displays.PreTitleSceneDisplay, true, null);
        }
        public EventDelegate RetryPreTitleDelegate()
        {
            return new EventDelegate(retryPreTitle);
        }

        private void retryPreTitle()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CommonUIManager.Instance_.Spinner_.Active();

            // Invoke takes a method name string, and taking the name from an Action keeps it in
            // step if the method is renamed. The retry then runs three seconds later while the
            // spinner is showing.
            Invoke(new Action(retryPreTitleInvoke).Method.Name, 3.0f);
        }

        private void retryPreTitleInvoke()
        {
            // Requires an active object named PreTitleSceneDisplay, because GameObject.Find skips
            // inactive objects and returns null when there is no match.
            GameObject preTitle = GameObject.Find("PreTitleSceneDisplay");
            PreTitleSceneDisplay prte = preTitle.GetComponent<PreTitleSceneDisplay>();
            prte.PressedGameStart();
        }

        public EventDelegate MentenanceCheckDelegate()
        {
            return new EventDelegate(mentenanceCheck);
        }

        private void mentenanceCheck()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CommonUIManager.Instance_.Spinner_.Active();

            // After a one-second delay, this requests a player token and hands ActivatePreTitle
            // the result through a callback.
            Invoke(new Action(mentenanceCheckInvoke).Method.Name, 1.0f);
        }

        private void mentenanceCheckInvoke()
        {
            Singleton<ApiManager>.Instance.GetPlayerToken(ActivatePreTitle);
        }



        public EventDelegate MentenanceCheckOnScreenDelegate()
        {
            return new EventDelegate(mentenanceCheckOnScreen);
        }

        private void mentenanceCheckOnScreen()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CommonUIManager.Instance_.Spinner_.Active();

            // Same delay and spinner as mentenanceCheck, but the callback resends the saved
            // request instead of reactivating the pre-title display.
            Invoke(new Action(mentenanceCheckOnScreenInvoke).Method.Name, 1.0f);
        }

        private void mentenanceCheckOnScreenInvoke()
        {
            // Once the token comes back with no maintenance, the call that met it (NetworkManager saved it) is sent again and goes on;
            // it is kept across the check, whose success clears a saved call of the same URL (the title's manage/getplayertoken).
            var saved = Singleton<NetworkManager>.Instance.SavedValdezoHttpClientDataForRetry;
            Singleton<ApiManager>.Instance.GetPlayerToken(() => { Singleton<NetworkManager>.Instance.SavedValdezoHttpClientDataForRetry = saved; Singleton<NetworkManager>.Instance.RetrySavedApiRequest(); });
        }

        public EventDelegate SendToDelegate()
        {
            return new EventDelegate(SendTo);
        }
        public void SendTo()
        {
            var supportMail = new SupportMail();
            // Opens the support mail with default settings and null for both of the first two
            // arguments.
            supportMail.Show(null, null, new SupportMailSettings());
        }
        /// <summary>
        /// Public so it can be passed as the GetPlayerToken callback. It reactivates the pre-title
        /// display already in the scene instead of loading it again.
        /// </summary>
        public void ActivatePreTitle()
        {
            GameObject preTitle = GameObject.Find("PreTitleSceneDisplay");
            PreTitleSceneDisplay prte = preTitle.GetComponent<PreTitleSceneDisplay>();
            prte.ReActivate();
        }
        public EventDelegate PlayerLpNGDelegate()
        {
            return new EventDelegate(playerLpNG);
        }
        private void playerLpNG()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Leaves the network cache as it is and fades to black straight into MyPageTop.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black, true, null);
        }
    }
}
