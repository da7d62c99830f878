/*
 * Builds the avatar slot list. Owned avatars, ordered by MasterAvatar.Sort, fill the slots the
 * player's level has opened, and the remaining slots become add or lock cells. Slot counts and the
 * levels that open them come from MasterPlayerLevel. While the rows are built, each records
 * whether its first-appearance or unlock animation still has to play, and those facts are saved in
 * UserPreference right away, so each animation is scheduled once. OnUpdate asks visible cells to
 * play pending animations until every row reports done. Tapping a main cell opens the avatar
 * detail, tapping an add cell opens InvitationCenter, and textures cached under KEY_OF_CACHE are
 * cleared when the view is destroyed.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバター一覧シーンのスクロールビュー
    /// </summary>
    public class ScrollViewAvatarList : ScrollViewWrapper<ScrollRowAvatarList, ScrollViewAvatarList.AvatarListScrollData>
    {
        /// <summary>
        /// 出現時にアニメーションが必要な情報
        /// </summary>
        [System.Serializable]
        public sealed class AvatarListScrollData
        {
            public PlayerAvatarInfo avatarInfo;
            public bool isNew;
            public bool isAnimationApper = false;
            public bool isAnimationUnlock = false;
            /// <summary>
            /// Defaults to true, so rows with no pending animation count as finished in the
            /// all-done checks.
            /// </summary>
            public bool isAnimationEnded = true;
            public ScrollRowAvatarList.CellType cellType;
            /// <summary>
            /// Player level at which this slot opens.
            /// </summary>
            public int apperLevel; 

            /// <summary>
            /// Constructor for an empty slot: ADD when the slot is already open, LOCK otherwise,
            /// with no avatar attached.
            /// </summary>
            public AvatarListScrollData(int getAvaiableLevel, bool isGetAvailable)
            {
                this.apperLevel = getAvaiableLevel;

                if (isGetAvailable)
                {
                    cellType = ScrollRowAvatarList.CellType.ADD;
                }
                else
                {
                    cellType = ScrollRowAvatarList.CellType.LOCK;
                }
            }

            /// <summary>
            /// Constructor for a slot that holds an owned avatar; it always produces a MAIN cell.
            /// </summary>
            public AvatarListScrollData(int getAvaiableLevel, PlayerAvatarInfo avatarInfo)
            {
                this.apperLevel = getAvaiableLevel;

                if (avatarInfo == null)
                {
                    Valdezo.Debug.Log.Error("avatarInfo is null, Invalid!!");
                }

                this.avatarInfo = avatarInfo;

                // Whether this avatar's first-appearance animation has already been recorded in
                // the user preference list.
                bool isAnimationEndedFlag = DataManager.UserPreference.AvatarIsFirstApperAnimEndedIdList.Contains(avatarInfo.MasterAvatar.Avatar_id);

                cellType = ScrollRowAvatarList.CellType.MAIN;

                // 未読であれば、アニメーションを行う
                isNew = Valdezo.Utility.BrowseUtility.IsNew(avatarInfo.MasterAvatar.Avatar_id, Browse.Avatar);
                
                // On first sight the appear animation is marked pending and the avatar id is
                // recorded and saved at once, so later calls to PanelActivate will not schedule
                // the animation again.
                if (!isAnimationEndedFlag)
                {
                    this.isAnimationApper = true;
                    this.isAnimationEnded = false;

                    if ( !DataManager.UserPreference.AvatarIsFirstApperAnimEndedIdList.Contains(avatarInfo.MasterAvatar.Avatar_id))
                    {
                        DataManager.UserPreference.AvatarIsFirstApperAnimEndedIdList.Add(avatarInfo.MasterAvatar.Avatar_id);
                        UserPreferenceUtility.Save(DataManager.UserPreference);
                    }
                }
            }

            /// <summary>
            /// Marks an unlock animation as pending. PanelActivate calls it for add slots opened
            /// since the last level it recorded.
            /// </summary>
            public void SetUnlockAnimation()
            {
                this.isAnimationUnlock = true;
                this.isAnimationEnded = false;
            }
        }

        /// <summary>
        /// Cache key under which TextureCacher holds this view's textures; OnDestroy clears that
        /// key.
        /// </summary>
        public static readonly string KEY_OF_CACHE = "ScrollViewAvatarList";

        /// <summary>
		/// OnNormalTap時にセルごとのアクション
		/// </summary>
		protected override void OnStart()
        {
            base.OnStart();

            // OnNormalTapAction_を書き換える
            NormalTapAction_ = OnNormalTap;
        }

        void OnDestroy()
        {
			Valdezo.Common.TextureCacher.ClearByKey(KEY_OF_CACHE);
        }

        /// <summary>
        /// パネル表示。
        /// </summary>
        public void PanelActivate()
        {
            // とりあえずデータだけロードしてセットにかかる。
            List<AvatarListScrollData> allDataSet = new List<AvatarListScrollData>();

            // DataManage.PlayerDataをコピーして、ソートする。
            List<PlayerAvatarInfo> dataOriginalCopyList = new List<PlayerAvatarInfo>(DataManager.PlayerData.AvatarList);

            // Owned avatars are placed into slots in ascending MasterAvatar.Sort order.
            dataOriginalCopyList.Sort((x, y) => { return x.MasterAvatar.Sort - y.MasterAvatar.Sort; });

            // Maps each avatar cap (Avatar_max) to the lowest player level that reaches it.
            Dictionary<int, int> avatarLvDictionary = new Dictionary<int, int>();

            List<MasterPlayerLevel> copiedMasterPlayerLevelList = new List<MasterPlayerLevel>(DataManager.MasterData.MasterPlayerLevel);

            copiedMasterPlayerLevelList.Sort((x, y) => { return x.Player_level - y.Player_level; });

            // The list is already in level order, so the first entry seen for a cap is its lowest
            // level, and the comparison below keeps the minimum either way.
            foreach (MasterPlayerLevel masterPlayerLevelEntity in copiedMasterPlayerLevelList)
            {
                if (avatarLvDictionary.ContainsKey(masterPlayerLevelEntity.Avatar_max))
                {
                    if (avatarLvDictionary[masterPlayerLevelEntity.Avatar_max] > masterPlayerLevelEntity.Player_level)
                    {
                        avatarLvDictionary[masterPlayerLevelEntity.Avatar_max] = masterPlayerLevelEntity.Player_level;
                    }
                }
                else
                {
                    avatarLvDictionary.Add(masterPlayerLevelEntity.Avatar_max, masterPlayerLevelEntity.Player_level);
                }
            }

            int maxAvatarNumber = 0;
            if (avatarLvDictionary.Count > 0)
            {
                // The key of the last entry enumerated is used as the total slot count; with no
                // entries the count stays 0 and no slots are built.
                maxAvatarNumber = global::System.Linq.Enumerable.Last<KeyValuePair<int, int>>(avatarLvDictionary).Key;
            }
            
            int addedAvatarMount = 0;
            int lastAddedMaxCondition = 0;

            // Each entry adds (its cap minus the previous cap) slots that open at its player
            // level. With {3:1, 4:10, 6:20}, a player at level 10 and two owned avatars, the slots
            // are two avatars and one ADD at level 1, one ADD at level 10, and two LOCK at level
            // 20.
            foreach (KeyValuePair<int, int> item in avatarLvDictionary)
            {
                var maxKind = item.Key;
                var playerLevel = item.Value;

                // Stops once maxAvatarNumber slots exist.
                if(addedAvatarMount >= maxAvatarNumber)
                {
                    break;
                }

                for (int i = 0; i < maxKind - lastAddedMaxCondition; i++)
                {
                    if (playerLevel <= DataManager.PlayerData.PlayerInfo.Level)
                    {
                        // Owned avatars fill open slots in order. Open slots beyond the owned
                        // count become ADD cells, and closed slots are always LOCK.
                        if (addedAvatarMount < dataOriginalCopyList.Count)
                        {
                            allDataSet.Add(new AvatarListScrollData(playerLevel, dataOriginalCopyList[addedAvatarMount]));
                        }
                        else
                        {
                            allDataSet.Add(new AvatarListScrollData(playerLevel, true));
                        }
                    }
                    else
                    {
                        allDataSet.Add(new AvatarListScrollData(playerLevel, false));
                    }
                    addedAvatarMount++;
                }
                // Remembers this cap so the next entry adds only the difference.
                lastAddedMaxCondition = item.Key;
            }

            // 解放アニメーションのチェック ＆ フラグを読み込みをvirtualに読み込む

            int lastShowLevel = DataManager.UserPreference.AvatarUnlockAnimationLastShowLevel;

            foreach(AvatarListScrollData data in allDataSet)
            {
                if(data.cellType == ScrollRowAvatarList.CellType.ADD)
                {
                    // An add slot animates only if it opened above the level stored last time.
                    // With 5 stored and a slot at level 10, the slot animates; after the save
                    // below stores 10, it does not animate again.
                    if(lastShowLevel < data.apperLevel)
                    {
                        // addセルがunlockアニメーション対象
                        data.SetUnlockAnimation();
                    }
                }
            }

            // Records the current player level so each unlock animation is scheduled once.
            DataManager.UserPreference.AvatarUnlockAnimationLastShowLevel = DataManager.PlayerData.PlayerInfo.Level;
            UserPreferenceUtility.Save(DataManager.UserPreference);
     
            // Computed up front so OnUpdate can return at once when nothing is pending.
            isAllCellAnimationEnded = true;
            foreach(AvatarListScrollData data in allDataSet)
            {
                if (!data.isAnimationEnded)
                {
                    isAllCellAnimationEnded = false;
                    break;
                }
            }

            base.PanelActivate(allDataSet);
        }

        /// <summary>
        /// データのソートの実装,
        /// </summary>
        /// <param name="dataOriginalCopyList">Data original copy list.</param>
        protected override List<AvatarListScrollData> SortData(List<AvatarListScrollData> dataOriginalCopyList)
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
        protected override void SetTheContents(ScrollRowAvatarList cell, int index, AvatarListScrollData data)
        {
            // タップ座標をいったんクリアする.
            cell.TouchPosOnCell_ = Vector3.zero;

            // The cell receives the whole data row and lays itself out from it.
            cell.SetUp(data);
        }

        /// <summary>
        /// 通常のクリックを行った時にセル側に通知される関数。
        /// 例）表示切り替え (コメント許可)
        /// </summary>
        /// <param name="cell">Cell.</param>
        public void OnNormalTap(ScrollRowAvatarList cell)
        {
            // MAIN selects the tapped avatar by PlayerAvatarId and fades to the detail display,
            // ADD fades to InvitationCenter, and LOCK does nothing.
            if (cell.type == ScrollRowAvatarList.CellType.MAIN)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);

                AvatarListScrollData data = GetDataByCell(cell);

                AvatarSceneManager.RefreshTargetAvatarData(data.avatarInfo.AvatarInfo.PlayerAvatarId);

                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_Detail, Color.black, true, null);
            }
            else if (cell.type == ScrollRowAvatarList.CellType.ADD)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InvitationCenter, Color.black, true, null);
            }
        }

        /// <summary>
        /// 画面表示中のセルを全てアニメーションしたか
        /// </summary>
        bool isAllCellAnimationEnded = true;

        /// <summary>
        /// スクロール画面で、画面表示中のセルがアニメーションする
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();

            // アニメーションが終わっていた場合は、以降の処理が不要
            if(isAllCellAnimationEnded)
            {
                // Once every row has finished animating, no per-frame scan is done.
                return;
            }

            bool isAnimationStandBySnap = false;
            
            foreach(List<ScrollRowAvatarList> cellList in CellGroupList_)
            {
                foreach(ScrollRowAvatarList cell in cellList)
                {
                    // Skips inactive cells, indexes with no data, rows already finished, and cells
                    // whose group is not at least partly inside the panel.
                    if(!cell.gameObject.activeSelf)
                    {
                        // 非表示中のセル
                        continue;
                    }

                    if (!IsExistDataByIndex(cell.Index_))
                    {
                        // Dataに存在していない場合は処理を飛ばす。
                        continue;
                    }
                    
                    // アニメーションが完了済みであれば、次にいく
                    if (GetDataByCell(cell).isAnimationEnded)
                    {
                        continue;
                    }

                    // スクロール画面の表示Cellを取り出す
                    if(!IsPartCellGroupInPanel(cellList))
                    {
                        continue;
                    }

                    // 表示位置にいる場合はアニメーションを行う
                    cell.OnScreen();
                    // Marks that at least one cell was asked to animate in this frame.
                    isAnimationStandBySnap = true;
                }
            }

            // 表示中のセルのアニメーションがひとつでもあった場合は新たに表示されたセルを含めて全てのセルのアニメーションが完了したか情報の更新を行う
            if(isAnimationStandBySnap)
            {
                // Rechecked over all rows only on frames where some cell was sent OnScreen. This
                // loop only reads isAnimationEnded and never sets it.
                isAllCellAnimationEnded = true;
                foreach (AvatarListScrollData data in DataSortList_)
                {
                    if (!data.isAnimationEnded)
                    {
                        isAllCellAnimationEnded = false;
                        break;
                    }
                }
            }
        }
    }
}
