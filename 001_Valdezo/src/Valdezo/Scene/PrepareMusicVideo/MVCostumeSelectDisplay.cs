/*
 * Drives the music-video costume screen, where the player picks head, body and leg costumes before
 * a music video starts. Each activation picks the avatar, splits the owned costumes into three
 * per-position lists, and builds one ChangeCostumeTargetData entry per position from the server's
 * default costume. It then rebuilds the avatar, opens the first tab that has costumes and sets the
 * three shortcut buttons. Cell taps and the shortcut buttons all change the stored target IDs,
 * then rebuild the avatar and refresh the buttons. The start button copies the targets into the
 * prepare data, sends the start request and, once it returns, fades to the MusicVideo display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

namespace Valdezo.Scene.PrepareMusicVideo
{
    using Valdezo.Data;
    using Valdezo.ScrollView;
    using Valdezo.Utility;
    using Valdezo.Utility.MusicVideo;
    /// <summary>
    /// MV衣装選択
    /// </summary>
    public class MVCostumeSelectDisplay : AbstractPrepareMVDisplay
    {
        /// <summary>
        /// Passed to SetAvatarTextureHorizontalOffset each time an avatar finishes building in
        /// CompleteChangeAvatar.
        /// </summary>
        private const int MVCostumeDisplayAvatarHorizontalOffset = -620;                    // オフセット

        // 衣装のスクロールビュー
        [Header("衣装のスクロールビュー")]
        [SerializeField]
        private AllCostumeIconCellDragPanel dragPanel_;

        // タブ選択
        [Header("タブ選択")]
        [SerializeField]
        private FormUnit.CostumeDisplayTabSelector tabSelector_;

        // コスチュームが無い時のラベル
        [Header("コスチュームが無い時のラベル")]
        [SerializeField]
        private GameObject noCostume_;
        /// <summary>
        /// Shown instead of noCostume_ when the open tab owns costumes but the panel's sorted list
        /// is empty; SetOwnCostumeNumLabel chooses between the two.
        /// </summary>
        [SerializeField]
        private GameObject noSortedCostume_;

        // 変更前の衣装ボタン
        [Header("変更前の衣装ボタン")]
        [SerializeField]
        private UIButton dressUpResetButton_;

        // 前回撮影した衣装ボタン
        [Header("前回撮影した衣装ボタン")]
        [SerializeField]
        private UIButton dressUpLastButton_;

        // 制服ボタン
        [Header("制服ボタン")]
        [SerializeField]
        private UIButton dressUpBaseButton_;

        // ムービー撮影開始ボタン
        [Header("ムービー撮影開始ボタン")]
        [SerializeField]
        private UIButton startButton_;

        /// <summary>
        /// 頭コスチューム情報の一覧
        /// </summary>
        List<PlayerCostumeInfo> headCostumeList_;

        /// <summary>
        /// 体コスチューム情報の一覧
        /// </summary>
        List<PlayerCostumeInfo> bodyCostumeList_;

        /// <summary>
        /// 足コスチューム情報の一覧
        /// </summary>
        List<PlayerCostumeInfo> footCostumeList_;

        /// <summary>
        /// 選択中の衣装IDのリスト(デフォルト, ターゲット)
        /// </summary>
        Dictionary<CostumePosition, FormUnit.ChangeCostumeTargetData> ChangeCostumeTargetDic_;

        /// <summary>
        /// 現在開いているタブの管理
        /// </summary>
        CostumePosition currentOpenTab_;

        /// <summary>
        /// 使用中のアバター情報
        /// </summary>
        PlayerAvatarInfo currentAvatarInfo_;

        /// <summary>
        /// Identifies this screen to the base display class as
        /// GameManager.Displays.MVCostumeSelect.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.MVCostumeSelect; }
        }

        /// <summary>
        /// Header情報取得
        /// </summary>
        /// <returns></returns>
        protected override CommonUI.DisplayHeaderSetting GetHeaderSettingData()
        {
            //センターガールがあったらセンターガール選択に行くため変更
            if (MusicVideoUtility.IsCenterGirlMultiple())
            {
                // With several center girls, back slides to the center-girl select screen, which
                // comes right before this one in that flow.
                return new CommonUI.DisplayHeaderSetting(CommonUI.DisplayHeader.State.Show, "   衣装選択", null
                                                    , new CommonUI.BackTransitionData(GameManager.Displays.MVCenterGirlSelect, GameManager.TransitionType.Slide));
            }

            // Otherwise back returns to whatever display PrepareMvData_ recorded as
            // BeforeDisplay_, with a black fade.
            return new CommonUI.DisplayHeaderSetting(CommonUI.DisplayHeader.State.Show, "   衣装選択", null
                                        , new CommonUI.BackTransitionData(Manager_.PrepareMvData_.BeforeDisplay_, GameManager.TransitionType.Fade, Color.black));
        }

        /// <summary>
        /// 表示開始直後
        /// </summary>
        protected override void OnActivateStartDerived()
        {
            //センターガールがあったらサポートカードアシストポジション選択でPlayerAvatarIdを取っておく
            //続けて非対応分もPlayerAvatarInfoを取る
            if (!MusicVideoUtility.IsCenterGirlMultiple())
            {
                // Without center girls no earlier screen has picked an avatar, so the one
                // FindByOrder returns for order 0 is written into the prepare data here.
                PlayerAvatarInfo info = Valdezo.Utility.Utility.FindByOrder(DataManager.PlayerData.AvatarList, 0);
                // If no avatar comes back, PlayerAvatarId_ keeps its earlier value and the lookup
                // below decides whether the screen can go on.
                if (info != null)       // 万が一デフォルトが無かった場合のことを考えて
                {
                    Manager_.PrepareMvData_.PlayerAvatarId_ = info.AvatarInfo.PlayerAvatarId;
                }
            }
            // The avatar's AvatarId is needed later by ShowAvatarCoroutine to rebuild the model.
            currentAvatarInfo_ = FindData.GetPlayerAvatarInfo(Manager_.PrepareMvData_.PlayerAvatarId_);
            if (currentAvatarInfo_ == null)         // エラー
            {
                DisplayFatalError("currentAvatarInfo_ is not found.",false);
            }

            // Must run before UpdateAvatarCostume, CheckAndSetTab and the button checks, because
            // they all read the costume lists and the target dictionary that it builds.
            InitFieldData();
            // Builds the avatar from the default targets just created, so the first model shown
            // wears the server's default costume.
            UpdateAvatarCostume();

            // The flag is turned off only around the first tab selection, so opening the screen
            // plays no tab sound, and is turned back on for taps the user makes.
            tabSelector_.IsPlaySe = false;   // 最初のタブ選択のみSE再生を抑制
            currentOpenTab_ = CheckAndSetTab();
            tabSelector_.IsPlaySe = true;

            // Runs after the dictionary is built, because each button check compares its targets
            // with the default, last and empty costume IDs.
            CheckAllDressUpButtonEnable();

            // Fills the panel with the list for the tab CheckAndSetTab chose; ChangeTab also
            // refreshes the labels.
            ChangeTab(currentOpenTab_);
            SetOwnCostumeNumLabel();
        }

        /// <summary>
        /// 表示開始アニメーション終了後に呼ばれるメソッド
        /// </summary>
        protected override IEnumerator OnActivateCompleteDerived()
        {
            yield break;
        }

        /// <summary>
        /// 消失開始直後
        /// </summary>
        protected override IEnumerator OnDeactivateStartDerived()
        {
            yield break;
        }

        /// <summary>
        /// 消失アニメーション終了後
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            // パネルを非表示
            dragPanel_.PanelDeactivate();

            // Hides the empty-list label so it is not left showing the next time the screen opens.
            noCostume_.SetActive(false);

            // 更新しないようアバターを解放する
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();

            yield break;
        }

        protected override void Start()
        {
            base.Start();
            // Callbacks are wired once here, while the data they read is rebuilt on each
            // activation in OnActivateStartDerived; EventDelegate.Set replaces the handler, so
            // nothing is added twice.
            RegisterCallback();
        }

        #region 初期化

        /// <summary>
        /// フィールド変数の初期化
        /// </summary>
        void InitFieldData()
        {
            // The lists are rebuilt on every activation, so costumes gained since the last visit
            // show up.
            CreateCostumeList();           // コスチュームリストを作成

            // Rebuilding the dictionary on each activation throws away any earlier choice and
            // starts again from the server's default costume.
            InitChangeCostumeData();        // 衣装の選択状況データを初期化
        }

        /// <summary>
        /// 現在所持しているコスチュームの中から、各タブ向けのリストを作る
        /// </summary>
        void CreateCostumeList()
        {
            // Each query keeps costumes whose MasterCostume.Position equals the enum value cast to
            // int; a costume with any other position appears in none of the three tabs.
            List<PlayerCostumeInfo> baseCostumeList = DataManager.PlayerData.CostumeList;

            // 頭装備のみを抽出
            var query
                = from cos in baseCostumeList
                  where cos.MasterCostume.Position == (int)CostumePosition.HEAD
                  select cos;

            // 体装備のみを抽出
            var query2
                = from cos in baseCostumeList
                  where cos.MasterCostume.Position == (int)CostumePosition.BODY
                  select cos;

            // 足装備のみを抽出
            var query3
                = from cos in baseCostumeList
                  where cos.MasterCostume.Position == (int)CostumePosition.LEG
                  select cos;

            // リストに格納
            headCostumeList_ = new List<PlayerCostumeInfo>(query.ToArray());
            // ToArray runs each deferred query once, so later changes to the player's costume list
            // do not affect these tab lists.
            bodyCostumeList_ = new List<PlayerCostumeInfo>(query2.ToArray());
            footCostumeList_ = new List<PlayerCostumeInfo>(query3.ToArray());
        }

        /// <summary>
        /// 衣装選択のデータを初期化
        /// </summary>
        void InitChangeCostumeData()
        {
            //MVのデフォルト情報を取得しておく
            MVCostumeData defaultCostumeData = Manager_.ResponseMusicVideoTop_.MusicVideoCostume.DefaultCostume;

            // 該当の装備がセットされている場合は取っておく データから初期化
            ChangeCostumeTargetDic_ = new Dictionary<CostumePosition, FormUnit.ChangeCostumeTargetData>();
            // Every position gets an entry, so GetChangeCostumeTargetData finds HEAD, BODY and LEG
            // without falling back to its error path.
            ChangeCostumeTargetDic_.Add(CostumePosition.HEAD, CreateChangeCostumeTargetDataFromMVData(CostumePosition.HEAD, defaultCostumeData));
            ChangeCostumeTargetDic_.Add(CostumePosition.BODY, CreateChangeCostumeTargetDataFromMVData(CostumePosition.BODY, defaultCostumeData));
            ChangeCostumeTargetDic_.Add(CostumePosition.LEG, CreateChangeCostumeTargetDataFromMVData(CostumePosition.LEG, defaultCostumeData));
        }

        /// <summary>
        /// コールバック登録
        /// </summary>
        void RegisterCallback()
        {
            // The tab selector reports tab changes through this action, which saves the scroll
            // position and reloads the panel.
            tabSelector_.TabChangedAction_ = ChangedCostumeTabCallback;
            EventDelegate.Set(dressUpResetButton_.onClick, OnResetCostumeButton);
            EventDelegate.Set(dressUpLastButton_.onClick, OnLastCostumeButton);
            EventDelegate.Set(dressUpBaseButton_.onClick, OnBaseCostumeButton);
            EventDelegate.Set(startButton_.onClick, OnStartMusicVideoButton);
        }

        /// <summary>
        /// 表示するべきタブがあるかどうか確認し
        /// よろしくない場合は空表示してノーコスチューム表示
        /// そうでない場合はタブをセットして、表示させるタブを返す
        /// 基準は頭、体、足
        /// </summary>
        /// <returns></returns>
        CostumePosition CheckAndSetTab()
        {
            // Tabs are checked in the fixed order head, body, foot, and the first non-empty list
            // wins; for example, 0 head and 3 body costumes open the body tab.
            if (headCostumeList_.Count != 0)
            {
                tabSelector_.SelectHeadTab();
                return CostumePosition.HEAD;
            }

            if (bodyCostumeList_.Count != 0)
            {
                tabSelector_.SelectBodyTab();
                return CostumePosition.BODY;
            }

            if (footCostumeList_.Count != 0)
            {
                tabSelector_.SelectFootTab();
                return CostumePosition.LEG;
            }

            //ここまで来たらコスチュームが一つも無い状態
            noCostume_.SetActive(true);
            // With no costumes at all, HEAD is returned only so currentOpenTab_ holds a valid key,
            // and the no-costume label stays shown.
            return CostumePosition.HEAD;
        }
        #endregion

        #region コールバック
        /// <summary>
        /// トップの表示するコスチュームのカテゴリを切り替えたときのコールバック
        /// </summary>
        /// <param name="position"></param>
        public void ChangedCostumeTabCallback(CostumePosition position)
        {
            // Before switching, the horizontal scroll-bar drag amount is saved in the entry of the
            // tab being left, so each position keeps its own offset.
            GetChangeCostumeTargetData(currentOpenTab_).ScrollOffset_ = dragPanel_.GetScrollBarDragAmount().x;
            currentOpenTab_ = position;

            // currentOpenTab_ is updated first because ChangeTab and the cell callbacks it sets up
            // read it to find the selected costume.
            ChangeTab(currentOpenTab_);
        }

        /// <summary>
        /// タブをchangeする際の各処理を実行
        /// </summary>
        /// <param name="position"></param>
        void ChangeTab(CostumePosition position)
        {
            // 着せ替え変更時の各アイコン更新処理を追加
            dragPanel_.ActionCellUpdated_ = FormUnitChangeCostumeUpdateCell;
            // The cell-update callback is what redraws the selection mark whenever the panel
            // rebuilds or reuses a cell.
            dragPanel_.SetActions(FormUnitChangeCostumeUpdateCell, FormUnitChangeCostumeUpdatePanel);


            // タブに対応したリストを渡す
            dragPanel_.PanelActivate(160f,
                                     GetCostumeList(position),
                                     CostumeCellNormalTapAction, CostumeCellLongTapAction,
                                     SortDisplay.FormUnitChangeCostume,
                                     false,
                                     new Vector4(1325f, 310f, 1175f, 620f),
                                     ScrollViewConst.ScrollBarShowCostumeMinUnitEditCostumeSelect,
                                     AllCostumeIconCell.IconMode.MusicVideo); //MV状態で衣装関連に入る

            //ラベル表示処理
            SetOwnCostumeNumLabel();
        }

        /// <summary>
        /// スキンガーア表示中にCellが更新されたらする処理
        /// </summary>
        /// <param name="cell"></param>
        void FormUnitChangeCostumeUpdateCell(AllCostumeIconCell cell)
        {
            // Compares against the open tab's target only, since the panel shows only that tab's
            // costumes.
            FormUnit.ChangeCostumeTargetData changeCostumeTargetData = GetChangeCostumeTargetData(currentOpenTab_);

            // スキンガーアIDが一致
            if (cell.PlayerCostumeInfo_ != null && cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == changeCostumeTargetData.TargetCostumeId_)
            {
                // SetUnSelectable marks the cell as the current choice here, the same call used
                // when a cell is tapped; every other cell has its select sprite cleared, so reused
                // cells do not keep an old mark.
                cell.SetUnSelectable();
            }
            else
            {
                cell.SetSelectSpriteActive(false);
            }
        }


        /// <summary>
        /// スキンガーア表示中にパネル更新したらする処理
        /// </summary>
        void FormUnitChangeCostumeUpdatePanel()
        {
            // Keeps the empty-list labels correct after the panel re-sorts or re-filters its
            // cells.
            SetOwnCostumeNumLabel();
        }

        /// <summary>
        /// 衣装セルをタップした際の各処理を実行
        /// </summary>
        /// <param name="cell"></param>
        void CostumeCellNormalTapAction(AllCostumeIconCell cell)
        {
            //アクティブじゃないと受け付けない
            if (!cell.CachedGameObject_.activeSelf) return;

            // The tapped cell's player costume ID is a string, the same kind stored in
            // TargetCostumeId_.
            string playerCostumeId = cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId;

            // The entry is a reference, so the change made through UpdateChangeCostumeTargetData
            // is seen by every later lookup.
            FormUnit.ChangeCostumeTargetData changeCostumeTargetData = GetChangeCostumeTargetData(currentOpenTab_);

            // IDが一致する場合は、選択演出が連続してしまうためここで処理終了
            if (playerCostumeId == changeCostumeTargetData.TargetCostumeId_)
            {
                // Tapping the costume that is already chosen does nothing: no sound, no avatar
                // rebuild, no button change.
                return;
            }

            // 前回選択したIDの選択演出を消す
            SetTargetIndexSelectSpriteActive(changeCostumeTargetData.TargetCostumeId_, false);

            // Example: target is "A" and "B" is tapped; the mark on A's cell is cleared above, B
            // is stored, the avatar is rebuilt, B's cell is marked, and the buttons are checked
            // again.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            // The target must be written before UpdateAvatarCostume, which reads all three targets
            // to build the avatar.
            UpdateChangeCostumeTargetData(currentOpenTab_, playerCostumeId);

            // 衣装組み合わせのアバターを反映させる
            UpdateAvatarCostume();

            // 今回選択した衣装IDの選択演出
            cell.SetUnSelectable();

            //着せ替えボタンの状態更新
            CheckAllDressUpButtonEnable();
        }

        /// <summary>
        /// 衣装セルをLongtapした際の各処理を実行
        /// </summary>
        /// <param name="cell"></param>
        void CostumeCellLongTapAction(AllCostumeIconCell cell)
        {
            //アクティブじゃないと反応なし
            if (!cell.CachedGameObject_.activeSelf) return;
            // The panel is refreshed through UpdatePanel in the popup's callback, so cells can
            // show any state the popup changed; long taps never change the selection.
            CommonUI.CommonUIManager.Instance_.DetailPopUp_.OpenCostumeDetailPopup(cell.PlayerCostumeInfo_, () => { dragPanel_.UpdatePanel(); }
            , true);
        }
        #endregion

        /// <summary>
        /// 所持装備数を表示する処理
        /// </summary>
        void SetOwnCostumeNumLabel()
        {
            // sortedNum counts what the panel shows after sorting and filtering, while allNum
            // counts the costumes in the open tab's list. With 5 in the list and 0 shown, the
            // filter label appears instead of the no-costume label.
            int sortedNum = dragPanel_.CostumeSortedList_.Count();          // ソート済み装備数
            // Uses the full list of the open tab, which CreateCostumeList built, not the panel's
            // filtered list.
            int allNum = GetCostumeList(currentOpenTab_).Count;    // 総数

            // With nothing shown, the label depends on why: an empty tab gets noCostume_ and a
            // filtered-out tab gets noSortedCostume_; when anything is shown, both are hidden.
            if (sortedNum == 0)
            {
                // 総数が0なら、「衣装がありません」を表示
                if (allNum == 0)
                {
                    noCostume_.SetActive(true);
                    noSortedCostume_.SetActive(false);
                }
                // 0は0でも、ソート済みリストが0ならそれ用の「ソートで~」ラベルを表示
                else
                {
                    noCostume_.SetActive(false);
                    noSortedCostume_.SetActive(true);
                }
            }
            else
            {
                noCostume_.SetActive(false);
                noSortedCostume_.SetActive(false);
            }

        }

        /// <summary>
        /// 渡された装備IDで選択演出を表示 or 非表示
        /// </summary>
        void SetTargetIndexSelectSpriteActive(string playerCostumeId, bool isActive)
        {
            // An empty ID means no costume is chosen for that position, so there is no cell to
            // mark or clear.
            if (string.IsNullOrEmpty(playerCostumeId))
            {
                return;
            }

            // セルの2次配列を1次配列にParseしてから探す
            AllCostumeIconCell targetCell = dragPanel_.CellGroupList_
                                        .SelectMany(cellGroup => cellGroup, (cellGroup, cell) => new { cellGroup, cell })
                                        .Where(a => a.cell.PlayerCostumeInfo_ != null)
                                        .Where(a => a.cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == playerCostumeId)
                                        .Select(a => a.cell)
                                        .FirstOrDefault();

            // Only cells that the panel currently holds can be found; if none matches, the mark
            // will be set later by FormUnitChangeCostumeUpdateCell when such a cell is built.
            if (targetCell == null)
            {
                return;
            }

            // true marks the cell as chosen with SetUnSelectable; false only clears its select
            // sprite.
            if (isActive)
            {
                targetCell.SetUnSelectable();
            }
            else
            {
                targetCell.SetSelectSpriteActive(false);
            }
        }

        /// <summary>
        /// 現在の選択状況に合わせて、衣装を更新
        /// </summary>
        void UpdateAvatarCostume()
        {
            // All three positions are always passed, so changing any one part rebuilds the whole
            // avatar; GetTargetCostumeId gives the int form that ChangeAvatar takes.
            StartCoroutine(ShowAvatarCoroutine(GetChangeCostumeTargetData(CostumePosition.HEAD).GetTargetCostumeId(),
                                               GetChangeCostumeTargetData(CostumePosition.BODY).GetTargetCostumeId(),
                                               GetChangeCostumeTargetData(CostumePosition.LEG).GetTargetCostumeId()));
        }

        /// <summary>
        /// アバターが生成終わるまで待つ
        /// </summary>
        /// <param name="headCostumeId"></param>
        /// <param name="bodyCostumeId"></param>
        /// <param name="footCostumeId"></param>
        /// <returns></returns>
        IEnumerator ShowAvatarCoroutine(int headCostumeId, int bodyCostumeId, int footCostumeId)
        {
            // The modal stays active from the start of the change until the new avatar is set up,
            // so the user cannot act on a half-built model.
            CommonUI.CommonUIManager.Instance_.Modal_.Activate();

            // 古いアバター情報は更新しないように、アクティブチェック切っておく
            AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();

            // The callback only sets this flag; the loop below yields once per frame until it
            // flips, so the coroutine waits for as long as ChangeAvatar takes.
            bool isAvatarChange = false;
            CommonUI.CommonUIManager.Instance_.AvatarManager_.ChangeAvatar(currentAvatarInfo_.AvatarInfo.AvatarId, headCostumeId, bodyCostumeId, footCostumeId,
                () =>
                {
                    isAvatarChange = true;
                });

            while (!isAvatarChange)
            {
                yield return null;
            }

            // Camera and wait-motion setup must follow the avatar change, because they act on the
            // avatar that ChangeAvatar produced.
            CompleteChangeAvatar();

            CommonUI.CommonUIManager.Instance_.Modal_.Deactivate();
        }

        void CompleteChangeAvatar()
        {
            // Full-body camera, so all three costume positions are visible in the preview.
            EventScript.ScriptCharacter.Instance.CmrType = EventScript.ScriptCharacter.CameraType.AllBody;
            EventScript.ScriptCharacter.Instance.SetAvatarTextureHorizontalOffset(MVCostumeDisplayAvatarHorizontalOffset);
            EventScript.ScriptExecute.setupStopVoiceIgnore_ = true;     // victoryVoiceの再生が抑制されてしまうので一応防ぐ

            // Starts the idle motion for the changed avatar, and this must come after the camera
            // and offset setup.
            CommonUI.CommonUIManager.Instance_.AvatarManager_.WaitModeStart(Valdezo.Avatar.AvatarWaitMotionManager.WaitType.FormUnitChangeCostume);
        }

        /// <summary>
        /// 変更前の衣装のボタン押下時の処理
        /// </summary>
        void OnResetCostumeButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            // Every position is reset, not just the open one; only the open tab also has its cell
            // marks moved, because only its cells are in the panel.
            foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in ChangeCostumeTargetDic_)
            {
                if (kvp.Key == currentOpenTab_)
                {
                    SetTargetIndexSelectSpriteActive(kvp.Value.TargetCostumeId_, false);
                }

                // Example: BODY is open with target "B2" and default "B1"; B2's mark is cleared,
                // the target becomes B1, and B1's cell is marked. HEAD and LEG only have their IDs
                // reset.
                kvp.Value.TargetCostumeId_ = kvp.Value.DefaultCostumeId_;

                if (kvp.Key == currentOpenTab_)
                {
                    SetTargetIndexSelectSpriteActive(kvp.Value.TargetCostumeId_, true);
                }
            }

            UpdateAvatarCostume();

            CheckAllDressUpButtonEnable();
        }

        /// <summary>
        /// 前回撮影した時の衣装に戻すボタン
        /// </summary>
        void OnLastCostumeButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            // LastCostume supplies the ID for each position from the previous recording; this
            // button is enabled only when FirstFlag is 0.
            MVCostumeData lastMVCostumeData = Manager_.ResponseMusicVideoTop_.MusicVideoCostume.LastCostume;

            foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in ChangeCostumeTargetDic_)
            {
                if (kvp.Key == currentOpenTab_)
                {
                    SetTargetIndexSelectSpriteActive(kvp.Value.TargetCostumeId_, false);
                }

                // The ID is taken as it comes from the server data; unlike
                // CreateChangeCostumeTargetDataFromMVData, ownership is not checked here.
                kvp.Value.TargetCostumeId_ = lastMVCostumeData.GetPlayerCostumeId(kvp.Key);

                if (kvp.Key == currentOpenTab_)
                {
                    SetTargetIndexSelectSpriteActive(kvp.Value.TargetCostumeId_, true);
                }
            }

            UpdateAvatarCostume();

            CheckAllDressUpButtonEnable();
        }

        /// <summary>
        /// 制服に戻すボタン
        /// </summary>
        void OnBaseCostumeButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            // The open tab's mark is cleared first, while the target still holds the old ID that
            // finds the right cell.
            foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in ChangeCostumeTargetDic_)
            {
                if (kvp.Key == currentOpenTab_)
                {
                    SetTargetIndexSelectSpriteActive(kvp.Value.TargetCostumeId_, false);
                }


                // Unlike the reset and last handlers, this loop marks no cell afterwards; each
                // entry's target is set only by SetSchool.
                kvp.Value.SetSchool();
            }

            UpdateAvatarCostume();

            CheckAllDressUpButtonEnable();
        }

        #region まとめて状態確認処理
        void CheckAllDressUpButtonEnable()
        {
            // All three are checked after every change, since one change can enable one button and
            // disable another.
            CheckDressUpResetButtonEnable(ChangeCostumeTargetDic_);
            CheckDressUpLastButtonEnable(ChangeCostumeTargetDic_);
            CheckDressUpBaseButtonEnable(ChangeCostumeTargetDic_);
        }
        #endregion
        #region 各ボタン状態確認処理

        /// <summary>
        /// 変更前の衣装ボタンの状態更新
        /// 処理として選ばれている装備が一種類でも
        /// 変更前と異なっていれば有効にする
        /// </summary>
        void CheckDressUpResetButtonEnable(Dictionary<CostumePosition, FormUnit.ChangeCostumeTargetData> allCostumeTargetDic)
        {
            bool isEnable = false;
            foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in allCostumeTargetDic)
            {
                // Example: default head "h1" and target head "h2" enables the button; it stays
                // disabled only when all three targets equal their defaults.
                if (kvp.Value.DefaultCostumeId_ != kvp.Value.TargetCostumeId_)
                {
                    isEnable = true;
                    break;
                }
            }

            dressUpResetButton_.isEnabled = isEnable;
        }

        /// <summary>
        /// 前回撮影した時の衣装ボタンの状態更新
        /// 処理として選ばれている装備が一種類でも
        /// 前回撮影した時の衣装と異なっていれば有効にする
        /// </summary>
        void CheckDressUpLastButtonEnable(Dictionary<CostumePosition, FormUnit.ChangeCostumeTargetData> allCostumeTargetDic)
        {
            MVCostumeData lastMVCostumeData = Manager_.ResponseMusicVideoTop_.MusicVideoCostume.LastCostume;

            //そもそも前回が存在しないとき
            bool isEnable = false;

            //ちゃんと存在している場合は着替えが有るかどうか確認
            if (Manager_.ResponseMusicVideoTop_.FirstFlag == 0)
            {
                foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in allCostumeTargetDic)
                {
                    // The button is enabled if any position's target differs from the last
                    // recorded costume for that position.
                    if (kvp.Value.TargetCostumeId_ != lastMVCostumeData.GetPlayerCostumeId(kvp.Key))
                    {
                        isEnable = true;
                        break;
                    }
                }
            }

            dressUpLastButton_.isEnabled = isEnable;
        }
        
        /// <summary>
        /// 制服に戻すボタンの状態更新
        /// 処理として選ばれている装備が一種類でも
        /// null以外であれば有効にする
        /// </summary>
        void CheckDressUpBaseButtonEnable(Dictionary<CostumePosition, FormUnit.ChangeCostumeTargetData> allCostumeTargetDic)
        {
            bool isEnable = false;
            foreach (KeyValuePair<CostumePosition, FormUnit.ChangeCostumeTargetData> kvp in allCostumeTargetDic)
            {
                // The button is enabled while any position holds a non-empty costume ID, and
                // disabled when all three are empty.
                if (!string.IsNullOrEmpty(kvp.Value.TargetCostumeId_))
                {
                    isEnable = true;
                    break;
                }
            }

            dressUpBaseButton_.isEnabled = isEnable;
        }
        #endregion

        #region MV開始ボタン

        /// <summary>
        /// MV開始ボタン押下時の処理
        /// </summary>
        void OnStartMusicVideoButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            
            PrepareMusicVideoData mvData = Manager_.PrepareMvData_;
            // Must come before the request is built, because the request reads the three costume
            // IDs from the DeckInfo_ set here.
            RegisterCostumeToPrepareMVData(mvData);

            // 通信を行い、終わり次第、参照先ディスプレイを切り替えるように処理を追加
            ApiManager.Instance.MusicVideoStart(new RequestMusicVideoStart((int)mvData.PlayType_, mvData.PlayId_, mvData.MusicId_, mvData.Difficulty_,mvData.PlayerAvatarId_,mvData.DeckInfo_.HeadPlayerCostumeId,mvData.DeckInfo_.BodyPlayerCostumeId,mvData.DeckInfo_.FootPlayerCostumeId), () =>
            {
                // In-game data is set and the display changes only inside the completion callback,
                // after the start request has returned.
                RegisterInGamePrepareData(mvData);
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicVideo, Color.black);
            });
        }

        /// <summary>
        /// 衣装情報をPrepareMusicVideoDataに渡す
        /// </summary>
        void RegisterCostumeToPrepareMVData(PrepareMusicVideoData mvData)
        {
            // A new DeckInfo built from null replaces the earlier deck, and only its three costume
            // IDs are filled in.
            DeckInfo mvDeckInfo = new DeckInfo(null);

            string headCostumeId = GetChangeCostumeTargetData(CostumePosition.HEAD).TargetCostumeId_;
            string bodyCostumeId = GetChangeCostumeTargetData(CostumePosition.BODY).TargetCostumeId_;
            string footCostumeId = GetChangeCostumeTargetData(CostumePosition.LEG).TargetCostumeId_;

            mvDeckInfo.HeadPlayerCostumeId = headCostumeId;
            mvDeckInfo.BodyPlayerCostumeId = bodyCostumeId;
            mvDeckInfo.FootPlayerCostumeId = footCostumeId;

            mvData.DeckInfo_ = mvDeckInfo;
        }

        /// <summary>
        /// InGame側に渡すPrepareDataにセットする
        /// </summary>
        void RegisterInGamePrepareData(PrepareMusicVideoData mvData)
        {
            // Stays 0 for every play type outside the listed cases; for example, PlayType.Event or
            // PlayType.SoulDaily uses the player's AlterEventId and any other type passes 0.
            int alterEventId = 0;
            switch (mvData.PlayType_)
            {
                case PlayType.Event:
                case PlayType.SoulNormal:
                case PlayType.SoulDaily:
                case PlayType.SoulSpecial:
                case PlayType.SoulTask:
                    alterEventId = DataManager.PlayerData.EventInfo.AlterEventId;
                    break;
            }

            // Passes the music, difficulty, play type, deck and avatar from the prepare data; the
            // other arguments are fixed values for this screen.
            Manager_.InGamePrepareData_.Set(mvData.MusicId_, mvData.Difficulty_, mvData.PlayType_, mvData.DeckInfo_, null,
                mvData.PlayerAvatarId_, null, null, false, Scene.InGame.GameType.NormalPlay, alterEventId, InGameType.Play, 1, 0, 0, 0);
        }
        #endregion
        /// <summary>
        /// MVのコスチュームデータから生成
        /// </summary>
        /// <param name="costumePos"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        FormUnit.ChangeCostumeTargetData CreateChangeCostumeTargetDataFromMVData(CostumePosition costumePos, MVCostumeData data)
        {
            // An empty entry with empty IDs and zero scroll offset is the fallback for each failed
            // check below.
            FormUnit.ChangeCostumeTargetData retData = new FormUnit.ChangeCostumeTargetData();

            // 初期化
            retData.DefaultCostumeId_ = string.Empty;
            retData.TargetCostumeId_ = string.Empty;
            retData.ScrollOffset_ = 0.0f;

            // データが無かったりポジションが存在しないIDだったとき空データを返す
            if (data == null) return retData;
            string findCostumeId = data.GetPlayerCostumeId(costumePos);
            if (string.IsNullOrEmpty(findCostumeId)) return retData;
            if (FindData.GetPlayerCostumeInfo(findCostumeId) == null) return retData;

            // 最終的に有効なデータだけ返す
            retData.DefaultCostumeId_ = findCostumeId;
            // Default and target both start as the same ID, so the reset button starts out
            // disabled.
            retData.TargetCostumeId_ = findCostumeId;

            return retData;
        }
        
        /// <summary>
        /// 渡されたデータで更新する
        /// </summary>
        void UpdateChangeCostumeTargetData(CostumePosition position, string playerCostumeId)
        {
            // The entry comes back by reference, so setting the field here changes the stored
            // entry in place.
            FormUnit.ChangeCostumeTargetData targetData = GetChangeCostumeTargetData(position);
            targetData.TargetCostumeId_ = playerCostumeId;
        }

        /// <summary>
        /// positionと紐づけられているChangeCostumeTargetDataを返す
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        FormUnit.ChangeCostumeTargetData GetChangeCostumeTargetData(CostumePosition position)
        {
            // The dictionary always holds all three positions after InitChangeCostumeData, so the
            // fallback below is reached only for another enum value.
            if (ChangeCostumeTargetDic_.ContainsKey(position))
            {
                // Returns the stored object itself, and callers write through it;
                // ChangeCostumeTargetData must be a reference type, since the button handlers
                // assign to kvp.Value's fields in foreach.
                return ChangeCostumeTargetDic_[position];
            }
            DisplayFatalError("GetChangeCostumeTargetData() position is out range!  position: " + position,false);

            // 不正が存在しないが、コンパイルエラーがでるので代入
            FormUnit.ChangeCostumeTargetData dummy = new FormUnit.ChangeCostumeTargetData();

            // 初期化
            dummy.DefaultCostumeId_ = string.Empty;
            dummy.TargetCostumeId_ = string.Empty;

            // The fallback entry is not added to the dictionary, so changes made to it are lost.
            return dummy;
        }

        /// <summary>
        /// positionと紐づけられている装備リストを返す
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        List<PlayerCostumeInfo> GetCostumeList(CostumePosition position)
        {
            // Returns the field itself, not a copy, so the panel and SetOwnCostumeNumLabel see the
            // same list.
            switch (position)
            {
                case CostumePosition.HEAD:
                    return headCostumeList_;
                case CostumePosition.BODY:
                    return bodyCostumeList_;
                case CostumePosition.LEG:
                    return footCostumeList_;
                default:
                    DisplayFatalError("GetCostumeList() Unknown position  position: " + position, false);
                    // For an unknown position a fatal error is reported and an empty list is
                    // returned, so callers still get a non-null list.
                    return new List<PlayerCostumeInfo>();
            }
        }

        /// <summary>
        /// 端末戻るボタンが押された際の挙動
        /// </summary>
        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // The hardware back button takes the same path as the header's back button, so it goes
            // where GetHeaderSettingData sends it.
            Manager_.MvDisplayHeader_.CallBackButtonEvent();
        }
    }
}
