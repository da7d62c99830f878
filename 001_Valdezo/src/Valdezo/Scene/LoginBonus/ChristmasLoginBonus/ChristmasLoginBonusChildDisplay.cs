/*
 * Runs the Christmas login bonus screen. InitData loads the master rows for
 * LoginBonusInfo_.CaseId, sorts them by Day and keeps one group of rows. ResourceLoad then builds
 * a reward cell for each kept row and records the cells for today (Day equal to CaseParam) and
 * tomorrow. After activation, the steps Transition01 to Transition06 and then TransitionEnd drive
 * the main animator, the avatar script and the two cells. Each step is scheduled by
 * Modal_.Activate and sometimes also by InvokeAction. Per-step once-flags and IsFinished_ stop a
 * step from running twice or after the close button calls Finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo;
using Valdezo.Const;
using Valdezo.Utility;
using Valdezo.EventScript;
using Valdezo.Common;

namespace Valdezo.Scene.LoginBonus.ChristmasLoginBonus
{
    /// <summary>
    /// クリスマスログインボーナス
    /// </summary>
    public class ChristmasLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        /// <summary>
        /// プレハブ設定
        /// </summary>

        /// <summary>画像キャッシャー タイトル(上)</summary>
        [SerializeField]
        private UITextureCacher titleTopTexure_ = null;

        /// <summary>画像キャッシャー タイトル(中)</summary>
        [SerializeField]
        private UITextureCacher titleMainTexture_ = null;

        /// <summary>画像キャッシャー クリスマスツリー</summary>
        [SerializeField]
        private UITextureCacher xmasTreeTexture_ = null;

        /// <summary>画像キャッシャー 風船</summary>
        [SerializeField]
        private UITextureCacher xmasBallonTexture_ = null;

        /// <summary>画像キャッシャー 注意書き</summary>
        [SerializeField]
        private UITextureCacher xmasNoticeTexture_ = null;

        /// <summary>アバターキャッチコピーラベル</summary>
        [SerializeField]
        private UILabel avatarCatchCopyLabel_ = null;

        /// <summary>アバター名ラベル</summary>
        [SerializeField]
        private UILabel avatarNameLabel_ = null;

        /// <summary>アバター名ルビラベル</summary>
        [SerializeField]
        private UILabel avaterNameRubyLabel_ = null;

        /// <summary>報酬受け取り表示ラベル</summary>
        [SerializeField]
        private LoginBonusController.LabelOnSpriteObject rewardGotLabel_ = null;

        /// <summary>ログインボーナスのセルプレハブ</summary>
        [SerializeField]
        private ChristmasLoginBonusRewardCell cellPrefab_ = null;

        /// <summary>セル生成するグリッド</summary>
        [SerializeField]
        private UIGrid cellParentGrid_ = null;

        /// <summary>閉じるボタン</summary>
        [SerializeField]
        private UIButton closeButton_ = null;

        /// <summary>次セルを表示するためのバルーンアニメーター</summary>
        [SerializeField]
        private Animator nextCellsBaloonAnimator_ = null;

        //--------------------------------------------------------------------------

        /// <summary>親のAnimator</summary>
        Animator parentAnimator_ = null;

        /// <summary>現在のマスターデータ</summary>
        MasterLoginbonusCp currentMaster_ = null;

        /// <summary>メインのセル情報</summary>
        List<RewardCellTransform> mainRewardCellTransformList_ = null;

        /// <summary> ソート済みのマスター情報 </summary>
        List<MasterLoginbonusCp> sortedMasterList_ = null;

        /// <summary>メインセルのデータ</summary>
        List<ChristmasLoginBonusRewardCell> mainCellList_ = null;

        /// <summary>本日のセル</summary>
        ChristmasLoginBonusRewardCell todayRewardCell_ = null;

        /// <summary>翌日のセル</summary>
        ChristmasLoginBonusRewardCell tomorrowRewardCell_ = null;

        /// <summary>最終報酬グループか</summary>
        bool isLastCellGroup_ = false;

        /// <summary>閉じるボタンメソッドを実行したか</summary>
        bool isExecCloseButtonDelegateMethod_ = false;

        /// <summary>アバター演出開始したか</summary>
        bool isAvatarMotionStarted_ = false;

        /// <summary>アバター演出終了したか</summary>
        bool isAvatarMotionEnded_ = false;

        // 画面推移処理実行フラグ 今日の報酬受け取り後、翌日の報酬受け取り前を実行する。
        bool isExecTransition01_ = false;

        // 画面推移処理実行フラグ 初動/翌日報酬受け取りからアバターの画面表示演出を実行する。
        bool isExecTransition02_ = false;

        // 画面推移処理実行フラグ 本日報酬受け取り開始～報酬受け取り終了状態を「継続」として実行する。
        bool isExecTransition04_ = false;

        // 画面推移処理実行フラグ 翌日報酬受け取り開始～報酬受け取り終了状態を「継続」として実行する。
        bool isExecTransition05_ = false;

        // 画面推移処理実行フラグ 終了予定フラグ
        bool isExecTransition06_ = false;

        //--------------------------------------------------------------------------
        /// <summary>
        /// ログインボーナスのテクスチャキャッシュ保存キー名
        /// </summary>
        public override string TextureCacherContainerKey_
        {
            // Each reward cell also uses this key for its item image, so the title textures and
            // all item images are cached under one container key.
            get{ return "ChristmasLoginBonus"; }
        }

        //-------------------------------------------------------------------------

        public ChristmasLoginBonusChildDisplay() : base() { }

        private Animator ParentAnimator_
        {
            get
            {
                // Fetched lazily because the transition steps read the animator through this
                // property, while OnAwakeStart fills the field directly.
                if(parentAnimator_ == null) { parentAnimator_ = GetComponent<Animator>(); }
                return parentAnimator_;
            }
        }

        //-------------------------------------------------------------------------
        public override void FindComponent()
        {
        }

        //-------------------------------------------------------------------------

        public override void OnAwakeStart()
        {
            // ResourceLoad adds to this list and OnActivateComplete iterates it, so both depend on
            // OnAwakeStart having run first.
            mainCellList_ = new List<ChristmasLoginBonusRewardCell>();

            parentAnimator_ = GetComponent<Animator>();

            // アイテム受領中を非表示
            SetUpActiveGotItemLabel(false);
        }

        //-------------------------------------------------------------------------

        public override bool InitData()
        {
            // ログインボーナス情報からマスターデータを検索して昇順に並び替える
            List<MasterLoginbonusCp> sortedMasterItemList = FindData.GetMasterLoginbonusCpList(LoginBonusInfo_.CaseId);

            // マスターデータが無い場合は始めない
            if(sortedMasterItemList == null || sortedMasterItemList.Count <= 0)
            {
                // エラー終了
                ErrorEnd("sortedMasterList_ is null...");
                // sortedMasterList_ stays null here, and ResourceLoad treats a null list as a
                // failure and calls its failed callback.
                return false;
            }

            // ログインCaseを古い順にソート
            sortedMasterItemList.Sort((MasterLoginbonusCp a, MasterLoginbonusCp b) => {
                // The subtraction gives ascending Day order. For example, Day 3 against Day 7
                // yields -4, so Day 3 comes first. DivideCellsSortedMasterData depends on this
                // order when it cuts the list into groups.
                return a.Day - b.Day;
            });

            // M_LOGINBONUS_CPにRARE区分を取り、報酬受取データが最終受け取りグループなのか判別する。
            sortedMasterList_ = DivideCellsSortedMasterData(sortedMasterItemList, ref isLastCellGroup_);

            return true;
        }

        //-------------------------------------------------------------------------

        public override IEnumerator ResourceLoad(Action failed)
        {
            // The list is null only when InitData failed or has not run.
            if(sortedMasterList_ == null)
            {
                // 失敗
                failed();
                yield break;
            }

            Transform parentTransform = cellParentGrid_.transform;
            // One cell per kept row. The loop index and this display are passed to the cell with
            // its row, and the cell uses the display's container key for its item image.
            for(int i = 0; i < sortedMasterList_.Count; ++i)
            {
                // セルを生成
                ChristmasLoginBonusRewardCell cell = Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as ChristmasLoginBonusRewardCell;

                // 親を設定
                cell.transform.parent = parentTransform;

                // Assigning transform.parent keeps the world transform, so local scale and
                // position are reset afterwards to place the cell at the grid's origin until the
                // grid repositions it.
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = Vector3.zero;


                // 生成したセルにデータを設定
                cell.InitializeData(sortedMasterList_[i], this, i);

                // リストに追加
                mainCellList_.Add(cell);

                // 今日のセルを保存
                if(LoginBonusInfo_.CaseParam == sortedMasterList_[i].Day)
                {
                    // A cell becomes today's cell only when its Day equals CaseParam exactly. If
                    // no master row matches, todayRewardCell_ stays null, and Transition03 then
                    // goes straight to the end step.
                    todayRewardCell_ = cell;

                    // 現在のマスターデータを保存しておく
                    currentMaster_ = sortedMasterList_[i];
                }
                // 翌日のセルを保存
                else if(LoginBonusInfo_.CaseParam + 1 == sortedMasterList_[i].Day)
                {
                    // Tomorrow's cell is the one whose Day is CaseParam + 1. It stays null on the
                    // last day, or when that day falls outside the kept group, and Transition05
                    // then goes straight to TransitionEnd.
                    tomorrowRewardCell_ = cell;
                }
            }

            yield break;
        }

        //-------------------------------------------------------------------------

        public override void OnAwakeEnd()
        {
            // Sorting the children by name before Reposition gives the cells created in
            // ResourceLoad a fixed layout order.
            cellParentGrid_.sorting = UIGrid.Sorting.Alphabetic;
            cellParentGrid_.Reposition();
            // 画像の読み込み
            SetUpTextureImages();

            // アバターのネームプレートを設定
            SetUpAvatarNamePlate(currentMaster_);

            // アイテム受け取り中を非表示
            SetUpActiveGotItemLabel(currentMaster_);
        }

        //-------------------------------------------------------------------------

        public override void ExecStarted()
        {
            // 閉じるボタン設定
            SetUpCloseButton();
        }

        //-------------------------------------------------------------------------

        public override KeyValuePair<int?, bool> GetBackgroundID()
        {
            // With no row for today, no background is requested; the second value is false in both
            // branches.
            if(currentMaster_ == null) { return new KeyValuePair<int?, bool>(null, false); }

            return new KeyValuePair<int?, bool>(currentMaster_.Background,false);
        }

        //-------------------------------------------------------------------------
        public override string GetBGMNameEvening()
        {
            // Evening and night both return the Bgm of today's row, or null when there is none.
            if(currentMaster_ == null) { return null; }
            return currentMaster_.Bgm;
        }

        //-------------------------------------------------------------------------

        public override string GetBGMNameNight()
        {
            if(currentMaster_ == null) { return null; }
            return currentMaster_.Bgm;
        }

        //-------------------------------------------------------------------------

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        //-------------------------------------------------------------------------

        public override IEnumerator OnActivateComplete()
        {
            // If the display has already finished, for example through the close button, none of
            // the reveal animation starts.
            if(IsFinished_)
            {
                yield break;
            }

            /// すべて受領済みのセルを表示
            foreach(ChristmasLoginBonusRewardCell cell in mainCellList_)
            {
                // ログイン済みのセル以下であれば
                if(cell.CellData_.Day < LoginBonusInfo_.CaseParam)
                {
                    // 受領済み状態
                    cell.PlayState(CellState.HaveGotItem);
                }
            }

            // 次セルを表示
            nextCellsBaloonAnimator_.Play(LoginBonusConst.Animation_Christmas_Balloon_Init);

            // メインシーンの演出
            ParentAnimator_.Play(LoginBonusConst.Animation_Christmas_Main_Init);
            // 本日の報酬受け取り
            ParentAnimator_.SetInteger(LoginBonusConst.Animation_Christmas_Main_IsNext, 1);

            // Cells with Day below CaseParam were set to the received state above; today's cell is
            // left for Transition03. The chain starts here, with Transition01 handed to the modal
            // after a 0.5 second delay.
            Modal_.Activate(Transition01, 0.5f);
        }

        //-------------------------------------------------------------------------

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        //-------------------------------------------------------------------------

        public override IEnumerator OnDeactivateComplete()
        {
            // アバターを非表示
            (AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_).ReleaseAvatarObject(-1);

            // マーキー非表示
            Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);

            // ボイスストップ
            MainSoundManager.Instance_.StopVoice(true);
            yield break;
        }

        //-------------------------------------------------------------------------------------------------------
        // 以下プライベートメソッド
        //-------------------------------------------------------------------------------------------------------
        /// <summary>
        /// テクスチャのセット
        /// </summary>
        private void SetUpTextureImages()
        {
            // タイトルTOP
            titleTopTexure_.ContainerKey_ = TextureCacherContainerKey_;
            // Every texture in this method uses the same root number and the shared container key;
            // only the image path differs.
            titleTopTexure_.LoadTexture(LoginBonusConst.ImagePath_Xmas_RootNo, LoginBonusConst.ImagePath_Xmas_TopTitle);

            // タイトルMAIN
            titleMainTexture_.ContainerKey_ = TextureCacherContainerKey_;
            titleMainTexture_.LoadTexture(LoginBonusConst.ImagePath_Xmas_RootNo, LoginBonusConst.ImagePath_Xmas_MainTitle);

            // クリスマスツリー
            xmasTreeTexture_.ContainerKey_ = TextureCacherContainerKey_;
            xmasTreeTexture_.LoadTexture(LoginBonusConst.ImagePath_Xmas_RootNo, LoginBonusConst.ImagePath_Xmas_Tree);

            // バルーン
            xmasBallonTexture_.ContainerKey_ = TextureCacherContainerKey_;
            xmasBallonTexture_.LoadTexture(LoginBonusConst.ImagePath_Xmas_RootNo, LoginBonusConst.ImagePath_Xmas_Balloon);

            // 注意喚起
            xmasNoticeTexture_.ContainerKey_ = TextureCacherContainerKey_;
            xmasNoticeTexture_.LoadTexture(LoginBonusConst.ImagePath_Xmas_RootNo, LoginBonusConst.ImagePath_Xmas_Notice);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// キャラクター名プレートセット
        /// </summary>
        private void SetUpAvatarNamePlate(MasterLoginbonusCp master)
        {
            // Without a row for today, the name plate labels are left as they are.
            if(master == null) { return; }

            // キャラクタ名プレート更新
            LoginBonusUtility.SetAvatarNamePlate(master.Character_id, avatarCatchCopyLabel_, avatarNameLabel_, avaterNameRubyLabel_);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 受け取り中ラベルのセット
        /// </summary>
        private void SetUpActiveGotItemLabel(MasterLoginbonusCp master)
        {
            if(master == null) { return; }

            // アイテム名
            GiftItemType type = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(master.Type);
            // The numeric Type of the row is turned into a gift type and then a display name,
            // which fills {0}, while Count fills {1}. Only the text is set here; visibility comes
            // from the bool overload.
            string name = GiftItemTypeConverter.ConvertNameFromGiftItemType(type);

            // ※メッセージ：{0} {1}個を受け取りました
            rewardGotLabel_.Label_.text = string.Format(Localization.Get("LoginBonus_All_GotReward"), name, master.Count);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 閉じるボタンのセット
        /// </summary>
        private void SetUpCloseButton()
        {
            // EventDelegate.Set replaces the existing onClick list, so calling this again still
            // leaves exactly one handler.
            EventDelegate.Set(closeButton_.onClick, OnCloseButtonDelegate);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 受け取り中ラベルのセット
        /// </summary>
        private void SetUpActiveGotItemLabel(bool isActive)
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // OnAwakeStart calls this with false to hide the label, and Transition04 calls it with
            // true to show it.
            rewardGotLabel_.SetActiveAll(isActive);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 閉じるボタンの処理
        /// </summary>
        private void OnCloseButtonDelegate()
        {
            // ガード
            // アニメーションを飛ばす際はアバター演出が走った後のみ実行可
            if(isExecTransition01_ && !isAvatarMotionStarted_) { return; }

            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 二度目は何もしない
            if(isExecCloseButtonDelegateMethod_) { return; }
            // The flag is set before any other work, so a second tap returns early. Taps are also
            // ignored between Transition01 starting and the avatar motion start callback.
            isExecCloseButtonDelegateMethod_ = true;

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // アバター演出を飛ばす
            // ログインシーンを中断して直接演出を飛ばす

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // Pending InvokeAction timers are cancelled and the modal is released first, so no
            // scheduled step runs after finishing; every step also checks IsFinished_.
            Finished();
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// アバターの演出開始
        /// </summary>
        private void StartAvatarScript(MasterLoginbonusCp master, Action motionStart, Action motionEnd)
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // A null script id is passed when there is no row for today. The preparation callback
            // sets up the marquee with a single empty string. motionStart and motionEnd are passed
            // through unchanged.
            LoginBonusUtility.StartAvatarScript(master != null ? (int?)master.Script_id : null, -750, ScriptCharacter.CameraType.WaistUp
                                                ,
                                                () => // 準備開始
                                                {
                                                    Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[] { string.Empty }
                                                    , new Vector4(0f, 886f, 864f, 106f), new Vector3(0.75f, 0.0f, 0.6f), 50f, 656f
                                                    , Scene.CommonUI.Marquee.textType.Marquee
                                                    , Scene.CommonUI.Marquee.textAline.Left
                                                    , Scene.CommonUI.Marquee.actionType.FadeIn
                                                    , 10, 10, 34
                                                    );
                                                }, motionStart, motionEnd);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移01 演出開始～今日の報酬受け取り～アバター演出開始、
        /// </summary>
        private void Transition01()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 実行制限
            if(isExecTransition01_) { return; }
            // Setting the flag first makes any repeated trigger a no-op. From here until
            // isAvatarMotionStarted_ is set, OnCloseButtonDelegate ignores taps.
            isExecTransition01_ = true;

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // 翌日の報酬受け取り
            ParentAnimator_.SetInteger(LoginBonusConst.Animation_Christmas_Main_IsNext, 3);

            // モーダルをかけつつ待ち時間を設定
            Modal_.Activate(Transition02, 0.5f);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移02 アバター演出開始/本日報酬受け取り～翌日報酬受け取り
        /// </summary>
        private void Transition02()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 実行制限
            if(isExecTransition02_) { return; }
            // This step sets IsNext to 4 and starts the avatar script. The next step,
            // Transition03, is started by the motion start callback, not by a timer.
            isExecTransition02_ = true;

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // 翌日の報酬受け取り
            ParentAnimator_.SetInteger(LoginBonusConst.Animation_Christmas_Main_IsNext, 4);

            // アバター演出開始
            StartAvatarScript
            (
                currentMaster_,
                () => // 演出開始
                {
                    // Re-enables the close button. Transition03 has no once-flag: it raises
                    // today's cell above the other panels, plays GetItem, and schedules
                    // Transition04 both through InvokeAction after 2 seconds and through the modal
                    // after 0.5 seconds. With no cell for today, it goes to TransitionEnd instead.
                    isAvatarMotionStarted_ = true;
                    Transition03();
                },
                () => // 演出終了
                {
                    // TransitionEnd calls Finished only after this flag has been set.
                    isAvatarMotionEnded_ = true;
                }
            );


            // 報酬バルーンの表示
            if(!isLastCellGroup_)
            {
                // The balloon starts only while isLastCellGroup_ is false, that is, when
                // DivideCellsSortedMasterData discarded no earlier group.
                nextCellsBaloonAnimator_.Play(LoginBonusConst.Animation_Christmas_Balloon_Start);
            }
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移03 本日報酬受け取り開始
        /// </summary>
        private void Transition03()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 今日のセルがない場合は受け取る報酬がないので終了へ
            if(todayRewardCell_ == null) { Modal_.Activate(TransitionEnd, 0.1f); return; }

            // 現在表示の最上位のパネルの深度を設定する
            todayRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth());

            // アニメーション再生（本日報酬の受け取り開始）
            todayRewardCell_.PlayState(CellState.GetItem);

            // 座標などの変更が「終わったか」が分からないので適当に時間を置いて次へ移る
            InvokeAction(Transition04, 2f);

            // モーダルをかけつつ待ち時間を設定
            Modal_.Activate(Transition04, 0.5f);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移04 本日報酬受け取り処理（継続状態扱い）
        /// </summary>
        private void Transition04()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 実行制限
            if(isExecTransition04_) { return; }
            // Transition04 can be reached from both the InvokeAction timer and the modal callback
            // set in Transition03. This flag lets only the first one run, and CancelInvokeAction
            // then drops the pending timer.
            isExecTransition04_ = true;

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // アニメーション再生（ロード状態）
            todayRewardCell_.PlayState(CellState.RecodeItem);

            // アイテム受領中を表示
            SetUpActiveGotItemLabel(true);

            // 引数で指定した時間の後に指定したメソッドを実行する
            InvokeAction(Transition05, 3f);

            // モーダルをかけつつ待ち時間を設定
            Modal_.Activate(Transition05, 0.5f);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移05 翌日報酬の受け取り処理（継続状態扱い+本日受領まで）
        /// </summary>
        private void Transition05()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 実行制限
            if(isExecTransition05_) { return; }
            // This step is scheduled twice, like Transition04 (a 3 second InvokeAction and a modal
            // callback). todayRewardCell_ is non-null here because Transition03 leaves the chain
            // when it is null.
            isExecTransition05_ = true;

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // アニメーション再生（本日報酬の受け取り＋受領状態）
            todayRewardCell_.PlayState(CellState.HaveGotItem);

            // 翌日分が存在しない場合最終セル処理終了
            if(tomorrowRewardCell_ == null)
            {
                // With no next-day cell there is nothing more to animate, so the chain moves to
                // TransitionEnd after 0.1 seconds.
                Modal_.Activate(TransitionEnd, 0.1f);
                return;
            }

            // 次に受け取るセルの深度をずらして表示優先度をあげる
            tomorrowRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth() + 1);

            // アニメーション再生（翌日の報酬受け取り）
            tomorrowRewardCell_.PlayState(CellState.NextGetItem);

            // 引数で指定した時間の後に指定したメソッドを実行する
            InvokeAction(Transition06, 3f);

            // モーダルをかけつつ待ち時間を設定
            Modal_.Activate(Transition06, 0.5f);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移06 翌日報酬受け取り処理（継続状態扱い解除）
        /// </summary>
        private void Transition06()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // 実行制限
            if(isExecTransition06_) { return; }
            // This step only forwards to TransitionEnd through the modal after 0.5 seconds; it
            // plays no animation of its own.
            isExecTransition06_ = true;

            // 処理中の遅延呼び出しのキャンセル
            CancelInvokeAction();

            // モーダルを解除
            Modal_.Activate(null, 0f);

            // モーダルをかけつつ待ち時間を設定
            Modal_.Activate(TransitionEnd, 0.5f);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 画面推移 処理終了
        /// </summary>
        private void TransitionEnd()
        {
            // 終了開始後は何もしない
            if(IsFinished_) { return; }

            // アバターの演出が終わっていない場合
            if(!isAvatarMotionEnded_) { return; }

            // Finished is reached only when isAvatarMotionEnded_ is already true; an earlier call
            // returns above without finishing.
            Finished();
        }

        //=========================================================================
        // 報酬受け取りを16日単位で分ける処理
        //=========================================================================
        /// <summary>
        /// 報酬受け取りを16日単位で分ける処理
        /// </summary>
        private List<MasterLoginbonusCp> DivideCellsSortedMasterData(List<MasterLoginbonusCp> list, ref bool isLastCellGroup)
        {
            // 16日以内の場合はそのままのデータを返す
            if(list.Count <= LoginBonusConst.MaxCell_Christmas)
            {
                // A list no longer than MaxCell_Christmas is used whole, and isLastCellGroup keeps
                // its current value, which is false when coming from the field.
                return list;
            }

            List<MasterLoginbonusCp> setList = new List<MasterLoginbonusCp>();

            // Records whether today's row is in the group currently being built.
            bool isContainCurrentDay = false;

            // 16件の報酬を並べる
            for(int i = 0; i < list.Count; ++i)
            {
                // 今日を含む場合はフラグを立てる
                if(LoginBonusInfo_.CaseParam == list[i].Day)
                {
                    isContainCurrentDay = true;
                }

                // リストに要素を追加
                setList.Add(list[i]);

                // 描画最大数で割った剰余が割り切れる場合
                if((i + 1) % LoginBonusConst.MaxCell_Christmas == 0)
                {
                    // 今日が含まれている場合はそのまま描画させる
                    if(isContainCurrentDay) { break; }

                    // 今日が含まれていない場合は消してから次の16件の報酬を並べる
                    isLastCellGroup = true;
                    // Example, with MaxCell_Christmas at 16 and Days 1 to 40 where today is Day
                    // 20: at i = 15, Days 1-16 do not contain today, so the flag is set and the
                    // list cleared. At i = 31, Days 17-32 contain today, so the loop breaks and
                    // returns those 16 rows with isLastCellGroup true.
                    setList.Clear();
                }
            }

            // If today falls after the last full group, or in no group, the rows after the last
            // full boundary are returned. In the example above with today as Day 38, that is Days
            // 33-40. With 32 rows and today not found, the list is empty.
            return setList;
        }


    }//end class ChristmasLoginBonusChildDisplay
}
