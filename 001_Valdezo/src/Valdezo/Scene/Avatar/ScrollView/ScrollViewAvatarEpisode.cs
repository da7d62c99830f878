/*
 * Builds a scrolling list of episodes for the avatar targeted by AvatarSceneManager, and starts an
 * episode event script when an unlocked row is tapped. PanelActivate picks the master episodes
 * whose Avatar_id matches that avatar and sorts them by required avatar level. It attaches each
 * episode's reward rows and marks the first episode above the avatar's current level as next. It
 * may append a coming-soon row, hands the rows to the base view, then scrolls near the first
 * unread episode. SetTheContents lays out each row as coming soon, shown or hidden, with new and
 * stone badges set from read state and rewards, while OnStart installs the tap handler.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバターのエピソード一覧シーンのスクロールビュー
    /// </summary>
    public class ScrollViewAvatarEpisode : ScrollViewAvatarSimple<ScrollViewAvatarEpisode.Data>
    {
        /// <summary>
        /// One list row: either a real episode with its reward rows, or a coming-soon placeholder
        /// that has no episode.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            public bool isCommingSoon;
            public MasterEpisode masterEpisode;
            /// <summary>
            /// PanelActivate sets this on at most one row, the first one whose required level is
            /// above the avatar's level.
            /// </summary>
            public bool isNextIconLabelEnable = false;
            public List<MasterEpisodeReward> masterEpisodeRewardList;

            /// <summary>
            /// maserEpisode持ちの方
            /// </summary>
            /// <param name="masterEpisode"></param>
            /// <param name="masterEpisodeRewardList"></param>
            public Data(MasterEpisode masterEpisode, List<MasterEpisodeReward> masterEpisodeRewardList)
            {
                this.masterEpisode = masterEpisode;
                this.masterEpisodeRewardList = masterEpisodeRewardList;
            }

            /// <summary>
            /// masterEpisodeを持ってない Comming Soon設定時の方
            /// </summary>
            /// <param name="isCommingSoon"></param>
            public Data(bool isCommingSoon)
            {
                // The placeholder leaves masterEpisode and masterEpisodeRewardList null;
                // SetTheContents returns for it before either is touched.
                this.isCommingSoon = isCommingSoon;
            }
        }

        /// <summary>
        /// Localization key of a format string that receives the episode's Story_number as its
        /// first argument.
        /// </summary>
        private static readonly string LOCALIZATION_EPISODE_FORMAT_KEY = "Avatar_EpisodeNumberText";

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
        public void PanelActivate()
        {
            // とりあえずデータだけロードしてセットにかかる。
            List<Data> allDataSet = new List<Data>();

            // Works on a new list copied from the master episode collection.
            List<MasterEpisode> masterEpisodeList_ = new List<MasterEpisode>(DataManager.MasterData.MasterEpisode);

            List<MasterEpisode> masterEpisodesByAvatarList = masterEpisodeList_.FindAll(
                    delegate (MasterEpisode obj)
                    {
                        // Keeps only the episodes whose Avatar_id equals the target avatar's
                        // master Avatar_id.
                        return obj.Avatar_id == AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.MasterAvatar.Avatar_id;
                    }
                );
            // マスターAvatarIdでフィルター

            if (masterEpisodesByAvatarList != null)
            {
                // Ascending by required Avatar_level, using subtraction: levels 5 and 2 compare as
                // 3, so the level 2 episode comes first.
                masterEpisodesByAvatarList.Sort((x, y) => { return x.Avatar_level - y.Avatar_level; });
            }

            // After the loop this holds the last episode in sorted order, the highest level one,
            // and its Coming_soon value decides whether a placeholder row is added.
            MasterEpisode tmpMasterEpisode = null;
            bool isAllCheckFlag;
            // Stays -1 until an unread episode is found, then holds that episode's row index in
            // allDataSet.
            int firstNotCheckedEpisodeIndex = -1;
            foreach (MasterEpisode data in masterEpisodesByAvatarList)
            {
                tmpMasterEpisode = data;

                List<MasterEpisodeReward> masterEpisodeRewardList = DataManager.MasterData.MasterEpisodeReward.FindAll
                (
                    delegate (MasterEpisodeReward obj)
                    {
                        return obj.Episode_id == data.Episode_id;
                    }
                );

                // True when the episode's read state is anything other than Checked.
                isAllCheckFlag = FindData.DidCheckEpisode(data.Episode_id) != StoryReadState.Checked;

                // Only the first unread episode is recorded; the count taken before Add equals the
                // index that row is about to get.
                if (isAllCheckFlag && firstNotCheckedEpisodeIndex == -1)
                {
                    // 未読の一番最初のEpisodeIndex(最初の行に表示される)が何番かを探す
                    firstNotCheckedEpisodeIndex = allDataSet.Count;
                }

                allDataSet.Add(new Data(data, masterEpisodeRewardList));
            }

            // Nextマークをつけるやつ（ひとつのみだと思われ）
            foreach (Data data in allDataSet)
            {
                // Rows are in level order, so the first one above the current level gets the next
                // label. With levels 1, 3 and 5 and the avatar at level 3, the level 5 row is
                // marked, and break stops any further marking.
                if (data.masterEpisode != null && data.masterEpisode.Avatar_level > AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level)
                {
                    data.isNextIconLabelEnable = true;
                    break;
                }
            }

            // The coming-soon row goes at the end, after the next label is chosen, and only when
            // the highest-level episode has Coming_soon equal to 1.
            if (tmpMasterEpisode != null && tmpMasterEpisode.Coming_soon == 1)
            {
                // Hiddenデータの追加
                allDataSet.Add(new Data(true));
            }

            // The rows must be handed to the base view before the scroll position below is set.
            PanelActivate(allDataSet);

            // Scrolls so the first unread row sits three rows below the top, clamped at 0: unread
            // row 5 scrolls to 2, and unread row 1 scrolls to 0. With no unread episode the
            // position is left alone.
            if (firstNotCheckedEpisodeIndex >= 0)
            {
                // 表示位置を移動する
                firstNotCheckedEpisodeIndex -= 3;
                if (firstNotCheckedEpisodeIndex <= 0)
                {
                    firstNotCheckedEpisodeIndex = 0;
                }
                SetScrollPositionByIndex(firstNotCheckedEpisodeIndex);
            }
        }

        /// <summary>
        /// データのソートの実装,
        /// </summary>
        /// <param name="dataOriginalCopyList">Data original copy list.</param>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            // ソートはしない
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
            // Iconの指定

            if (data.isCommingSoon)
            {
                // Placeholder rows get only the coming-soon layout with the stone badge off, and
                // return before masterEpisode, which is null here, is used.
                cell.SetUp(ScrollRowAvatarSimple.ContainerType.COMMING_SOON, ScrollRowAvatarSimple.Mode.SIMPLE);
                cell.badgeContainer.SetStoneBadgeEnable(false);
                return;
            }

            ScrollRowAvatarSimple.ContainerType containerType = ScrollRowAvatarSimple.ContainerType.SHOW;

            // An episode that needs a higher avatar level than the current one is shown as HIDDEN.
            if (data.masterEpisode.Avatar_level > AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level)
            {
                containerType = ScrollRowAvatarSimple.ContainerType.HIDDEN;
            }

            cell.SetUp(containerType, ScrollRowAvatarSimple.Mode.SIMPLE);
            // The stone badge is turned off first. Each branch below turns it back on only when it
            // finds a matching reward.
            cell.badgeContainer.SetStoneBadgeEnable(false);

            if (containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
            {
                // Labelテキストの指定
                string episodeLabelString = string.Format(Localization.Get(LOCALIZATION_EPISODE_FORMAT_KEY), data.masterEpisode.Story_number);

                // The left label shows the formatted episode number and the right label shows the
                // story name.
                cell.showContainer.SetContainerShowLeftLabel(episodeLabelString);
                cell.showContainer.SetContainerShowRightLabel(data.masterEpisode.Story_name);

                // バッジの追加
                bool isAllCheckFlag = FindData.DidCheckEpisode(data.masterEpisode.Episode_id) == StoryReadState.Checked;

                // The new badge stays on while the episode is not Checked.
                cell.badgeContainer.SetNewBadgeEnable(!isAllCheckFlag);

                bool isStoneBadgeEnable = false;

                if (!isAllCheckFlag && data.masterEpisodeRewardList.Count >= 0)
                {
                    // The stone badge appears only for unread episodes that have a reward with
                    // Type 11. Each match overwrites the label, so the last such reward's Count is
                    // shown.
                    foreach (MasterEpisodeReward entity in data.masterEpisodeRewardList)
                    {
                        if (entity.Type == 11)
                        {
                            isStoneBadgeEnable = true;
                            cell.badgeContainer.SetStoneLabel(entity.Count);
                        }
                    }
                }

                cell.badgeContainer.SetStoneBadgeEnable(isStoneBadgeEnable);

                return;
            }

            // HIDDENのとき

            // 好感度レベルのバッジが必要だx
            cell.badgeContainer.SetGoodFriendLevelBadgeEnable(true);
            // A hidden row shows the avatar level needed to open the episode.
            cell.badgeContainer.SetGoodFriendLevelLabel(data.masterEpisode.Avatar_level);

            // Hidden rows use the same unread and Type 11 reward rule for the stone badge as shown
            // rows.
            bool checkedFlag = FindData.DidCheckEpisode(data.masterEpisode.Episode_id) == StoryReadState.Checked;

            bool isStoneHiddenBadgeEnable = false;

            if (!checkedFlag && data.masterEpisodeRewardList.Count >= 0)
            {
                foreach (MasterEpisodeReward entity in data.masterEpisodeRewardList)
                {
                    if (entity.Type == 11)
                    {
                        isStoneHiddenBadgeEnable = true;
                        cell.badgeContainer.SetStoneLabel(entity.Count);
                    }
                }
            }

            cell.badgeContainer.SetStoneBadgeEnable(isStoneHiddenBadgeEnable);
        }

        /// <summary>
        /// OnNormalTapのコールバック
        /// </summary>
        /// <param name="row">Row.</param>
        private void OnNormalTapAction(ScrollRowAvatarSimple row)
        {
            // Only SHOW rows react to a tap; hidden and coming-soon rows ignore it.
            if (row.containerType == ScrollRowAvatarSimple.ContainerType.SHOW)
            {
                Data data = GetDataByCell(row);

                if (data == null)
                {
                    return;
                }

                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                // Starts the Episode script for the episode's avatar, numbered by Story_number,
                // with Avatar_EpisodeList passed as the display. int.Parse throws if Story_number
                // is not an integer string.
                EventManager2.Instance.StartScript(EventManager2.EventType.Episode, data.masterEpisode.Avatar_id, int.Parse(data.masterEpisode.Story_number), null, GameManager.Displays.Avatar_EpisodeList);
            }
        }
    }
}
