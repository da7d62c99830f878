/*
 * Display for the mens-heart material screen. On activation start it waits for displayManager_ to
 * finish setting the avatar background. On activation complete it calls Setup. Setup builds a
 * static, centred marquee showing a localized tap notice anchored to a widget. It then fills the
 * icon list with the player's normal level-up material counts. Each icon click plays a sound and
 * opens a detail dialog focused on that icon's category and rarity.
 */
using UnityEngine;
using System.Collections;

//--- アバター・メンハート用スクリプト。
namespace Valdezo.Scene.Avatar.MensHeart
{
    public sealed class AvatarMensHeartDisplay : AvatarDisplayBase
    {
        #region SerializeField
        /// <summary>
        /// The grid-backed list of icons filled in Setup.
        /// </summary>
        [SerializeField] AvatarMensHeartList mensHeartListObj;
        /// <summary>
        /// The widget the marquee text is anchored to.
        /// </summary>
        [SerializeField] UIWidget marqueeAnchorPoint;
        #endregion

        //--- マーキーに出すタップ案内文のローカライズキー。
        private static readonly string LOCALIZATION_KEY_OF_TAP_CHECK = "Avatar_MensHeartGetTapNotice";
        

        //--- OK.
        private bool Valid()
        {
            // Only the list is checked; marqueeAnchorPoint is not checked.
            if (mensHeartListObj == null)
            {
                Valdezo.Debug.Log.Error("mensHeartListObj is not set.");
                return false;
            }  

            return true;
        }
        
        //--- インスペクターで値が変更された時に呼ばれる。
        private void OnValidate()
        {
            // Validation only logs, and only in the editor outside play mode on active objects.
            if (!Application.isPlaying)
            {
                if (NGUITools.GetActive(this))  //アクティブかチェック。
                {
                    Valid();
                }
            }
        }

		private void Setup() 
		{
            // The marquee is reset first, then the list is filled.
            ResetMarquee();
            // isMiracleSence is left at false, so the counts come from the level-up material list.
            // The click delegate also enables every matched icon's collider.
            mensHeartListObj.SetUp(OnClickMensHeart);
        }
    
        //--- マーキー設定。
        private void ResetMarquee()
        {
            // Localization.Get resolves the key at call time, so the text follows the language
            // active when the display opens.
            string marqueeText = Localization.Get(LOCALIZATION_KEY_OF_TAP_CHECK);

            // Compared with the episode list, this marquee is static Text, centred, with no
            // action, and extends from 0 to 1920.
            Marquee_.resetMarqueeFrame(
                new Vector4(0f, 969f, 1920f, 112f), //マーキー枠の頂点。
                new Vector3(0.75f, 0.2f, 0.8f),     //マーキー枠の背景色。
                0f,                                //拡張枠の最小値。
                1920f,                              //拡張枠の最大値。
                CommonUI.Marquee.textType.Text,         //テキストタイプ。(静止テキストか動くマーキーか)
                CommonUI.Marquee.textAline.Center,        //テキスト位置。
                CommonUI.Marquee.actionType.Non,        //動作オプション。
                -1,                                  //アクション時間。
                10,                       //行の高さ。
                34                        //フォントサイズ。
                );

            //--- テキストとつなげて表示するアンカーポイントを設定。
            Marquee_.setAnchorParams(marqueeAnchorPoint.cachedTransform, new float[]{1f, 0f, 0f, 1f}, new int[]{0, 0, 0, 0}, -1);

            // The text is given after the frame and anchor are configured.
            Marquee_.resetMarqueeText(new string[]{marqueeText});
            // The marquee is activated only after frame, anchor and text are all set.
            Marquee_.setActivate(true);
        }

        //--- Displayの開始。
        public override IEnumerator OnActivateStart()
        {
            // Yielding on StartCoroutine makes activation wait until the background coroutine has
            // finished.
            yield return StartCoroutine(displayManager_.SetBackgroundByAvatar());
        }

        //--- Displayの開始完了。
        public override IEnumerator OnActivateComplete()
        {
            // Setup runs on every activation, so counts are refreshed each time the display opens.
            Setup();
            yield break;
        }

        //--- Displayが閉じる時。
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        //--- DisplayManagerで判定するのに使ってる。
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.Avatar_MensHeart; } }

        //--- クリックしたらアイコンの種類と数が出るダイアログを出す。
        private void OnClickMensHeart(MensHeartIcon icon)
        {
            // The sound plays before the dialog is opened.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            var dialog = OpenDialog<Valdezo.Dialog.Avatar.AvatarMensHeartDetailDialog>(Valdezo.Dialog.Avatar.AvatarMensHeartDetailDialog.PREFAB_PATH);
            // The dialog is focused by the clicked icon's category and rarity; its counts are not
            // passed.
            dialog.SetUpModeDetail(new Valdezo.Dialog.Avatar.AvatarMensHeartDetailDialog.FocusMaterialType(icon.Category, icon.Rarity));
        }
    }
}
