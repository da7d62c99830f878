/*
 * Startup step that scales the screen resolution once, then waits until the reported screen size
 * stops changing before loading PreTitleScene. Awake applies the resolution and records the
 * starting size, and the Start coroutine compares sizes each frame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Valdezo.Scene.ScreenResize {
    public class ScreenResizeWait : MonoBehaviour {
        #region シーンリサイズコントローラ
        /**
         * 起動時のウィンドウサイズ変更に反応して
         * 起動直後はシーンに冪等に仕掛けることのできないゆがみが発生する
         * 処理も行うので、一瞬だけBlankシーンで待つ
         */


        private int previousWidth;
        private int previousHeight;
        /// <summary>
        /// The size must stay equal on more than 20 consecutive frames, so the loop leaves when
        /// count reaches 21. Any change sets count back to 0.
        /// </summary>
        private int stayFrameCount = 20;
        void Awake() {

            //黒枠消す
            SetResolution();

            previousWidth = Screen.width;
            previousHeight = Screen.height;
            Plugins.ValdezoPlugin.TransparentBars();
        }
        IEnumerator Start() {

            bool changedScene = false;

            int count = 0;
            int width;
            int height;
            do {
                width = previousWidth;
                height = previousHeight;
                previousWidth = Screen.width;
                previousHeight = Screen.height;
                if (width == previousWidth && height == previousHeight) {
                    count++;
                } else {
                    count = 0;
                }
                //一定時間ウィンドウサイズが変更されなくなったらループを抜ける
                if (stayFrameCount < count) {
                    break;
                }
                yield return null;
            } while (!changedScene);

            // Waits one more frame before loading the first scene.
            yield return (object)0;

            GoFirstScene();
        }

        private void SetResolution() {
            // Devices whose graphics name contains "Tegra 3" keep their current resolution.
            if (SystemInfo.graphicsDeviceName.Contains("Tegra 3")) {
                //Tegra 3を搭載しているデバイスはリゾリューション変更、バーの透明化を望ましくないとのこと（以下2点理由）
                //1："Tegra 3" のQualityLevelはデフォルトでMediumだがLowにする。⇒変な処理を加えなくてもゆがみが発生
                //2："Tegra 3" はバーの透明は不具合の原因になるので使用しない
                return;
            }

            int width = Screen.width;
            int height = Screen.height;
            // rate is capped so that width stays within 1920, then height within 1080, and is then
            // raised to at least 0.75. For example, 2560×1440 gives 0.75 and 1920×1080, while
            // 3840×2160 gets 0.5, which is raised to 0.75, giving 2880×1620.
            float rate = 1.0f;

            // 画面比上限: FullScreenは影響受ける。ゲーム画面の解像度も下げすぎると苦しい
            if (width * rate > 1920) {
                rate = 1920.0f / width;
            }
            if (height * rate > 1080) {
                rate = 1080.0f / height;
            }

            // 画面比下限
            if (rate < 0.75){
                rate = 0.75f;
            }

            // フルスクリーンの指定は有効だろうか？
            bool full = true;
            // Models whose name ends in LGL22 get a windowed resolution instead of full screen.
            if (SystemInfo.deviceModel.EndsWith("LGL22")) {
                full = false;
            }
            Screen.SetResolution((int)(width * rate), (int)(height * rate), full);
        }

        //最初のシーンへ遷移する
        private void GoFirstScene() {
            SceneManager.LoadScene("PreTitleScene");
        }
        #endregion
    }
}
