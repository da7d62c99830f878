/*
 * Runs the avatar secret display. On activation it switches the background, sets up the board
 * plate and scroll view, and connects the scroll view's effect and script-end callbacks.
 * AvatarEffect(true) lifts the avatar and marquee above a dark overlay and moves the rest of the
 * UI to the Background layer. It then fades the overlay in while growing the avatar to 1.12× and
 * sliding it toward x = -50; AvatarEffect(false) stops the script and voice and reverses this.
 * Each fade is an iTween ValueTo whose update and complete messages drive flags that the
 * coroutines poll. The marquee is hidden only after both its scroll-out and the script end have
 * been reported, in either order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Avatar.VoiceLibrary;

namespace Valdezo.Scene.Avatar.Secret
{
    public class AvatarSecretDisplay : AvatarDisplayBase
    {
        [SerializeField]
        private Parts.AvatarBoardPlate avatarBoardPlate;

        /// <summary>
        /// Overlay whose alpha the fades drive between 0 and 1.
        /// </summary>
        [SerializeField]
        private UISprite overlayBG;

        /// <summary>
        /// Its collider is enabled while an effect runs; its clicks end the effect through
        /// avatarVoiceModalLayerOnClick.
        /// </summary>
        [SerializeField]
        private AvatarVoiceModalLayer avatarVoiceModalLayer;

        [SerializeField]
        private ScrollViewAvatarSecret scrollViewAvatarSecret;

        //-------------------------------------
        //-------------------------------------
        //演出用変数。

        private bool isAvatarEffect = false;
        /// <summary>
        /// True while a move animation is running, whereas isAvatarEffect is the requested mode.
        /// The hardware back button is ignored while either is true.
        /// </summary>
        private bool isAvatarEffectActive = false;
        /// <summary>
        /// Kept so StopAvatarEffect can cancel a running move.
        /// </summary>
        private Coroutine avatarEffectCoroutine = null;
        //アバターのターゲット最大スケール
        private float avatarTargetMaxScale = 1.12f;
        //アバター中央位置オフセット
        private float avatarCenterPositionOffset = -50f;
        //Avaterの元々の場所。
        private Vector3 avatarDefaultPositon = new Vector3();

        //マーキー関連。
        private bool isScrollOutMarquee = false; 
        /// <summary>
        /// Paired with isScrollOutMarquee; the marquee is hidden only when both are true, and then
        /// both are cleared.
        /// </summary>
        private bool isEndScript = false;

        // オーバーレイのフェードイン用の情報
        private bool isOverlayFadeIn = false;
        /// <summary>
        /// Receives each fade-in value; cleared when the fade completes or StopAvatarEffect runs.
        /// </summary>
        private System.Action<float> overlayAlphaFadeInCallback = null;
        /// <summary>
        /// Tween name that StopByName uses to cancel a running fade-in.
        /// </summary>
        private static readonly string TweenNameOverlayFadeIn = "OverlayFadeInVoice";
        /// <summary>
        /// Both fades last 0.3 s.
        /// </summary>
        private static readonly float overlayTweenTime = 0.3f;

        // オーバーレイのフェードアウト用の情報
        private bool isOverlayFadeOut = false;
        /// <summary>
        /// Receives each fade-out value; cleared when the fade completes or StopAvatarEffect runs.
        /// </summary>
        private System.Action<float> overlayAlphaFadeOutCallback = null;
        /// <summary>
        /// Tween name that StopByName uses to cancel a running fade-out.
        /// </summary>
        private static readonly string TweenNameOverlayFadeOut = "OverlayFadeOutVoice";

        //-------------------------------------
        public override IEnumerator OnActivateStart()
        {
            //背景をアバター用に切り替え
            yield return StartCoroutine(displayManager_.SetBackgroundByAvatar());
        }

        /// <summary>
        /// SetUp runs once activation completes, after the background switch started in
        /// OnActivateStart.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            SetUp();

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
        /// Identifies this display to the manager as Avatar_Secret.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.Avatar_Secret; }
        }

        /// <summary>
        /// Records the avatar's current position first, because both moves interpolate from it. Any
        /// effect started before SetUp would use a zero vector as its origin.
        /// </summary>
        private void SetUp()
        {
            avatarDefaultPositon = CommonUIManager.Instance_.Avatar_.GetNowAvatarTexturePosition();
            avatarBoardPlate.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
            scrollViewAvatarSecret.SetPanelActivate();
            scrollViewAvatarSecret.avatarEffect =
                (bool isEnable) =>
            {
                AvatarEffect(isEnable);
            };

            scrollViewAvatarSecret.SetScriptEndAction(
                () =>{
                    ScriptEndAction();
                }
                );

            avatarVoiceModalLayer.OnClickAction = avatarVoiceModalLayerOnClick;

            // マーキー処理
            SetMarquee();
        }

        /// <summary>
        /// スクリプト終了通知
        /// </summary>
        void ScriptEndAction()
        {
            // isEndScript was just set, so the marquee closes here only if its scroll-out already
            // happened; otherwise the scroll-out delegate closes it later.
            isEndScript = true;
            //スクロールアウトと終了はどっちが先に終わっている以下で判定
            if(isScrollOutMarquee && isEndScript){
                MarqueeInactive();
            }
        }
        
        /// <summary>
        /// Blocked during an effect so that leaving the display cannot interrupt the overlay and
        /// layer changes halfway.
        /// </summary>
        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            //演出時はPhysicalBackボタンによる動作無効
            if (isAvatarEffect || isAvatarEffectActive)
            {
                return;
            }

            base.TouchBackButtonOnHard(Display);
        }

        /// <summary>
        /// マーキー表示準備
        /// </summary>
        void SetMarquee(int panelDepth = -1)
        {
            // Rebuilds the marquee frame; a depth of -1 is the normal depth, and 2002 is used
            // while the overlay is shown.
            Marquee_.resetMarqueeFrame(
                new Vector4 (0f,969f, 1920f, 112f), //位置、幅、高さ
                new Vector3(0.75f, 0.2f, 0.8f), 
                340f,                               //縦中央 
                1266f,                              //横最大幅
                Marquee.textType.Marquee,
                Marquee.textAline.Left,
                Marquee.actionType.FadeInFadeOut,
                panelDepth,
                _fontSize:34
            );

            // 動作結果を受け取る
            Marquee_.setMarqueeScrollOutDelegate(
                (int count) =>
                {
                    // Clears the text and records the scroll-out, then closes the marquee if the
                    // script end has already arrived.
                    Marquee_.SetMarqueeText(string.Empty);
                    isScrollOutMarquee = true;

                //スクロールアウトと終了はどっちが先に終わっている以下で判定
                if(isScrollOutMarquee && isEndScript){
                    MarqueeInactive();
                }
                }
            );
        }

        void MarqueeInactive()
        {
            // Clears both flags so the next close again needs a fresh scroll-out and script end.
            Marquee_.setActivate(false);

            isScrollOutMarquee = false; 
            isEndScript = false;
        }

        /// <summary>
        /// アバターのエフェクト有効無効処理
        /// </summary>
        /// <param name="isEnable">有効無効 true:演出待機モード開始 false:演出待機モード終了</param>
        void AvatarEffect(bool isEnable)
        {
            // 連打防止
            if (isAvatarEffect == isEnable)
            {
                // A repeated request for the current mode is ignored; for example, two true calls
                // in a row start only one move.
                return;
            }

            //進行中の演出を中断
            StopAvatarEffect();

            // Any running move is cancelled first. A fade-out starts by sending 1 to its callback,
            // so a reverse mid-way snaps the avatar to the centered pose before it returns.
            if (isEnable)
            {
                avatarEffectCoroutine = StartCoroutine(AvatarEffectToCenter());
            }
            else
            {
                // Leaving the mode stops the avatar script and voice and puts the avatar back in
                // wait mode before it moves back.
                CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
                CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();
                MainSoundManager.Instance_.StopVoice(true);
                avatarEffectCoroutine = StartCoroutine(AvatarEffectToDefault());
            }

            // Stored after the coroutine starts, so the check above compares against the previous
            // mode.
            isAvatarEffect = isEnable;
        }

        /// <summary>
        /// アバターを中央に演出移動
        /// </summary>
        /// <returns></returns>
        IEnumerator AvatarEffectToCenter()
        {
            // Enables the modal collider so taps during and after the move go to
            // avatarVoiceModalLayerOnClick instead of the UI underneath.
            isAvatarEffectActive = true;
            avatarVoiceModalLayer.SetColliderEnable(true);
            //アバター（前面）をOverlayより前に持ってくる
            CommonUIManager.Instance_.SetAvatarParentPanelDepth(2001);
            //マーキーをOverlayより前に持ってくる
            SetMarquee(2002);

            //間に合わない場合は言われるままに奥行の表現を取る。
            NguiMisc.SetLayerRecursively(CachedGameObject_, LayerMask.NameToLayer("Background"), true);
            // Moves the shared UI manager's whole subtree to the Background layer, which is undone
            // in AvatarEffectToDefault.
            NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("Background"), true);
            
            // Puts the marquee back on the UI layer after its parent subtree was moved, so it
            // stays in front.
            NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.Marquee_.gameObject, LayerMask.NameToLayer("UI"), true);
            
            yield return (
                    OverLayFadeInAnimation(
                        callBack: () =>
                        {
                            avatarEffectCoroutine = null;
                            //演出完了
                            isAvatarEffectActive = false;
                        },
                        alphaCallback: (value) =>
                        {
                            // The fade value drives scale and x position. At value 0.5 the scale
                            // is 1 + 0.12 × 0.5 = 1.06 and x is halfway between the default x and
                            // -50; y and z stay at their defaults.
                            float factor = (avatarTargetMaxScale - 1.0f) * value;
                            //アバターサイズを変更
                            CommonUIManager.Instance_.Avatar_.SetScale(1.0f + factor);
                            //第一引数は、nowPos.y = nowTexturePos.y;
                            CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(new Vector3(Mathf.Lerp(avatarDefaultPositon.x, avatarCenterPositionOffset, value), avatarDefaultPositon.y, avatarDefaultPositon.z));
                        }
                    )
            );
        }

        /// <summary>
        /// アバターをデフォルトの位置に移動
        /// </summary>
        /// <returns></returns>
        IEnumerator AvatarEffectToDefault()
        {
            // Returns the marquee to normal depth before fading, and keeps the collider on until
            // the callback turns it off.
            isAvatarEffectActive = true;
            avatarVoiceModalLayer.SetColliderEnable(true);
            SetMarquee(-1);

            yield return (
                        OverLayFadeOutAnimation(
                            callBack: () =>
                            {
                                avatarEffectCoroutine = null;
                                
                                NguiMisc.SetLayerRecursively(CachedGameObject_, LayerMask.NameToLayer("UI"), true);
                                NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.gameObject, LayerMask.NameToLayer("UI"), true);
                                // The background panel is set back to Background after its parent
                                // subtree was moved to UI.
                                CommonUIManager.Instance_.BackgroundPanel.layer = LayerMask.NameToLayer("Background");
                                
                                CommonUIManager.Instance_.ResetAvatarParentPanelDepth();
                                avatarVoiceModalLayer.SetColliderEnable(false);
                                isAvatarEffectActive = false;//演出完了
                            },
                            alphaCallback: (value) =>
                            {
                                    // The value falls from 1 to 0, so the scale shrinks from 1.12
                                    // to 1 and x returns to the recorded default.
                                    float factor = (avatarTargetMaxScale - 1.0f) * value;
                                    //アバターサイズを変更
                                    CommonUIManager.Instance_.Avatar_.SetScale(1.0f + factor);
                                    //第一引数は、nowPos.y = nowTexturePos.y;
                                    CommonUIManager.Instance_.Avatar_.SetAvatarTexturePosition(new Vector3(Mathf.Lerp(avatarDefaultPositon.x, avatarCenterPositionOffset, value),avatarDefaultPositon.y, avatarDefaultPositon.z));
                                }
                        )
                    );
        }

        /// <summary>
        /// 演出アニメーションコルーチンストップ
        /// </summary>
        void StopAvatarEffect()
        {
            // Cancels the move coroutine and both named tweens, and clears the fade flags and
            // callbacks. A tween stopped here sends no completion callback.
            if (avatarEffectCoroutine != null)
            {
                StopCoroutine(avatarEffectCoroutine);
            }
            iTween.StopByName(TweenNameOverlayFadeIn);
            iTween.StopByName(TweenNameOverlayFadeOut);
            isOverlayFadeIn = false;
            isOverlayFadeOut = false;
            overlayAlphaFadeInCallback = null;
            overlayAlphaFadeOutCallback = null;
        }

        /// <summary>
        /// アバター用ボイスライブラリの透明タッチ用コライダーが押された
        /// </summary>
        private void avatarVoiceModalLayerOnClick()
        {
            // Taps count only once a move has finished and the effect mode is on; ending the
            // effect is handed to the scroll view.
            if (!isAvatarEffectActive && isAvatarEffect)
            {
                scrollViewAvatarSecret.StopAvatarEffect();
            }
        }
        
        /// <summary>
        /// オーバーレイActiveアニメーション
        /// </summary>
        /// <returns></returns>
        IEnumerator OverLayFadeInAnimation(System.Action callBack, System.Action<float> alphaCallback)
        {
            if (overlayBG == null)
            {
                yield return null;
            }

            FadeInTweenStart(alphaCallback);

            // Waits at least one frame, then polls until OverlayFadeInOnComplete clears the flag,
            // and only then runs the completion callback.
            do
            {
                yield return null;
            } while (isOverlayFadeIn);

            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// オーバーレイActive（フェードイン）
        /// </summary>
        void FadeInTweenStart(System.Action<float> alphaCallback)
        {
            // The callback and flag are set before ValueTo starts, because the tween's messages
            // read them.
            this.overlayAlphaFadeInCallback = alphaCallback;
            isOverlayFadeIn = true;

            Hashtable hashTable = new Hashtable();

            // iTween tweens a value from 0 to 1 over 0.3 s with easeOutCubic. The name allows
            // StopByName, and the onupdate/oncomplete method names are sent as messages to this
            // gameObject.
            hashTable.Add("name", TweenNameOverlayFadeIn);
            hashTable.Add("from", 0f);
            hashTable.Add("to", 1f);
            hashTable.Add("time", overlayTweenTime);
            hashTable.Add("easetype", iTween.EaseType.easeOutCubic);
            hashTable.Add("onupdate", "OverlayFadeInOnUpdate"); // Tween経由で渡されたvalueを返すメソッドを指定
            hashTable.Add("oncomplete", "OverlayFadeInOnComplete"); // TweenがcompleteしたときのCallBackメソッドを指定

            // Alpha and callback start at 0, so the first frame matches the start of the tween.
            this.overlayBG.alpha = 0f;
            if(this.overlayAlphaFadeInCallback != null) {
                this.overlayAlphaFadeInCallback(0.0f);
            }
            iTween.ValueTo(this.gameObject, hashTable);
        }

        /// <summary>
        /// Called by iTween with each eased value, setting both the overlay alpha and the avatar
        /// pose.
        /// </summary>
        void OverlayFadeInOnUpdate(float value)
        {
            this.overlayBG.alpha = value;
            if(this.overlayAlphaFadeInCallback != null) {
                this.overlayAlphaFadeInCallback(value);
            }
        }

        /// <summary>
        /// Sends the exact final value 1, then clears the flag, which ends the wait in
        /// OverLayFadeInAnimation.
        /// </summary>
        void OverlayFadeInOnComplete()
        {
            this.isOverlayFadeIn = false;
            if(this.overlayAlphaFadeInCallback != null) {
                this.overlayAlphaFadeInCallback(1.0f);
            }
            this.overlayAlphaFadeInCallback = null;
        }

        /// <summary>
        /// オーバーレイDeactiveアニメーション
        /// </summary>
        /// <returns></returns>
        IEnumerator OverLayFadeOutAnimation(System.Action callBack, System.Action<float> alphaCallback)
        {
            if (overlayBG == null)
            {
                yield return null;
            }

            // Mirrors the fade-in, waiting for OverlayFadeOutOnComplete to clear isOverlayFadeOut.
            FadeOutTweenStart(alphaCallback);

            do
            {
                yield return null;
            } while (isOverlayFadeOut);

            if (callBack != null)
            {
                callBack();
            }
        }

        /// <summary>
        /// オーバーレイDeactive（フェードアウト）
        /// </summary>
        void FadeOutTweenStart(System.Action<float> alphaCallback)
        {
            // Same setup as the fade-in, but the value runs from 1 down to 0.
            this.overlayAlphaFadeOutCallback = alphaCallback;
            isOverlayFadeOut = true;

            Hashtable hashTable = new Hashtable();

            hashTable.Add("name", TweenNameOverlayFadeOut);
            hashTable.Add("from", 1f);
            hashTable.Add("to", 0f);
            hashTable.Add("time", overlayTweenTime);
            hashTable.Add("easetype", iTween.EaseType.easeOutCubic);
            hashTable.Add("onupdate", "OverlayFadeOutOnUpdate"); // Tween経由で渡されたvalueを返すメソッドを指定
            hashTable.Add("oncomplete", "OverlayFadeOutOnComplete"); // TweenがcompleteしたときのCallBackメソッドを指定

            // Alpha and callback start at 1, matching the start of the tween.
            this.overlayBG.alpha = 1f;
            if(this.overlayAlphaFadeOutCallback != null) {
                this.overlayAlphaFadeOutCallback(1.0f);
            }
            iTween.ValueTo(this.gameObject, hashTable);
        }

        /// <summary>
        /// Called by iTween with each eased value from 1 down to 0.
        /// </summary>
        void OverlayFadeOutOnUpdate(float value)
        {
            this.overlayBG.alpha = value;
            if(this.overlayAlphaFadeOutCallback != null) {
                this.overlayAlphaFadeOutCallback(value);
            }
        }

        /// <summary>
        /// Sends the exact final value 0, then clears the flag, which ends the wait in
        /// OverLayFadeOutAnimation.
        /// </summary>
        void OverlayFadeOutOnComplete()
        {
            this.isOverlayFadeOut = false;
            if(this.overlayAlphaFadeOutCallback != null) {
                this.overlayAlphaFadeOutCallback(0.0f);
            }
            this.overlayAlphaFadeOutCallback = null;
        }
    }
}
