/*
 * Runs the dress-up costume list: an animated scroll view over the player's costumes, sorted by
 * attribute set, condition, order and the current costume position tab. PanelActivate restores
 * saved sort settings, sets up the IconSorter and hands over a copy of the player's costume list.
 * SortData sorts that data, saves the settings and toggles the empty and not-found texts, while
 * SetTheContents fills each row. Sorter callbacks, the order button and tab changes update the
 * stored settings and call PanelUpdate(-1). A short timer restarted by each sort keeps the slide
 * sound quiet right after a rebuild, and tapping a row either reports its costume or scrolls to
 * it.
 */
using Valdezo.Debug;
using Valdezo.Dialog.Sort;
using Valdezo.Scene.Avatar.AvatarDressUp;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using System.Collections.Generic;
using System;
using System.Linq;
using Valdezo.Common;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    public sealed class ScrollViewAvatarDressUp : AnimationScrollView<ScrollRowAvatarDressUp, PlayerCostumeInfo>
    {
        [SerializeField]
        private IconSorter iconSorter_;

        [SerializeField]
        private UILabel conditionRightLabel;
        [SerializeField]
        private UILabel conditionLeftLabel;
        [SerializeField]
        private UILabel notFindText;
        [SerializeField]
        private UILabel emptyText;
        
        /// <summary>
        /// Attribute filter; InitilizeIconSorter resets it to just All, and the sorter's decision
        /// callback can replace it.
        /// </summary>
        private HashSet<ValdezoAttribute> sortAttributes_ = new HashSet<ValdezoAttribute>();
        /// <summary>
        /// These defaults are replaced by LoadLocalSaveParameter on each PanelActivate.
        /// </summary>
        private SortCondition sortCondition_ = SortCondition.Rarity;
        private SortOrder sortOrder_ = SortOrder.Asc;

        /// <summary>
        /// The current costume position tab, passed into every sort alongside the other settings.
        /// </summary>
        CostumePosition partsType;
        public delegate void OnClickDressRowDelegate(PlayerCostumeInfo data);
        public OnClickDressRowDelegate onClickDressRow;

        /// <summary>
        /// The conditions offered by the sorter; a saved condition is restored only if it appears
        /// in this list.
        /// </summary>
        private static List<SortCondition> conditionKeys = new List<SortCondition>() {
            SortCondition.Performance,        //パフォーマンス順
            SortCondition.Rarity,          // レア度順
            SortCondition.Level,                   // レベル順
            SortCondition.FashionableRevolution,   // コスト倍率順
            SortCondition.Unit,   // ユニット
            SortCondition.Obtain
            };
        /// <summary>
        /// Only these two orders are accepted back from saved preferences.
        /// </summary>
        private static SortOrder[] enableSortOrder = new SortOrder[] {
            SortOrder.Asc, 	     // 昇順
            SortOrder.Desc	     // 降順
        };
        /// <summary>
        /// 戻した時にいきなり切り替わる問題対応
        /// </summary>
        private int lastChangeCurrentNo = -1;

        //ダイアログ表示直後にすぐに移動対策
        private static readonly float startedTime = 0.2f;
        /// <summary>
        /// Seconds since the last sort, advanced in Update until it reaches the 0.2 threshold;
        /// SortData resets it to 0.
        /// </summary>
        private float startedTimeTmp = 0f;
        private bool isStartedWaitCompolete
        {
            get
            {
                // Becomes true once at least 0.2 seconds have passed since the last sort.
                return startedTime <= startedTimeTmp;
            }
        }

        /// <summary>
        /// 読み込んだリストのカウント
        /// </summary>
        public int playerCostumeListCount
        {
            get;
            private set;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        protected override void Update()
        {
            base.Update();

            // Counting stops once the threshold is reached, so the value stays near 0.2 instead of
            // growing without bound.
            if (startedTimeTmp < startedTime)
                startedTimeTmp += UnityEngine.Time.deltaTime;
        }
        /// <summary>
        /// データの取得
        /// </summary>
        /// <returns></returns>
        protected override List<PlayerCostumeInfo> SortData(List<PlayerCostumeInfo> dataOriginalCopyList)
        {
            // Resetting both values makes the next current-row change count as a new move and
            // restarts the quiet period for the slide sound.
            lastChangeCurrentNo = -1;
            startedTimeTmp = 0f;

            // Sorts the list received here using the current attributes, condition, order and tab.
            var sortCostumeList = SortUtility.GetSortCostume(SortDisplay.Avatar_DressUp, dataOriginalCopyList, sortAttributes_.ToList(), sortCondition_, sortOrder_, partsType, true);

            // Preferences are checked after every sort, but written only when the order or
            // condition differs from the stored values.
            SaveLocalParameter();

            // The empty text means the player owns no costumes. The not-found text means costumes
            // exist but none survive the sort, for example 10 owned and 0 left after the tab and
            // filters.
            if(dataOriginalCopyList.Count <= 0)
            {
                emptyText.cachedGameObject.SetActive(true);
                notFindText.cachedGameObject.SetActive(false);
                // The collider is disabled only here and is re-enabled once the list has costumes.
                GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                emptyText.cachedGameObject.SetActive(false);
                GetComponent<BoxCollider>().enabled = true;
                notFindText.cachedGameObject.SetActive(sortCostumeList.Count <= 0);
            }

            // This count reflects the sorted list, not the number of costumes owned.
            playerCostumeListCount = sortCostumeList.Count;


            return sortCostumeList;
        }

        protected override void SetTheContents(ScrollRowAvatarDressUp cell, int index, PlayerCostumeInfo data)
        {
            // Rows show performance text unless sorting by Level, in which case they show level
            // text.
            var textMode = ScrollRowAvatarDressUp.TextMode.Paformance;

            if (sortCondition_ == SortCondition.Level)
            {
                textMode = ScrollRowAvatarDressUp.TextMode.LV;
            }

            cell.SetUp(data, textMode);
        }

        /// <summary>
        /// Plays the slide sound only when the current row moves to a different index that has
        /// data, and only after 0.2 seconds have passed since the last sort.
        /// </summary>
        protected override void OnChangeCurrentNo(int currentNo)
        {
            if (IsExistDataByIndex(currentNo))
            {
                // Remembering the last index stops the same row from replaying the sound; it is
                // updated even while the sound is held back.
                if (lastChangeCurrentNo != currentNo)
                {
                    //動いた後
                    var isFocusMove = currentNo != -1 //FocusしてからのSe
                                   && isStartedWaitCompolete ;//ダイアログ直後の動き対策
                    lastChangeCurrentNo = currentNo;
                    if (isFocusMove)
                    {
                        //動きのSe
                        // ここで流れるSEを Ok_simple_slide_window と共通にしたので ここのSEを止めてからOK_simple_slideを流す
                        MainSoundManager.Instance_.StopAllSE();
                        MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
                    }
                }
            }
        }
        protected override void Start()
        {
            base.Start();
            // Row taps are routed to OnNoarmalTapAction.
            NormalTapAction_ = OnNoarmalTapAction;
        }

        /// <summary>
        /// 更新（初期化）
        /// </summary>
        public void PanelActivate(PlayerAvatarInfo playerAvatarInfo, CostumePosition tabType)
        {
            // Cached dress-up textures are dropped here before loading, and again in OnDestroy.
            TextureCacher.ClearByKey(AvatarDressUpDisplay.KEY_CACHE_DRESSUP);
            
            partsType = tabType;

            // Saved settings must load before the sorter is initialised, because Initialize
            // receives the current condition and order.
            LoadLocalSaveParameter();

            InitilizeIconSorter();

            // A new list is built so that sorting does not reorder the player's stored costume
            // list.
            List<PlayerCostumeInfo> dataList = new List<PlayerCostumeInfo>(DataManager.PlayerData.CostumeList);

            PanelActivate(dataList, 0);
        }

        public void ChangeTabType(CostumePosition tabType)
        {
            // Selecting the tab already shown does nothing; a different tab is stored and the list
            // is rebuilt with PanelUpdate(-1).
            if(partsType != tabType)
            {
                partsType = tabType;
                PanelUpdate(-1);
            }
        }

        private void InitilizeIconSorter()
        {
            // Each activation resets the attribute filter to All, so chosen attributes are not
            // kept across activations, unlike condition and order.
            sortAttributes_ = new HashSet<ValdezoAttribute>();
            sortAttributes_.Add(ValdezoAttribute.All);
            iconSorter_.OnUpdateConditionLabel = UpdateSortConditionLabel;
            iconSorter_.Initialize(IconSorter.Mode.Normal, conditionKeys, sortCondition_, sortOrder_, IconSorterOnDicisionButton);
            iconSorter_.ActivateConditionObject();

        }

        private void SaveLocalParameter()
        {
            int sort = (int)sortOrder_;
            int filter = (int)sortCondition_;

            // Compares against the stored preferences so that a save happens only on a change.
            bool isUpdate = (DataManager.UserPreference.AvatarDressUpConditionsSort != sort || DataManager.UserPreference.AvatarDressUpConditionsFilter != filter);

            if (isUpdate)
            {
                DataManager.UserPreference.AvatarDressUpConditionsSort = (int)sort;
                DataManager.UserPreference.AvatarDressUpConditionsFilter = (int)filter;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }
        }

        private void LoadLocalSaveParameter()
        {
            // A saved int is used only if it is a defined enum value and also in the allowed list;
            // otherwise Asc and Rarity are used, e.g. a stored condition missing from
            // conditionKeys falls back to Rarity.
            int sort = DataManager.UserPreference.AvatarDressUpConditionsSort;

            SortOrder newSortOrder = SortOrder.Asc;
            // ソートオーダー整合性チェック
            if (Enum.IsDefined(typeof(SortOrder), sort))
            {
                bool isValid = false;
                for (int i = 0; i < enableSortOrder.Length; i++)
                {
                    if ((int)enableSortOrder[i] == sort)
                    {
                        isValid = true;
                        break;
                    }
                }
                if (isValid)
                {
                    newSortOrder = (SortOrder)sort;
                }
            }

            sortOrder_ = newSortOrder;

            int filter = DataManager.UserPreference.AvatarDressUpConditionsFilter;

            SortCondition newSortCondition = SortCondition.Rarity;

            // ソート条件整合性チェック
            if (Enum.IsDefined(typeof(SortCondition), filter))
            {
                bool isValid = false;
                for (int i = 0; i < conditionKeys.Count; i++)
                {
                    if ((int)conditionKeys[i] == filter)
                    {
                        isValid = true;
                        break;
                    }
                }
                if (isValid)
                {
                    newSortCondition = (SortCondition)filter;
                }
            }

            sortCondition_ = newSortCondition;
        }

        private void IconSorterOnDicisionButton(IconSorter.SortData data)
        {
            bool isUpdateSortInParam = false;

            // The sets are compared by reference, so a different set instance counts as a change
            // even with the same contents.
            if (sortAttributes_ != data.attributeHash_)
            {
                sortAttributes_ = data.attributeHash_;
                isUpdateSortInParam = true;
            }
            if (sortCondition_ != data.condition_)
            {
                sortCondition_ = data.condition_;
                isUpdateSortInParam = true;
            }

            // Sort order is not taken from this data; it changes only through OnSortOrderBtn.
            if (isUpdateSortInParam)
            {
                PanelUpdate(-1);
            }
        }

        private void UpdateSortConditionLabel(string conditionText, string upText, string downText)
        {
            conditionRightLabel.text = upText;
            conditionLeftLabel.text = downText;
        }

        public void OnSortConditionBtn()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
            iconSorter_.ActivateSorterPanel(sortAttributes_, sortCondition_);
        }
        public void OnSortOrderBtn()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            // モーダル状態で呼び出す。
            ScreenManager.Instance_.ExecActionInModalLayer(() =>
            {
                SortOrder lastSortOrder = sortOrder_;
                sortOrder_ = iconSorter_.SetOrder(sortOrder_);

                if (lastSortOrder != sortOrder_)
                {
                    PanelUpdate(-1);
                }
            });

        }

        private void OnNoarmalTapAction(ScrollRowAvatarDressUp cell)
        {
            // A tap on a row that is not current scrolls to it; a tap on the current row reports
            // its costume to onClickDressRow when the row has data and a listener is set.
            if (currentNoGroup == cell.Index_)
            {
                if (IsExistDataByIndex(cell.Index_) && onClickDressRow != null)
                {
                    PlayerCostumeInfo data = GetDataByCell(cell);
                    onClickDressRow(data);
                }
            }
            else
            {
                FitGroupNo(cell.Index_);
            }
        }

        protected override void OnDestroy()
        {
            // Clears the same cache key as PanelActivate before the base teardown runs.
            TextureCacher.ClearByKey(AvatarDressUpDisplay.KEY_CACHE_DRESSUP);
            base.OnDestroy();
        }
    }
}
