/*
 * Drives the avatar dress-up screen through the display lifecycle coroutines of its base class.
 * Activation start blocks the marquee and waits for the avatar background; activation complete
 * fills the dress-up plate from the avatar chosen in AvatarSceneManager. After the transition it
 * plays one of two entry motions at random and may open a review popup. The marquee flag set at
 * activation start is cleared again when the screen starts to close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Avatar;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Review;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.Avatar.AvatarDressUpAfter;

namespace Valdezo.Scene.Avatar.AvatarDressUp
{
    /// <summary> アバター 衣装変更 ダイアログ </summary>
    public class AvatarDressUpDisplay : AvatarDisplayBase
    {
        /// <summary>アバタードレスアッププレート</summary>
        [UnityEngine.SerializeField]
        private AvatarDressUpPlate dressUpPlate;

        /// <summary> 表示中身のディスプレイ </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.Avatar_DressUp; }
        }
        /// <summary>画面が消えるときの処理</summary>
        public override IEnumerator OnDeactivateStart()
        {
            this.Marquee_.InvalidActivate_ = false;

            yield break;
        }

        /// <summary>画面が消えた後の処理</summary>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// アクティベート開始イベント
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            this.Marquee_.InvalidActivate_ = true;
            // The activate-start step does not finish until the background coroutine has
            // completed.
            yield return this.StartCoroutine(this.displayManager_.SetBackgroundByAvatar());
        }

        /// <summary>
        /// アクティベート後のイベント
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            // The plate is filled only after activation completes, from whatever target avatar
            // AvatarSceneManager holds at that moment.
            this.SetUp();
            yield break;
        }

        /// <summary>トランジションが終了した後の処理</summary>
        public override IEnumerator OnTransitionEnd()
        {
            yield return StartCoroutine(base.OnTransitionEnd());
            // The entry motion starts only once the base transition coroutine has run to its end.
            this.StartAccessMotion();

            //Reviewプレートのチェックとオープン
            if (!this.IsOpenDialogs() && ReviewRouteChecker.Instance.CheckCompletedRoute(410))
            {
                // The popup opens only when no dialog is already open and route 410 reports as
                // completed; the same route id is passed to open it.
                ReviewRouteChecker.Instance.OpenReviewPopup(410, "Avatar_DressUp", false);
            }
        }

        /// <summary>初期化処理</summary>
        private void SetUp()
        {
            this.dressUpPlate.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
        }
        
        /// <summary>
        /// 入室時のモーションを鳴らす
        /// </summary>
        private void StartAccessMotion()
        {
            // スクリプトを実行リストを作成
            List<int> scriptIdList = new List<int>() {
                AvatarBehaviourConst.Script_200,
                AvatarBehaviourConst.Script_201,
            };

            //　スクリプトIDをランダムに取得する
            int exec_script_index = UnityEngine.Random.Range(0, scriptIdList.Count);
            // Random.Range with int bounds excludes the upper bound. The index is therefore 0 or
            // 1, and each of the two scripts is picked with equal chance.
            int scriptId = scriptIdList[exec_script_index];

            //　アバターのビヘイビアにスクリプトを実行する
            GameManager.Instance_.ScriptEngineCall(scriptId, new Action(() => {
                // The action handed to the script call puts the shared avatar into wait mode.
                CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();
            }));
        }

        public static readonly string KEY_CACHE_DRESSUP = "AvatarDressUp";
    }
}
