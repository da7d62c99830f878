/*
 * Lists the target avatar's secret question entries and plays an entry's script when an unlocked
 * row is tapped. SetPanelActivate picks the MasterAvatarSecret rows whose avatar_id matches the
 * target avatar's AvatarId, in master order, since SortData returns its input unchanged.
 * SetCellType makes a row HIDDEN when its avatar_level is above the avatar's current level and
 * SHOW otherwise, and SetTheContents lays it out to match. A tap on a SHOW row turns avatarEffect
 * on, runs the script with scriptEndAction, records the entry as read and refreshes its new badge.
 * StopAvatarEffect stops the avatar script and voice and turns the effect off.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバター画面の秘密２０の質問のスクロールビュー
    /// </summary>
    public class ScrollViewAvatarSecret : ScrollViewAvatarSimple<ScrollViewAvatarSecret.Data>
    {
        public delegate void AvatarEffectDelegate(bool isEnable);
        /// <summary>
        /// Called with true when a script starts and with false in StopAvatarEffect; it may be
        /// null.
        /// </summary>
        public AvatarEffectDelegate avatarEffect;

        public class Data
        {
            public MasterAvatarSecret masterAvatarSecret;

            public Data(MasterAvatarSecret masterAvatarSecret)
            {
                this.masterAvatarSecret = masterAvatarSecret;
            }
        }

        /// <summary>
        /// Passed to ScriptEngineCall as the end callback. It is read at tap time, so it must be
        /// set before a row is tapped.
        /// </summary>
        public System.Action scriptEndAction;

        /// <summary>
        /// OnNormalTap時にセルごとのアクション
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // OnNormalTapAction_を書き換える
            NormalTapAction_ = OnNormalTapAction;
        }

        /// <summary>
        /// パネル表示。
        /// </summary>
        public void SetPanelActivate()
        {
            // とりあえずデータだけロードしてセットにかかる。
            List<Data> allDataSet = new List<Data>();  

            foreach(MasterAvatarSecret entity in DataManager.MasterData.MasterAvatarSecret)
            {
                if(entity.avatar_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId)
                {
                    allDataSet.Add(new Data(entity));
                }
            }

            PanelActivate(allDataSet);
        }

        /// <summary>
        /// データのソートの実装,
        /// </summary>
        /// <param name="dataOriginalCopyList">Data original copy list.</param>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            return dataOriginalCopyList;

        }

        /// <summary>
        /// セルへのデータセットのコールバック。
        /// 表示条件に応じてセルの中のどの親オブジェクトを表示するか制御することで、
        /// Singleかmultiかに対応する。
        /// セルの大小に対応する場合はsetCellScaleをオーバーライドして、スケール調整する
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="index">Index.</param>
        /// <param name="data">Data.</param>
        protected override void SetTheContents(ScrollRowAvatarSimple cell, int index, Data data)
        {

            ScrollRowAvatarSimple.ContainerType containerType = SetCellType(data);
            cell.SetUp(containerType, ScrollRowAvatarSimple.Mode.SIMPLE);
            
            if(containerType == ScrollRowAvatarSimple.ContainerType.HIDDEN)
            {
                // Hidden rows hide the secret container, show the required avatar level and keep
                // the new badge off.
                cell.showSecretTwentyContainer.SetVisible(false);
                cell.badgeContainer.SetGoodFriendLevelBadgeEnable(true);
                cell.badgeContainer.SetGoodFriendLevelLabel(data.masterAvatarSecret.avatar_level);
                cell.badgeContainer.SetNewBadgeEnable(false);
            }
            else
            {
                // Shown rows swap the normal show container for the secret container, which holds
                // the formatted secret_no and the title.
                cell.showContainer.SetVisible(false);
                cell.badgeContainer.SetStoneBadgeEnable(false);
                cell.showSecretTwentyContainer.SetVisible(true);
                cell.showSecretTwentyContainer.SetSecretTwentyLeftLabel(string.Format(Localization.Get("Avatar_SecretTwenty_Question"), data.masterAvatarSecret.secret_no));
                cell.showSecretTwentyContainer.SetSecretTwentyRightLabel(data.masterAvatarSecret.title);

                // The new badge comes from browse history for this secret's id.
                bool isNew = BrowseUtility.IsNew(data.masterAvatarSecret.id, Browse.AvatarSecret);
                cell.badgeContainer.SetNewBadgeEnable(isNew);
            }
        }
           
        private ScrollRowAvatarSimple.ContainerType SetCellType(Data data)
        {
            ScrollRowAvatarSimple.ContainerType containerType = ScrollRowAvatarSimple.ContainerType.SHOW;

            // 規定のレベルに到達しているか。
            if (data.masterAvatarSecret.avatar_level > AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level)
            {
                // Cell表示デザインタイプの指定
                containerType = ScrollRowAvatarSimple.ContainerType.HIDDEN;
            }

            return containerType;
        }

        public void SetScriptEndAction(System.Action endAction)
        {
            scriptEndAction = endAction;
        }

        /// <summary>
        /// OnNormalTapのコールバック
        /// </summary>
        /// <param name="row">Row.</param>
        private void OnNormalTapAction(ScrollRowAvatarSimple row)
        {
            // The data is fetched for every tap but used only in the SHOW branch.
            Data data = GetDataByCell(row);

            if (row.containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
            {
                // アニメーションの開始
                if (avatarEffect != null)
                {
                    // The effect starts before the script, and the read history is written after
                    // the script is started.
                    avatarEffect(true);
                }

                StartScriptEngine(data.masterAvatarSecret.script_id, scriptEndAction);

                // 既読管理
                BrowseUtility.AddHistory(data.masterAvatarSecret.id, Browse.AvatarSecret);
                // Queried again after AddHistory, so the badge reflects the updated history.
                bool isNew = BrowseUtility.IsNew(data.masterAvatarSecret.id, Browse.AvatarSecret);
                row.badgeContainer.SetNewBadgeEnable(isNew);
            }
        }

        private void StartScriptEngine(int scriptId, System.Action endAction)
        {
            GameManager.Instance_.ScriptEngineCall(scriptId, endAction);
        }

        public void StopAvatarEffect()
        {
            // Stops the avatar's script handle, returns it to wait mode and stops voice before
            // turning the effect off.
            CommonUIManager.Instance_.AvatarManager_.StopScriptHandle();
            CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();

            MainSoundManager.Instance_.StopVoice(true);

            // アニメーションの停止
            if(avatarEffect != null)
            {
                avatarEffect(false);
            }
        }
    }
}
