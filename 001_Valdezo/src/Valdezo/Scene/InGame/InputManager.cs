/*
 * Each frame, ExecInput reads touches and the left mouse button and passes them through ExecTouch.
 * ExecTouch converts screen points to world points and, on Began, remembers the button that was
 * hit for that finger id. Moved, Stationary, Ended and Canceled go only to that remembered button,
 * even if the finger has left it. Initialize must run first, because ExecTouch reads the camera,
 * buttons and game state from the manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 入力管理: タッチ(とマウス)を押したボタンへ渡す。押し始めのボタンが離すまで入力を受ける。
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        /// <summary>
        /// The mouse uses finger id -1, so it shares the per-finger map with touches.
        /// </summary>
        private const int MouseFingerId = -1;

        private InGameManagerBase inGameManager_;

        /// <summary>指ごとの押し始めのボタン</summary>
        private Dictionary<int, ButtonBase> touchButtonDic_ = new Dictionary<int, ButtonBase>();

        public void Initialize(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
        }

        public void ExecInput()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                ExecTouch(touch.fingerId, touch.phase, touch.position);
            }
            // Down, up and held are exclusive per frame: a down-and-up in the same frame sends
            // only Began.
            if (Input.GetMouseButtonDown(0))
            {
                ExecTouch(MouseFingerId, TouchPhase.Began, Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                ExecTouch(MouseFingerId, TouchPhase.Ended, Input.mousePosition);
            }
            else if (touchButtonDic_.ContainsKey(MouseFingerId))
            {
                ExecTouch(MouseFingerId, TouchPhase.Moved, Input.mousePosition);
            }
        }

        /// <summary>スクリーン座標の入力をボタンへ渡す</summary>
        public void ExecTouch(int fingerId, TouchPhase phase, Vector2 screenPos)
        {
            // ボタンの面 (z = 0) の上の位置にする
            Camera camera = inGameManager_.GameCamera_;
            // The depth is the camera's distance to z = 0. A camera at z = -10 gives a depth of
            // 10, so the point lands on the button plane.
            Vector2 pos = camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, -camera.transform.position.z));
            ButtonBase button;
            switch (phase)
            {
            case TouchPhase.Began:
                button = inGameManager_.ButtonManager_.FindTouchButton(pos);
                // If no button is hit, or a gameplay button is pressed outside the play states,
                // nothing is stored, so later phases for this finger do nothing.
                if (button == null || !CanInput(button.ButtonType_))
                {
                    return;
                }
                // Overwrites any earlier entry for the same finger id.
                touchButtonDic_[fingerId] = button;
                button.ExecTouchBegan(pos);
                break;
            case TouchPhase.Moved:
            case TouchPhase.Stationary:
                if (touchButtonDic_.TryGetValue(fingerId, out button))
                {
                    button.ExecTouchMoved(pos);
                }
                break;
            case TouchPhase.Ended:
            case TouchPhase.Canceled:
                if (touchButtonDic_.TryGetValue(fingerId, out button))
                {
                    // The mapping ends here. The next Began for this finger picks its button
                    // afresh.
                    touchButtonDic_.Remove(fingerId);
                    button.ExecTouchEnded(pos);
                }
                break;
            }
        }

        /// <summary>プレイ中以外はポーズなどUIのボタンだけ受ける</summary>
        private bool CanInput(ButtonType buttonType)
        {
            switch (inGameManager_.GameStateCurrent_)
            {
            case GameState.PlayingNone:
            case GameState.PlayingMotion:
            case GameState.PlayingSound:
            case GameState.PlayingSoundMotion:
                return true;
            default:
                // Outside the four playing states, only UI-category buttons, such as pause, accept
                // a press.
                return ButtonManagerBase.GetButtonCategory(buttonType) == ButtonCategory.UI;
            }
        }
    }
}
