/*
 * Shows the launch logo and then moves on to the pre-title display. OnAwake fills in any
 * unassigned references from the parent scene and from the children named Fade and Logo.
 * OnActivateStart waits for native platform initialization and, if it failed, shows an error popup
 * and never returns. After OnActivateComplete starts the logo fade and OnFadIneCompleted is
 * called, Update counts one second and requests a white fade to PreTitleSceneDisplay;
 * OnTouchDisplay requests the same fade at once.
 */
using UnityEngine;
using System.Collections;

using Valdezo.Scene.PreTitleScene;

namespace Valdezo.Scene.PreTitle
{
    /// <summary>
    /// ゲーム起動時のAmebaLogo画像を表示するクラス
    /// </summary>
    public class LanrorioLogoDisplay : DisplayBase
    {
        /// <summary>
        /// Amebaロゴ表示後、他シーンに移動するまでの時間
        /// </summary>
        private const float TransitionStartTime_ = 1.0f;

        /// <summary>
        /// If left unassigned, it is looked up among the parents in OnAwake; OnActivateComplete
        /// writes to it, so it must be found by then.
        /// </summary>
        [SerializeField]
        private PreTitleScene.PreTitleScene preTitleScene_ = null;

        /// <summary>
        /// フェードインに使用するTweenAlpha。
        /// </summary>
        [SerializeField]
        private TweenAlpha tweenAlpha_ = null;

        /// <summary>
        /// Logoのフェードインに使用するTweenAlpha。
        /// </summary>
        [SerializeField]
        private TweenAlpha logoTweenAlpha_ = null;

        /// <summary>
        /// フェードイン前の背景色。
        /// </summary>
        private Color originalBackgroundColor_;

        /// <summary>
        /// サーバ接続先を指定できるプレハブ
        /// </summary>
        private GameObject connectionSelecter_;

        /// <summary>
        /// 次のシーンへの遷移を開始したか?
        /// </summary>
        private bool isTransitionStart_ = false;
        /// <summary>
        /// 表示を開始してから一定時間経過したか?
        /// </summary>
        private bool isPassTransitionTime_ = false;
        /// <summary>
        /// 表示動作開始が完了したか?
        /// </summary>
        private bool isActivateCompleted_ = false;
        /// <summary>
        /// フェードインが完了したか?
        /// </summary>
        private bool isFadeInCompleted_ = false;

        /// <summary>
        /// 表示開始から経過した時間(秒)
        /// </summary>
        private float time_ = 0.0f;

        /// <summary>
        /// Identifies this object as the LanrorioLogoDisplay entry of GameManager.Displays.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.LanrorioLogoDisplay; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            if (preTitleScene_ == null)
            {
                preTitleScene_ = NGUITools.FindInParents<PreTitleScene.PreTitleScene>(transform);
            }

            if (tweenAlpha_ == null)
            {
                // A missing child leaves the field null, and no error is raised here.
                Transform tweenAlphaTransform = transform.FindChild("Fade");
                if (tweenAlphaTransform != null)
                {
                    tweenAlpha_ = tweenAlphaTransform.GetComponent<TweenAlpha>();
                }
            }
            if (logoTweenAlpha_ == null)
            {
                Transform logoAlphaTransform = transform.FindChild("Logo");
                if (logoAlphaTransform != null)
                {
                    logoTweenAlpha_ = logoAlphaTransform.GetComponent<TweenAlpha>();
                }
            }

        }

        /// <summary>
        /// アクティベートを受けて起動する処理。
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            // Yields one frame at a time until the platform manager reports that initialization
            // has finished.
            while (!TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.initFinished)
            {
                yield return null;
            }

            if (TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.IsInitializationFailed())
            {
                Dbg.Error("parrot sdk init error.");
                ShowParrotInitErrorPopup();
                // Yielding forever keeps this coroutine from ever ending, so activation never
                // completes and the popup remains the only way forward.
                while (true) { yield return null; }
            }
        }

        private void ShowParrotInitErrorPopup()
        {
             Valdezo.Scene.CommonUI.PopUpDefinition.PopUp pupUp = Valdezo.Scene.CommonUI.CommonUIManager.Instance_.PopUp_;
                // Shows a normal-sized popup with a localized title and body and a single black
                // button labeled by Error_Sendto, whose action comes from the scene manager's
                // SendToDelegate.
                pupUp.Activate(
                    Valdezo.Scene.CommonUI.PopUpDefinition.PopUp.Size.Normal,
                    Localization.Get("Error_Parrot_SDK_Init_Title"),
                    Localization.Get("Error_Parrot_SDK_Init_Body"),
                    new System.Collections.Generic.List<Valdezo.Scene.CommonUI.PopUpDefinition.ButtonData>
                            {
                                new Valdezo.Scene.CommonUI.PopUpDefinition.ButtonData(Valdezo.Scene.CommonUI.PopUpDefinition.ButtonData.Type.Black, Localization.Get("Error_Sendto"), 
                                                                                   Singleton<ValdezoSceneManager>.Instance.SendToDelegate(),true)
                            },
                    false,
                    false
                );
        }

        /// <summary>
        /// アクティベートの起動処理が完了したときの処理
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            // シーン遷移を開始していることを記録する
            preTitleScene_.isLanrorioLogoSceneTransition_ = true;

            // Update ignores time until this is set, so the countdown cannot start before
            // activation finishes.
            isActivateCompleted_ = true;

            logoTweenAlpha_.enabled = true;
            logoTweenAlpha_.PlayForward();
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// MonoBehaviour.Update
        /// </summary>
        private void Update()
        {
            // All three conditions must hold before time is counted, and once a transition has
            // been requested no later frame adds time.
            if (isActivateCompleted_ == false
                || isTransitionStart_ == true
                || isFadeInCompleted_ == false)
            {
                return;
            }

            // At 60 frames per second deltaTime is about 0.0167, so time_ reaches 1.0 about 60
            // frames after the fade-in completes.
            time_ += Time.deltaTime;
            // 一定時間経過したか?
            if (time_ >= TransitionStartTime_)
            {
                // 経過したので遷移を開始する。
                isTransitionStart_ = true;
                // The flag set just above makes later frames return early, so Update sends this
                // request only once.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PreTitleSceneDisplay, Color.white, false);
            }
        }

        /// <summary>
        /// ディスプレイにタッチがあった場合の処理。
        /// </summary>
        public void OnTouchDisplay()
        {
            // Unlike Update, this does not wait for activation or fade-in, so a touch can skip the
            // logo at any point.
            isTransitionStart_ = true;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PreTitleSceneDisplay, Color.white, false);
        }

        public void OnFadIneCompleted()
        {
            // Until this is called, Update never counts time, so the automatic transition depends
            // on it.
            isFadeInCompleted_ = true;
        }
    }
}
