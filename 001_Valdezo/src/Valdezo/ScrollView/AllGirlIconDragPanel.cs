/*
 * Shows a player's cards as a horizontally scrolling grid of icon columns, three icons per column,
 * using a fixed pool of 27 cells created once. PanelActivate stores the card list, tap callbacks
 * and display kind, marks unseen cards, sorts through SortUtility via ResetPanel and fills cells
 * in order. UpdatePanel, a sort-condition choice and the order button repeat that refill. When
 * there are more than 27 cards, UpdateCellGroupList moves a whole column from one end of the group
 * list to the other and gives it the next or previous three cards. PanelDeactivate clears the
 * state and hides every cell.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Dialog.Sort;

namespace Valdezo.ScrollView
{
    public class AllGirlIconDragPanel : AbstractValdezoDragPanel<AllGirlIconCell>
    {
        [SerializeField]
        private IconSorter iconSorter_;

        // セルプレハブ
        [SerializeField]
        private AllGirlIconCell cellPrefab_;

        // スクロールバー
        [SerializeField]
        private UISlider scrollBar_;

        /// <summary>
        /// Pool dimensions: 9 groups of 3 cells, so at most 27 icons exist whatever the card count.
        /// </summary>
        public static readonly int MaxCellGroup = 9;
        public static readonly int MaxCellMember = 3;
        public static readonly int MaxPage = 5;
        public static readonly float PagePosY = -60f;
        public static readonly float PageDistance = 75f;

        public List<UISprite> PageList_
        {
            get { return pageList_; }
            set { pageList_ = value; }
        }
        private List<UISprite> pageList_ = new List<UISprite>();

        private float basePosX_;

        /// <summary>
        /// Selects which stored sort parameters SortUtility.GetSortParameter returns; every sort
        /// and refill here reads through it.
        /// </summary>
        private Valdezo.Utility.SortDisplay display_;

        // スクロールバーを表示する最小表示件数
        private int ScrollbarShowItemMin_;

        // ソート後の更新時処理
        private System.Action<AllGirlIconCell> UpdateCellAction_
        {
            get;
            set;
        }

        // ソート後の更新時処理
        private System.Action<int> UpdatePanelAction_
        {
            get;
            set;
        }

        // ソートウィンドウ更新処理
        private System.Action ResetPanelAction_
        {
            get;
            set;
        }

        /// <summary>
        /// The unsorted input; every ResetPanel rebuilds girlSortList_ from it, and each cell's
        /// Index_ points into the sorted list.
        /// </summary>
        private List<PlayerCardInfo> girlOriginalList_ = new List<PlayerCardInfo>();
        public List<PlayerCardInfo> GirlOriginalList_ {
            get { return girlOriginalList_; }
        }
        private List<PlayerCardInfo> girlSortList_ = new List<PlayerCardInfo>();
        public List<PlayerCardInfo> GirlSortList_ {
            get { return girlSortList_; }
        }
        
        protected override void CreateCell()
        {
            // Each cell is parented before its position and scale are set, so both are local to
            // cellParentpanel_; all cells start inactive until SetCellContents shows them.
            for (int i = 0; i < MaxCellGroup; ++i)
            {
                var cellList = new List<AllGirlIconCell>();

                for (int j = 0; j < MaxCellMember; ++j)
                {
                    AllGirlIconCell cell = UnityEngine.Object.Instantiate(cellPrefab_) as AllGirlIconCell;
                    cell.CachedTransform_.parent = cellParentpanel_.cachedTransform;
                    cell.CachedTransform_.localPosition = Vector3.zero;
                    cell.CachedTransform_.localScale = Vector3.one;
                    cell.CachedGameObject_.SetActive(false);

                    cellList.Add(cell);
                }

                CellGroupList_.AddLast(cellList);
            }
        }

        protected override void OnAwake()
        {

        }

        /// <summary>
        /// The panel starts deactivated, so PanelActivate must be called before it shows anything.
        /// </summary>
        protected override void OnStart()
        {
            // 非アクティブ状態にしておく
            this.PanelDeactivate();
        }
        
        public void PanelActivate(float basePosX, List<PlayerCardInfo> girlList, System.Action<AllGirlIconCell> normalTapAction, System.Action<AllGirlIconCell> longTapAction, Valdezo.Utility.SortDisplay display, int scrollbarShowItemMin, bool isLessonExclusiveUse = false, bool isAdvanceBaseSelect = false, System.Action resetPanelAction = null)
        {
            ScrollbarShowItemMin_ = scrollbarShowItemMin;
            basePosX_ = basePosX;
            NormalTapAction_ = normalTapAction;
            LongTapAction_ = longTapAction;
            ResetPanelAction_ = resetPanelAction;
            display_ = display;

            // The caller's list is kept by reference, and SetReadStatus writes IsNew on its
            // entries.
            this.girlOriginalList_ = girlList;
            this.SetReadStatus(girlOriginalList_);

            // 対象ウィジェットの表示
            if (display != SortDisplay.GirlsAdvanceMaterialSelect)
            {
                // For every display except advance material select, the sorter is shown and the
                // stored attributes, condition and order drive the first sort.
                iconSorter_.gameObject.SetActive(true); 
                var sortParameter = SortUtility.GetSortParameter(display_);
                ResetPanel(sortParameter.AttributeList, sortParameter.Condition, sortParameter.SortOrder);

                // 必須
                var conditionTable = new List<SortCondition>()
                {
                    // 得意属性
                    SortCondition.BeGoodAtPink,
                    SortCondition.BeGoodAtOrange,
                    SortCondition.BeGoodAtYellow,
                    SortCondition.BeGoodAtGreen,
                    SortCondition.BeGoodAtBlue,

                    // 能力値
                    SortCondition.Performance,

                    // レア度
                    SortCondition.Rarity,

                    // レベル
                    SortCondition.Level,

                    // HP
                    SortCondition.HitPoint,

                    // スキル
                    SortCondition.Skill,

                    // 進化
                    SortCondition.Advance,

                    // ユニット
                    SortCondition.Unit,

                    // 入手日時
                    SortCondition.Obtain,

                    // お気に入り
                    SortCondition.Favorite,
                };

                // ソートモードの取得（初期は全カード表示）
                var mode = IconSorter.Mode.Normal;
                // レッスン発動の場合
                if (isLessonExclusiveUse)
                {
                    // 発動カードソートを追加
                    conditionTable.Add(SortCondition.LessonExclusiveUse);
                }
                // 進化カードの場合
                else if (isAdvanceBaseSelect)
                {
                    // 進化許可ソートを追加
                    conditionTable.Add(SortCondition.EvolvePermit);
                    // 進化モードへ
                    mode = IconSorter.Mode.EvolveCard;
                }

                // The table always holds fourteen conditions. LessonExclusiveUse is added when
                // isLessonExclusiveUse is true; otherwise EvolvePermit and EvolveCard mode are
                // used when isAdvanceBaseSelect is true, so the lesson flag wins if both are set.
                // SortDecideAction receives the user's later choice.
                iconSorter_.Initialize(mode, conditionTable, sortParameter.Condition, sortParameter.SortOrder, SortDecideAction);
            }
            else
            {
                // フィルターは無効
                iconSorter_.gameObject.SetActive(false);

                // Advance material select hides the sorter and shows all attributes sorted by
                // level, descending, without reading the stored parameters.
                var attributeList = new List<ValdezoAttribute>();
                attributeList.Add(ValdezoAttribute.All);
                // ソート
                ResetPanel(attributeList, SortCondition.Level, SortOrder.Desc);

            }

            // セルパーツのポジション設定
            int girlCount = 0;
            // Cells are filled in group order, so group g member m gets sorted index g * 3 + m
            // while the pool lasts. Once the count runs out, each remaining inner loop breaks at
            // once and leaves those cells untouched.
            foreach (var cellList in CellGroupList_)
            {
                foreach (var cell in cellList)
                {
                    if (girlCount >= girlSortList_.Count)
                    {
                        break;
                    }

                    // セルの中身をセット
                    this.SetCellContents(cell, girlCount);

                    // ポジション確定
                    cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 26f, 0f), girlCount);

                    girlCount++;
                }
            }

            // コンテンツ選択条件ウィジェットの表示
            iconSorter_.ActivateConditionObject(); 

            CachedGameObject_.SetActive(true);
            
            // 反射アニメ更新
            UpdateReflectionAnim();
        }

        /// <summary>
        /// Passing a list replaces and re-marks the card data; passing null re-sorts the current
        /// list with the stored sort parameters.
        /// </summary>
        public void UpdatePanel(List<PlayerCardInfo> list = null)
        {
            if (list != null) {
                this.girlOriginalList_ = list;
                this.SetReadStatus(girlOriginalList_);
            }

            // セルの非表示
            this.HideIconCell();

            // プレイヤーの抽出

            var sortParameter = SortUtility.GetSortParameter(display_);
            ResetPanel(sortParameter.AttributeList, sortParameter.Condition, sortParameter.SortOrder);

            // セルパーツのポジション設定
            int girlCount = 0;
            foreach (var cellList in CellGroupList_)
            {
                foreach (var cell in cellList)
                {
                    if (girlCount >= girlSortList_.Count)
                    {
                        // Reached only when the cards run out before the pool does; with 27 or
                        // more cards this call does not activate the panel.
                        CachedGameObject_.SetActive(true);
                        break;
                    }

                    // セルの中身をセット
                    this.SetCellContents(cell, girlCount);

                    // ポジション確定
                    cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 26f, 0f), girlCount);

                    girlCount++;
                }
            }

            // 反射アニメ更新
            UpdateReflectionAnim();

            // サイズが満たずに進んでしました際にドラッグ禁止に
            Invoke("SetDragIfFits", 0.01f);
        }

        /// <summary>
        /// Both callbacks are optional. UpdateCellAction_ runs on each filled cell, and
        /// UpdatePanelAction_ receives the sorted count after every ResetPanel; PanelDeactivate
        /// clears both.
        /// </summary>
        public void SetActions(
            System.Action<AllGirlIconCell> updateCellAction = null, 
            System.Action<int> updatePanelAction = null)
        {
            this.UpdateCellAction_ = updateCellAction;
            this.UpdatePanelAction_ = updatePanelAction;
        }

        protected void ResetPanel(List<ValdezoAttribute> attributes, SortCondition condition, SortOrder order)
        {
            // SpringPanelの取得
            var sort = scrollView_.GetComponent<SpringPanel>();
            // Only an existing SpringPanel is retargeted, to the origin; none is added here.
            if (sort != null)
            {
                // すぐに戻ることによる不自然な挙動を修正
                sort.target = Vector3.zero;
            }

            // ソート実行
           this.girlSortList_ = SortUtility.GetSortGirls(display_, girlOriginalList_, attributes, condition, order);

            // パラメータ初期化
            InitPanel();

            // 全体の具合に応じてアンカーを拡大
            cellParentpanel_.rightAnchor.absolute = (int)(basePosX_ + girlSortList_.Count / 3f * AllGirlIconCell.DistanceX);
            // The right anchor grows by a third of DistanceX per card: 10 cards give basePosX_
            // plus 3.33 DistanceX, cast to int. Resetting and then updating the anchors applies it
            // immediately.
            cellParentpanel_.ResetAnchors();
            cellParentpanel_.UpdateAnchors();

            // 外部からの更新
            if (UpdatePanelAction_ != null)
            {
                UpdatePanelAction_(girlSortList_.Count);
            }

            // ■所定の表示件数に届いてない場合、スクロールバーは表示しない
            if (scrollBar_ != null)
            {   
                // The threshold is inclusive: with ScrollbarShowItemMin_ at 10, ten cards show the
                // bar and nine hide it.
                if (this.girlSortList_.Count >= ScrollbarShowItemMin_)
                {
                    scrollBar_.gameObject.SetActive(true);
                    
                }
                else
                {
                    scrollBar_.gameObject.SetActive(false);
                }
            } 
        }

        /// <summary>
        /// Compares where the content ends, the cell parent's x plus the scroll view's content
        /// width, with this widget's width. Example: parent x 20 and bounds 500 give 520, which is
        /// under a 700-wide panel, so disableDragIfFits is set true.
        /// </summary>
        public void SetDragIfFits() {
            float width_panel = base.gameObject.GetComponent<UIWidget>().localSize.x;
            float width_content_local = cellParentpanel_.gameObject.transform.localPosition.x + scrollView_.bounds.size.x;

            if (width_content_local < width_panel) {
                scrollView_.disableDragIfFits = true;
            } else {
                scrollView_.disableDragIfFits = false;
            }
        }

        /// <summary>
        /// Also run from OnStart before any card list exists, so it must not depend on one;
        /// HideIconCell only walks the cell pool.
        /// </summary>
        public void PanelDeactivate()
        {
            // パラメータ初期化
            InitPanel();

            // セルの非表示
            this.HideIconCell();

            basePosX_ = 0f;
            this.girlOriginalList_ = null;

            // リセット用のアクションを全て削除
            UpdateCellAction_ = null;
            UpdatePanelAction_ = null;

            // ソート条件ウィジェットの非表示
            iconSorter_.DeactivateConditionObject();

            CachedGameObject_.SetActive(false);
        }

        /// <summary>
        /// Each card's IsNew is set from browse history before any IDs are added, so this pass
        /// still flags those cards as new. All new IDs then go to AddHistory in a single call,
        /// which is skipped when none are new.
        /// </summary>
        private void SetReadStatus(List<PlayerCardInfo> cardList) {
            // 未閲覧カードIDリストの生成
            var historyIdList = new List<int>();
            foreach (var girl in cardList) {
                // 未閲覧かどうか判定
                var isNew = BrowseUtility.IsNew(girl.CardInfo.CardId, Browse.Girls);
                girl.IsNew = isNew;
                if (isNew) {
                    historyIdList.Add(girl.CardInfo.CardId);
                }
            }

            // 未閲覧カードが存在する場合はカードクリア情報に追加
            if (historyIdList.Count > 0) {
                BrowseUtility.AddHistory(historyIdList, Browse.Girls);
            }
        }

        // 反射アニメ更新
        private void UpdateReflectionAnim()
        {
            foreach(var cell in this.CellGroupList_.SelectManyCells())
            {
            }
        }

        // セルのポジション確定
        private Vector3 SetCellPostion(Vector3 basePos, int index)
        {
            // Index i sits in column i / 3 and row i % 3, with the middle row offset by half a
            // column. Example: index 4 is column 1, row 1, at x = basePos.x + 1.5 * DistanceX and
            // y = basePos.y + CenterIconPosY.
            var positionX = 0f;
            var positionY = 0f;

            switch (index % AllGirlIconDragPanel.MaxCellMember)
            {
                case 0:
                    positionX = basePos.x + AllGirlIconCell.DistanceX * (index / MaxCellMember);
                    positionY = basePos.y + AllGirlIconCell.UpperIconPosY;
                    break;

                case 1:
                    positionX = basePos.x + AllGirlIconCell.DistanceX * 0.5f + AllGirlIconCell.DistanceX * (index / MaxCellMember);
                    positionY = basePos.y + AllGirlIconCell.CenterIconPosY;
                    break;

                case 2:
                    positionX = basePos.x + AllGirlIconCell.DistanceX * (index / MaxCellMember);
                    positionY = basePos.y + AllGirlIconCell.LowerIconPosY;
                    break;
            }

            return new Vector3(positionX, positionY, 0f);
        }

        private void SetCellContents(AllGirlIconCell cell, int index)
        {
            cell.Index_ = index;
            // The index must be below girlSortList_.Count; every caller in this class checks that
            // first.
            cell.PlayerCardInfo_ = this.girlSortList_[index];

            // セルの情報反映
            AllGirlIconCellBuilder.SetInfo(cell, SortUtility.GetSortParameter(display_).Condition);

            // セルの中身を表示
            cell.TouchPosOnCell_ = Vector3.zero;
            // The touch point from any earlier use of this pooled cell is cleared just above; the
            // optional callback then sees the filled, visible cell.
            cell.CachedGameObject_.SetActive(true);

            // セルのアクションがあれば実行
            if(this.UpdateCellAction_ != null)
            {
                this.UpdateCellAction_(cell);
            }
        }

        /// <summary>
        /// The value is the scroll distance divided by the scrollable width, with the column count
        /// being the card count divided by three, rounded up. Example: 7 cards give (7 + 2) / 3 = 3
        /// columns, so for a DistanceX of 200 and a 500-wide view the bar reads position / 100.
        /// </summary>
        public override void UpdateScrollBar()
        {
            if (scrollBar_ == null) { return; }

            // 現状の確認
            var position = -scrollView_.transform.localPosition.x;
            // 最終的なセルパーネルの大きさ
            var size = ((girlSortList_.Count + 2) / 3) * AllGirlIconCell.DistanceX;

            // 動かせる距離に対する現状の割合
            scrollBar_.value = position / (size - scrollView_.panel.GetViewSize().x);
        }

        // セルのポジション調整用（3枚1日付で動的にパーツを動かす）
        public override void UpdateCellGroupList()
        {
            // Recycling only starts past 27 cards; with fewer, every card already has its own
            // cell.
            if (girlSortList_.Count <= MaxCellGroup * MaxCellMember)
            {
                return;
            }

            // The first-group branch moves the last group in front, and the else branch moves the
            // first group behind; one call moves at most one column.
            if (IsPartCellGroupInPanel(CellGroupList_.First.Value))
            {
                // 先頭要素がパネル外になった場合の処理

                // 先頭の一日分のセルをリストから一時的に取り出して、後に移動させる
                if (CellGroupList_.First.Value[0].Index_ - MaxCellMember < 0)
                {
                    // 先頭リストの表示可能な最後の一日部位をソートしても末尾には現れないものとして、処理を終了
                    return;
                }

                // The guard above requires a column before the front one. Example: a first group
                // holding indices 3, 4, 5 makes the last group show 0, 1, 2 one DistanceX to its
                // left; only x changes, so each member keeps its row's y.
                var cellList = CellGroupList_.Last.Value;
                for (var i = 0; i < cellList.Count; ++i)
                {
                    var tmpCell = cellList[i];

                    // セルの中身のセット
                    this.SetCellContents(tmpCell, CellGroupList_.First.Value[i].Index_ - AllGirlIconDragPanel.MaxCellMember);

                    // ポジションの変換（1日分ずらす）
                    var position = tmpCell.CachedTransform_.localPosition;
                    position.x = CellGroupList_.First.Value[i].CachedTransform_.localPosition.x - AllGirlIconCell.DistanceX;

                    // ポジションのセット
                    tmpCell.CachedTransform_.localPosition = position;
                }

                // 先頭から再配置
                CellGroupList_.RemoveLast();
                // Reorders the linked group list so First is again the leftmost column.
                CellGroupList_.AddFirst(cellList);
            }

            else if (IsPartCellGroupInPanel(CellGroupList_.Last.Value))
            {

                // 妥当性が無い場合は、処理終了
                if (CellGroupList_.Last.Value[0].Index_ + AllGirlIconDragPanel.MaxCellMember >= girlSortList_.Count)
                {
                    return;
                }

                // 終端要素がパネル外になった場合の処理
                var cellList = CellGroupList_.First.Value;
                // Example with 29 cards: a last group holding 24, 25, 26 makes the first group
                // show 27 and 28 one DistanceX to the right. Its third cell is skipped and keeps
                // its old index, content and position.
                for (var i = 0; i < cellList.Count; ++i)
                {
                    var tmpCell = cellList[i];

                    // セルの中身のセット
                    var girlListCount = CellGroupList_.Last.Value[i].Index_ + AllGirlIconDragPanel.MaxCellMember;

                    // 妥当性が無い場合は、スキップ
                    if (girlListCount >= girlSortList_.Count)
                    {
                        continue;
                    }

                    // 優先されたソートデータをセット
                    this.SetCellContents(tmpCell, girlListCount);

                    // ポジションの変換（1日分ずらす）
                    var position = tmpCell.CachedTransform_.localPosition;
                    position.x = CellGroupList_.Last.Value[i].CachedTransform_.localPosition.x + AllGirlIconCell.DistanceX;

                    // ポジションのセット
                    tmpCell.CachedTransform_.localPosition = position;
                }

                // リストの配置を変更
                CellGroupList_.RemoveFirst();
                CellGroupList_.AddLast(cellList);
            }
        }

        private void HideIconCell()
        {
            foreach (var cellList in CellGroupList_)
            {
                foreach (var cell in cellList)
                {
                    cell.CachedGameObject_.SetActive(false);
                }
            }
        }

        // ソート条件決定時処理
        private void SortDecideAction(Valdezo.Dialog.Sort.IconSorter.SortData data)
        {
            // 表示
            ScreenManager.Instance_.ExecActionInModalLayer(() => {
                // With isResetPanel_ set and a reset callback present, the callback handles the
                // rebuild. Otherwise the panel re-sorts itself with the chosen attributes and
                // condition but keeps the stored sort order.
                if (data.isResetPanel_ && ResetPanelAction_ != null)
                {
                    var parameter = SortUtility.GetSortParameter(display_);
                    SortUtility.GetSortGirls(display_, girlOriginalList_,
                            new List<ValdezoAttribute>(data.attributeHash_), data.condition_, parameter.SortOrder);
                    ResetPanelAction_();
                }else
                {
                    // セルの非表示
                    HideIconCell();

                    var parameter_ = SortUtility.GetSortParameter(display_);
                    ResetPanel(new List<ValdezoAttribute>(data.attributeHash_), data.condition_, parameter_.SortOrder);

                    // Same refill as UpdatePanel: all cells were hidden first, so unused pool
                    // cells stay hidden.
                    int girlCount = 0;
                    foreach (var cellList in CellGroupList_)
                    {
                        foreach (var cell in cellList)
                        {
                            if (girlCount >= girlSortList_.Count)
                            {
                                CachedGameObject_.SetActive(true);
                                break;
                            }

                            // セルの中身をセット
                            this.SetCellContents(cell, girlCount);

                            // ポジション確定
                            cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 26f, 0f), girlCount);

                            girlCount++;
                        }
                    }

                    // 反射アニメ更新
                    UpdateReflectionAnim();

                    // サイズが満たずに進んでしました際にドラッグ禁止に
                    Invoke("SetDragIfFits", 0.01f);
                }
            });
        }

        // ソート条件ボタン
        public void OnSortConditionBtn()
        {
            // 遊びを加えたので効果音追加
            MainSoundManager.Instance_.PlaySE(
            SeConst.PopupOpen);          

            // ソートウィンドウの描画
            var parameter = SortUtility.GetSortParameter(display_);
            // The sorter opens on the stored attributes, copied into a new set, and on the stored
            // condition; the choice comes back through SortDecideAction.
            iconSorter_.ActivateSorterPanel(new HashSet<ValdezoAttribute>(parameter.AttributeList), parameter.Condition);
        }

        // ソート順ボタン
        public void OnSortOrderBtn()
        {
            // 遊びを加えたので効果音追加
            MainSoundManager.Instance_.PlaySE(
            SeConst.Ok);              

            ScreenManager.Instance_.ExecActionInModalLayer(() => {
                // SpringPanelの取得
                var sort = scrollView_.GetComponent<SpringPanel>();
                if (sort != null)
                {
                    // すぐに戻ることによる不自然な挙動を修正
                    sort.target = Vector3.zero;
                }

                // セルの非表示
                HideIconCell();

                var parameter_ = SortUtility.GetSortParameter(display_);
                // The order passed to ResetPanel is whatever iconSorter_.SetOrder returns for the
                // stored order; attributes and condition stay as stored.
                ResetPanel(parameter_.AttributeList, parameter_.Condition, iconSorter_.SetOrder(parameter_.SortOrder));

                int girlCount = 0;
                foreach (var cellList in CellGroupList_)
                {
                    foreach (var cell in cellList)
                    {
                        if (girlCount >= girlSortList_.Count)
                        {
                            CachedGameObject_.SetActive(true);
                            break;
                        }

                        // セルの中身をセット
                        this.SetCellContents(cell, girlCount);

                        // ポジション確定
                        cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 26f, 0f), girlCount);

                        girlCount++;
                    }
                }

                // 反射アニメ更新
                UpdateReflectionAnim();

                // サイズが満たずに進んでしました際にドラッグ禁止に
                Invoke("SetDragIfFits", 0.01f);
            });
        }
    }
}
