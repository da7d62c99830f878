/*
 * Runs the beginner login bonus popup. InitData finds today's master row by matching Day to
 * LoginBonusInfo_.CaseParam and loads its character. ResourceLoad lays out one reward cell per day
 * and keeps today's and tomorrow's cells, and OnAwakeEnd fills the title, portrait, name labels
 * and marquee. OnActivateComplete marks past days, scales the dialog open and arms the modal tap.
 * A chain of Transition methods then plays today's item get, the stamp, the character's two
 * speeches and tomorrow's preview, where each step is timed by InvokeAction, waits in a coroutine
 * on shared completion flags, or is jumped to by a SkipTo method when the modal is tapped.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Valdezo.CharacterInfo;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.LoginBonus
{
    //--------------------------------------------------------------------------------
    //  BeginnerLoginBonusContent
    //--------------------------------------------------------------------------------
    public class BeginnerLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        //--------------------------------------------------------------------------------
        //  セーブデータ
        //--------------------------------------------------------------------------------
        [Serializable]
        public class BeginnerLoginBonusRewardCellListObject
        {
            /// <summary>
            /// Serializable holder pairing a parent object with a list of reward cells.
            /// </summary>
            public GameObject ParentObject_ = null;
            public List<BeginnerLoginBonusRewardCell> List_;
        }


        /// <summary>
        /// 日の種類
        /// </summary>
        public enum DayType
        {
            /// <summary>
            /// 通常日
            /// </summary>
            NormalDay,

            /// <summary>
            /// 最終日
            /// </summary>
            LastDay,
        }

        /// <summary>
        /// Root panel that InitParentPanel anchors to the given parent panel with zero offsets.
        /// </summary>
        [SerializeField]
        private UIPanel parentPanel_;

        /// <summary>
        /// Transform that SetActiveDialog scales between zero and one to open and close the dialog.
        /// </summary>
        [SerializeField]
        private Transform dialogTweenTarget_;

        [SerializeField]
        private UITextureCacher titleTexture_;

        [SerializeField]
        private UITextureCacher girlTexture_;

        [SerializeField]
        private UILabel girlName_;

        [SerializeField]
        private UILabel girlRuby_;

        [SerializeField]
        private UILabel girlSubInfo_;

        /// <summary>
        /// Created from a resource prefab in FindComponent, not serialized. It shows About_speech
        /// first and is switched to From_speech by StartSpeakGirlFrom.
        /// </summary>
        private Marquee speakGirlMarquee_;

        [SerializeField]
        private Transform marqueeParent_;

        [SerializeField]
        private UILabel rewardGotLabel_;

        [SerializeField]
        private BeginnerLoginBonusRewardCell cellPrefab_;

        [SerializeField]
        private Transform cellsParent_;

        [SerializeField]
        private UIWorldInput closeWidgetInput_;

        /// <summary>
        /// Master rows sorted by ascending Day in InitData. The row count also keys the cell layout
        /// table in ResourceLoad.
        /// </summary>
        private List<MasterLoginbonusBeginner> sortedMasterDataList_;
        /// <summary>
        /// Row whose Day equals CaseParam, i.e. today's reward. It is used by the portrait, the
        /// marquee, both speeches and the reward message.
        /// </summary>
        private MasterLoginbonusBeginner currentMasterData_;
        private MasterCharacter masterCharacter_;
        private List<BeginnerLoginBonusRewardCell> mainCellList_;
        /// <summary>
        /// Picks which IsNext animator values each stage sets. It is LastDay only when the row
        /// count equals CaseParam.
        /// </summary>
        private DayType dayTipe_;
        /// <summary>
        /// Today's cell must exist or ResourceLoad fails. Tomorrow's cell stays null on the final
        /// day, and Transition07 then finishes at once.
        /// </summary>
        private BeginnerLoginBonusRewardCell todayRewardCell_;
        private BeginnerLoginBonusRewardCell tomorrowRewardCell_;
        /// <summary>
        /// Once-only guards, so each speech starts a single time whether it is reached by the timed
        /// path or by a skip.
        /// </summary>
        private bool isAlreadyRunSpeekGirlAbout;
        private bool isAlreadyRunSpeekGirlFrom;
        /// <summary>
        /// Set true only when the open tween completes and cleared on the first accepted close, so
        /// early or repeated close taps do nothing.
        /// </summary>
        private bool isCloseButtonPermit;
        private UISprite backGround_;
        /// <summary>
        /// Make ExecItemGet and ExecRecodeItem run once, although both the timed chain and
        /// IE_SkipGetItem call them.
        /// </summary>
        private bool isExecItemGet_;
        private bool isExecRecodeItem_;
        /// <summary>
        /// Set when the About voice ends, or at once when there is no voice file. Transition02's
        /// scroll-out handler only counts completion after this.
        /// </summary>
        private bool isAboutVoiceComplete;
        /// <summary>
        /// Polled each frame by IWaitStartSpeakGirlAboutComplete. Once it is true, Transition05
        /// goes on to Transition06.
        /// </summary>
        private bool isStartSpeakGirlAboutComplete;
        /// <summary>
        /// Kept so SkipToTransition06 can stop the pending wait before it calls Transition06
        /// itself.
        /// </summary>
        private IEnumerator waitStartSpeakGirlAboutCompleteMethod;
        /// <summary>
        /// Same pair of flags and wait coroutine for the From speech, awaited by Transition08 and
        /// stopped by PrepareFinish.
        /// </summary>
        private bool isFromVoiceComplete;
        private bool isStartSpeakGirlFromComplete;
        private IEnumerator waitStartSpeakGirlFromCompleteMethod;


        //--------------------------------------------------------------------------------
        //  初期化処理		
        //--------------------------------------------------------------------------------
        #region
        public override string TextureCacherContainerKey_ { get { return "BeginnerLoginBonusChildDisplay"; } }

        public override void InitParentPanel(UIPanel parentPanel)
        {
            //ルートを親のUIpanelに追従
            Utility.Utility.SetPanelAnchor(parentPanel_, parentPanel, 0, 0, 0, 0);
        }

        /// <summary>
        /// Has to run before OnAwakeStart and InitMarquee, which both use speakGirlMarquee_.
        /// </summary>
        public override void FindComponent()
        {
            //被りチェックを行うために、先にPrefabをInstantiate
            speakGirlMarquee_ = Instantiate(Resources.Load<Marquee>("Prefab/Common/UI/Marquee/Marquee"));
            // Instantiate gives an unparented object, so it is moved under this display and its
            // scale and position are reset.
            speakGirlMarquee_.transform.parent = gameObject.transform;
            speakGirlMarquee_.transform.localScale = Vector3.one;
            speakGirlMarquee_.transform.localPosition = Vector3.zero;

            // BackGround is looked up by child name under this transform and then anchored to the
            // cached parent panel with -30/30 offsets.
            backGround_ = FindChildComponent<UISprite>("BackGround", transform);

            Utility.Utility.SetWidgetAnchor(backGround_, CachedParentPanel_, -30, 30, -30, 30);
        }

        public override void OnAwakeStart()
        {
            //初期化処理など
            speakGirlMarquee_.setActivate(false);
            // Hidden until ExecRecodeItem calls SetSendGiftMessageLabel.
            rewardGotLabel_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Returns false after a fatal log if the info, the master table, today's row or its
        /// character is missing. On success, currentMasterData_, masterCharacter_ and dayTipe_ are
        /// ready for the later steps.
        /// </summary>
        public override bool InitData()
        {
            // データのnullチェック
            if (LoginBonusInfo_ == null)
            {
                // LoginBonusInfo_ is passed to the log helper even though it is null on this
                // branch.
                LoginBonusLog.FatalError("BeginnerLogbo: LoginBonusInfo_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            //-データソート
            sortedMasterDataList_ = Valdezo.Utility.Utility.CloneList<MasterLoginbonusBeginner>(DataManager.MasterData.MasterLoginbonusBeginner);

            // リスト取得
            if (sortedMasterDataList_ == null || sortedMasterDataList_.Count <= 0)
            {
                LoginBonusLog.FatalError("BeginnerLogbo: sortedMasterDataList_ is null or empty.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            // Day順に整列
            sortedMasterDataList_.Sort((a, b) => { return (a.Day - b.Day); }); // 昇順

            // 該当日データの取得
            for (int i = 0; i < sortedMasterDataList_.Count; i++)
            {
                // Rows are sorted ascending by Day just above, so index i pairs with the i-th
                // layout slot in ResourceLoad. The first row whose Day equals CaseParam wins, and
                // a later duplicate Day is ignored.
                if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam)
                {
                    currentMasterData_ = sortedMasterDataList_[i];
                    break;
                }
            }
            if (currentMasterData_ == null)
            {
                LoginBonusLog.FatalError("BeginnerLogbo: currentMasterData_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            //-CHARACTER取得
            masterCharacter_ = Valdezo.Utility.FindData.GetMasterCharacter(currentMasterData_.Character_id);
            if (masterCharacter_ == null)
            {
                LoginBonusLog.FatalError("BeginnerLogbo: masterCharacter_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            // 今日受け取り可能か
            if (sortedMasterDataList_.Count > LoginBonusInfo_.CaseParam)
            {
                // This compares the row count, not a Day value, with CaseParam. With 7 rows,
                // CaseParam 7 gives LastDay and CaseParam 3 gives NormalDay, and a CaseParam above
                // the count also falls back to NormalDay.
                dayTipe_ = DayType.NormalDay;
            }
            else if (sortedMasterDataList_.Count == LoginBonusInfo_.CaseParam)
            {
                dayTipe_ = DayType.LastDay;
            }
            else
            {
                dayTipe_ = DayType.NormalDay;
            }

            return true;

        }

        /// <summary>
        /// Needs InitData to have filled sortedMasterDataList_. Cell layouts come from a table
        /// keyed by the row count, and a missing key or a missing cell for today calls failed and
        /// ends the coroutine.
        /// </summary>
        public override IEnumerator ResourceLoad(Action failed)
        {
            // セル配置データを表示数順に並び替え
            Dictionary<int, List<RewardCellTransform>> beginnerRewardCellDic = LoginBonusRewardCellPositionConst.BeginnerRewardCellDic_;
            if (!beginnerRewardCellDic.ContainsKey(sortedMasterDataList_.Count))
            {
                // failed is invoked before the log and yield break, so the caller learns of the
                // failure even though the coroutine then ends normally.
                failed();
                LoginBonusLog.FatalError("BeginnerLogbo: beginnerRewardCellDic is not found (sortedMasterDataList_.Count: " + sortedMasterDataList_.Count + ")", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                yield break;
            }

            List<RewardCellTransform> mainRewardCellTransformList = Valdezo.Utility.Utility.CloneList<RewardCellTransform>(beginnerRewardCellDic[sortedMasterDataList_.Count]);
            // Slots are sorted by Count_ ascending, so the earliest day takes the slot with the
            // smallest Count_.
            mainRewardCellTransformList.Sort((a, b) => { return (a.Count_ - b.Count_); }); // 昇順

            // 有効な日数分Setup
            mainCellList_ = new List<BeginnerLoginBonusRewardCell>();
            for (int i = 0; i < sortedMasterDataList_.Count; i++)
            {
                // Days beyond the slot list get no cell. With 7 rows and 5 slots, days 6 and 7 are
                // not shown, and if one of them is today the check below fails.
                if (i >= 0 && i < mainRewardCellTransformList.Count)
                {
                    RewardCellTransform cellTransform = mainRewardCellTransformList[i];
                    BeginnerLoginBonusRewardCell cell = GameObject.Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as BeginnerLoginBonusRewardCell;
                    cell.transform.parent = cellsParent_;
                    cell.transform.localPosition = cellTransform.Position_;
                    cell.transform.localScale = cellTransform.Scale_;
                    cell.InitializeData(sortedMasterDataList_[i], this);   // 親への参照参照はブッコミ
                    mainCellList_.Add(cell);

                    // 今日データを保管
                    if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam)
                    {
                        // Both cells are matched by Day, so tomorrow's stays null when CaseParam +
                        // 1 has no row or no slot.
                        todayRewardCell_ = cell;
                    }
                    // 明日データを保管
                    if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam + 1)
                    {
                        tomorrowRewardCell_ = cell;
                    }
                }
            }

            // 今日データチェック
            if (todayRewardCell_ == null)
            {
                // Without today's cell, ExecItemGet and Transition07 could not run, so loading is
                // reported as failed.
                failed();
                LoginBonusLog.FatalError("BeginnerLogbo: todayRewardCell_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                yield break;
            }
        }

        /// <summary>
        /// OnAwake後の処理
        /// </summary>
        public override void OnAwakeEnd()
        {
            //備え付けのUI以外のデータセット
			SetTitleTextute();
			// Relies on InitData having set currentMasterData_ and masterCharacter_, and on
			// FindComponent having created the marquee.
			SetGirlTexture(currentMasterData_);
            SetNameInfoLabel(masterCharacter_);
            InitMarquee(currentMasterData_);
        }

        /// <summary>
        /// Assigns a new OnClick delegate rather than adding one. Taps do nothing until the open
        /// tween in OnActivateComplete sets isCloseButtonPermit.
        /// </summary>
        public override void ExecStarted()
        {
            //イベントハンドラの登録に使う
            closeWidgetInput_.OnClick = new EventDelegate(this.CloseButtonDelegateMethod);
        }

        #endregion
        //--------------------------------------------------------------------------------
        //  初期化処理		
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        //  表示更新処理
        //--------------------------------------------------------------------------------
        #region
        //--------------------------------------------------------------------------------
        //  タイトルテクスチャーの設定
        //--------------------------------------------------------------------------------
        private void SetTitleTextute()
        {
            titleTexture_.ContainerKey_ = TextureCacherContainerKey_;
            titleTexture_.LoadTexture("1");
        }

        private void SetGirlTexture(MasterLoginbonusBeginner master)
        {
            if (master == null)
            {
                return;
            }
            girlTexture_.ContainerKey_ = TextureCacherContainerKey_;
            // The character id is zero-padded to three digits: 7 becomes "007", while 1234 stays
            // "1234".
            girlTexture_.LoadTexture(string.Format("{0:000}", master.Character_id), "0");
        }


        private void SetNameInfoLabel(MasterCharacter masterCharacter)
        {
            if (masterCharacter == null)
            {
                return;
            }

            CharacterInfoDictionary dictionary = new CharacterInfoDictionary();
            girlName_.text = masterCharacter.Character_name;
            // The ruby label is always cleared. The sub info is the grade text from
            // CharacterInfoDictionary, a space, then the short catch copy.
            girlRuby_.text = string.Empty;
            girlSubInfo_.text = dictionary.GetCharacterGrade(masterCharacter.Character_grade_id) + " " + masterCharacter.Catch_copy_short;
        }

        #endregion
        //--------------------------------------------------------------------------------
        //  表示更新処理
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        //  ダイアログ表示処理
        //--------------------------------------------------------------------------------
        #region
        /// <summary>
        /// 閉じるボタン押下処理
        /// </summary>
        private void CloseButtonDelegateMethod()
        {
            // The close sound plays on every tap, even when ClosePopupProgress ignores the tap
            // because closing is not yet permitted.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            ClosePopupProgress();
        }


        /// <summary>
        /// ログインポップアップの閉じる演出
        /// </summary>
        private void ClosePopupProgress()
        {
            // Clearing the flag first makes this run once. The modal handler is removed and
            // pending InvokeAction steps are cancelled so no Transition fires while the dialog
            // shrinks, and Finished runs when the shrink completes.
            if (isCloseButtonPermit)
            {
                isCloseButtonPermit = false;
                Modal_.Activate(null);
                CancelInvokeAction();
                SetActiveDialog(dialogTweenTarget_, false, () =>
                {
                    Finished();
                });
            }
        }


        /// <summary>
        /// ログインポップアップを開く・閉じるアクション
        /// </summary>
        /// <param name="target"></param>
        /// <param name="isActive"></param>
        /// <param name="callback"></param>
        private void SetActiveDialog(Transform target, bool isActive, DG.Tweening.Core.TweenCallback callback)
        {
            // Kills any running tween on the target without completing it, so a half-done open
            // tween's callback does not fire after a close begins.
            target.DOKill(false);
            Vector3 preScale;
            Vector3 postScale;
            if (isActive)
            {
                preScale = Vector3.zero;
                postScale = Vector3.one;
            }
            else
            {
                preScale = Vector3.one;
                postScale = Vector3.zero;
            }
            // Scale is snapped to the start value first, so each open or close always tweens the
            // full range over 0.5 with OutBack, wherever the previous tween stopped.
            target.localScale = preScale;
            target.DOScale(postScale, 0.5f).SetEase(DG.Tweening.Ease.OutBack).OnComplete(callback);
        }
        #endregion
        //--------------------------------------------------------------------------------
        //  ダイアログ表示処理
        //--------------------------------------------------------------------------------


        //--------------------------------------------------------------------------------
        //  開始と終了
        //--------------------------------------------------------------------------------
        #region

        //--------------------------------------------------------------------------------
        //  開始
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 外からコールされるメソッド
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 外からコールされるメソッド
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            //No Error
            if (LoginBonusInfo_ == null || mainCellList_ == null)
            {
                // Leaves the dialog unopened when data or cells are missing, for example after
                // ResourceLoad failed.
                yield break;
            }

            foreach (var cell in mainCellList_)
            {
                if (cell == null) { continue; }

                //取得している
                if (LoginBonusInfo_.CaseParam > cell.CellData_.Day)
                {
                    // Days before today are shown as already collected. With CaseParam 3, days 1
                    // and 2 play HaveGotItem, day 3 is left for ExecItemGet and day 4 for
                    // Transition07.
                    cell.PlayState(CellState.HaveGotItem);
                    continue;
                }
            }

            //最初のアニメ再生
            AnimatorController_.Animater_.SetInteger("IsNext", 0);
            // IsNext is reset to 0 and the pause state is played before the dialog grows from zero
            // scale.
            AnimatorController_.Animater_.Play("BeginnerLoginBonus_Pouse");

            SetActiveDialog(dialogTweenTarget_, true, () =>
            {
                //再生するAnimation
                switch (dayTipe_)
                {
                    // NormalDay sets IsNext to 1 and LastDay sets it to 2. Every later stage keeps
                    // this odd/even split by day type.
                    case DayType.NormalDay: AnimatorController_.Animater_.SetInteger("IsNext", 1); break;
                    case DayType.LastDay: AnimatorController_.Animater_.SetInteger("IsNext", 2); break;
                }

                //演出SE
                MainSoundManager.Instance_.PlaySE(SeConst.Start);

                // From here a modal tap leads to SkipToTransition01, and the close input starts to
                // work.
                Modal_.Activate(SkipToTransition01, 0.5f);
                isCloseButtonPermit = true;
            });
        }
        #endregion

        #region
        //--------------------------------------------------------------------------------
        //  終了
        //--------------------------------------------------------------------------------
        /// <summary>
        /// 外からコールされるメソッド
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 外からコールされるメソッド
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }
        #endregion
        //--------------------------------------------------------------------------------
        //  開始と終了
        //--------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------
        //  演出開始
        //-------------------------------------------------------------------------------
        #region
        /// <summary>
        /// タップされたので、表示されるメソッドにスキップする
        /// (Transition01を実行でスキップされる[タップされた場合に行う])
        /// </summary>
        private void SkipToTransition01()
        {
            // Clears the tap handler, moves the animator on with IsNext 3 or 4, and then goes
            // through Transition01 to arm the next skip.
            Modal_.Activate(null);
            switch (dayTipe_)
            {
                case DayType.NormalDay: AnimatorController_.Animater_.SetInteger("IsNext", 3); break;
                case DayType.LastDay: AnimatorController_.Animater_.SetInteger("IsNext", 4); break;
            }
            Transition01();
        }

        /// <summary>
        /// 枠の表示開始
        /// </summary>
        public void Transition01()
        {
            // Clears and then re-arms the modal, so the next tap goes to SkipToTransition05
            // whether this was reached by the animation or by a skip.
            Modal_.Activate(null);
            Modal_.Activate(SkipToTransition05, 0.5f);
        }

        /// <summary>
        /// 今日のアイテムの到達へスキップ
        /// </summary>
        private void SkipAnimationToBeforeSpeekGirl()
        {
            // IsNext 5 or 6 jumps the animator to the state just before the speech. It is only
            // called from SkipToTransition05.
            switch (dayTipe_)
            {
                case DayType.NormalDay: AnimatorController_.Animater_.SetInteger("IsNext", 5); break;
                case DayType.LastDay: AnimatorController_.Animater_.SetInteger("IsNext", 6); break;
            }
        }

        /// <summary>
        /// メッセージ開始
        /// </summary>
        public void Transition02()
        {
            // Starts the About speech, which does nothing if a skip already started it. A
            // scroll-out only counts as complete after the voice callback, so a scroll-out that
            // arrives earlier leaves isStartSpeakGirlAboutComplete false.
            StartSpeakGirlAbout(currentMasterData_, () =>
            {
                isAboutVoiceComplete = true;
            }, (index) =>
            {
                if (isAboutVoiceComplete == true)
                {
                    isStartSpeakGirlAboutComplete = true;
                }
            });
            // Item get starts right away, so it plays alongside the speech.
            Transition03();
        }


        /// <summary>
        /// 今日のアイテムの到達（アイテム獲得時のアニメとか）
        /// </summary>
        private void ExecItemGet()
        {
            // Shared by Transition03 and IE_SkipGetItem, and the flag makes the second caller a
            // no-op. Today's cell is raised to its own top panel depth before GetItem plays.
            if (isExecItemGet_ == true) { return; }
            isExecItemGet_ = true;
            todayRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth());
            todayRewardCell_.PlayState(CellState.GetItem);
        }

        /// <summary>
        /// 今日のアイテムの記録（捺印したしるしとか）
        /// </summary>
        private void ExecRecodeItem()
        {
            if (isExecRecodeItem_ == true) { return; }
            isExecRecodeItem_ = true;
            // Plays the stamp state on today's cell and shows the reward message label.
            todayRewardCell_.PlayState(CellState.RecodeItem);
            SetSendGiftMessageLabel();
        }

        /// <summary>
        /// 今日のアイテムの到達
        /// </summary>
        private void Transition03()
        {
            // Timed chain: item get now, the stamp after InvokeAction's 2.0 delay, and
            // Transition05 after another 2.0. CancelInvokeAction in any skip or close drops the
            // pending step.
            ExecItemGet();
            InvokeAction(Transition04, 2.0f);
        }

        /// <summary>
        /// 今日のアイテムの記録（捺印したしるしとか）
        /// </summary>
        private void Transition04()
        {
            ExecRecodeItem();
            InvokeAction(Transition05, 2.0f);
        }

        /// <summary>
        /// タップされたので、表示されるメソッドにスキップする
        /// (Transition05を実行でスキップされる[タップされた場合に行う])
        /// </summary>
        private void SkipToTransition05()
        {
            // Tap path from Transition01. It cancels the timed chain, jumps the animator, and
            // starts the About speech if it has not started yet, in which case any scroll-out
            // counts as complete. It then runs item get and stamp through IE_SkipGetItem and goes
            // straight to Transition05.
            CancelInvokeAction();
            Modal_.Activate(null);
            SkipAnimationToBeforeSpeekGirl();
            StartSpeakGirlAbout(currentMasterData_, () =>
            {
                isAboutVoiceComplete = true;
            }, (index) =>
            {
                isStartSpeakGirlAboutComplete = true;
            });
            StartCoroutine(IE_SkipGetItem());
            Transition05();
        }

        /// <summary>
        /// 「アイテム獲得」と「達成の記録」をまとめて行う
        /// </summary>
        /// <returns></returns>
        private IEnumerator IE_SkipGetItem()
        {
            ExecItemGet();
            // Two frames pass between item get and stamp, so GetItem is started before RecodeItem
            // sets isNext on the same cell.
            yield return null;
            yield return null;
            ExecRecodeItem();
        }

        /// <summary>
        /// セリフの再生終了待機
        /// </summary>
        /// <param name="complete"></param>
        /// <returns></returns>
        private IEnumerator IWaitStartSpeakGirlAboutComplete(Action complete)
        {
            // Polls once per frame and does not end while the flag stays false, which is why the
            // skip and finish paths stop these coroutines explicitly.
            while (isStartSpeakGirlAboutComplete == false)
            {
                yield return null;
            }

            Utility.Utility.ExecuteAction(complete);
        }

        /// <summary>
        /// 「本日の報酬」の獲得の演出
        /// </summary>
        private void Transition05()
        {
            //完了していなかったら、Activeを制御して、準備完了を待つ（Modalが動いているので、タップされた場合はSkipToTransition06が実行されうる）
            if (isStartSpeakGirlAboutComplete == false)
            {
                // With the speech still running, a tap goes to SkipToTransition06. Otherwise the
                // coroutine calls Transition06 when the flag turns true.
                Modal_.Activate(SkipToTransition06, 0.5f);
                waitStartSpeakGirlAboutCompleteMethod = IWaitStartSpeakGirlAboutComplete(() =>
                {
                    Transition06(); //セリフが終わるのを待っているので、タップされても実行されません。
                    waitStartSpeakGirlAboutCompleteMethod = null;
                });
                StartCoroutine(waitStartSpeakGirlAboutCompleteMethod);
            }
            //完了していたら、即時実行
            else
            {
                Transition06();
            }
        }

        /// <summary>
        /// タップされたので、表示されるメソッドにスキップ
        /// (Transition06を実行でスキップされる[タップされた場合に行う])
        /// </summary>
        private void SkipToTransition06()
        {
            CancelInvokeAction();
            Modal_.Activate(null);
            // Detaching the scroll-out delegate stops the About marquee from setting the flag.
            // Stopping the pending wait keeps it from calling Transition06 a second time.
            StopSpeakGirlAbout();   //最初のセリフを止める

            //再生中の読み込み待機を破棄する
            if (waitStartSpeakGirlAboutCompleteMethod != null)
            {
                StopCoroutine(waitStartSpeakGirlAboutCompleteMethod);
            }
            Transition06();
        }

        /// <summary>
        /// キャラクターからのセリフ
        /// </summary>
        private void Transition06()
        {
            // Clears any modal left by Transition05 and starts the From speech in the same
            // marquee. As with the About speech, a scroll-out only counts after the voice
            // callback.
            Modal_.Activate(null);
            StartSpeakGirlFrom(currentMasterData_, () =>
            {
                isFromVoiceComplete = true;
            }, (index) =>
            {
                if (isFromVoiceComplete == true)
                {
                    isStartSpeakGirlFromComplete = true;
                }
            });
            // Tomorrow's preview starts immediately, alongside the From speech.
            Transition07();
        }

        /// <summary>
        /// 明日のアイテムの準備（枠を見せて、少し上に行く演出
        /// ※ この演出のみ、タップでスキップしない
        /// </summary>
        private void Transition07()
        {
            // Null on the last day or when no cell exists for tomorrow. The sequence then ends
            // without the preview and without waiting for the From speech.
            if (tomorrowRewardCell_ == null)
            {
                PrepareFinish();
                return;
            }
            // Tomorrow's depth is one above today's top depth, so tomorrow's cell draws over
            // today's.
            tomorrowRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth() + 1);
            tomorrowRewardCell_.PlayState(CellState.NextGetItem);
            InvokeAction(Transition08, 2.0f);
        }


        /// <summary>
        /// セリフの再生終了待機
        /// </summary>
        /// <param name="complete"></param>
        /// <returns></returns>
        private IEnumerator IWaitStartSpeakGirlFromComplete(Action complete)
        {
            while (isStartSpeakGirlFromComplete == false)
            {
                yield return null;
            }

            Utility.Utility.ExecuteAction(complete);
        }
        #endregion
        //-------------------------------------------------------------------------------
        //  演出開始
        //-------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------
        //  演出終了
        //-------------------------------------------------------------------------------
        #region
        /// <summary>
        /// セリフの終了を待って、最後の状態にする
        /// ※ この演出のみ、タップでスキップしない
        /// </summary>
        private void Transition08()
        {
            //完了していなかったら、準備完了を待つ
            if (isStartSpeakGirlFromComplete == false)
            {
                // No modal is armed here, so a tap cannot shorten the wait for the From speech.
                waitStartSpeakGirlFromCompleteMethod = IWaitStartSpeakGirlFromComplete(() =>
                {
                    PrepareFinish();
                    waitStartSpeakGirlFromCompleteMethod = null;
                });
                StartCoroutine(waitStartSpeakGirlFromCompleteMethod);
            }
            //完了していたら、即時実行
            else
            {
                PrepareFinish();
            }
        }

        /// <summary>
        /// 一連の演出の最後の状態にする
        /// </summary>
        private void PrepareFinish()
        {
            // Final state: no tap handler, no pending timed step, the From scroll-out delegate
            // cleared and the wait coroutine stopped. Closing stays permitted.
            Modal_.Activate(null);
            CancelInvokeAction();
            StopSpeakGirlFrom();

            //再生中の読み込み待機を破棄する
            if (waitStartSpeakGirlFromCompleteMethod != null)
            {
                StopCoroutine(waitStartSpeakGirlFromCompleteMethod);
            }
        }
        #endregion
        //-------------------------------------------------------------------------------
        //  演出終了
        //-------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------
        //  マーキー開始
        //-------------------------------------------------------------------------------
        #region
        private void InitMarquee(MasterLoginbonusBeginner master)
        {
            // Only About_speech is loaded, with an empty list when master is null. The marquee
            // stays inactive until StartSpeakGirlAbout, and the layout numbers below are passed as
            // is.
            string[] messageList = new string[0];
            if (master != null)
			{
                messageList = new string[]
				{
					master.About_speech,
				};
			}
            speakGirlMarquee_.setActivate(false);
            speakGirlMarquee_.setMarqueeText(messageList, new Vector4(1260, 810, 660, 106), new Vector3(0.75f, 0.4f, 1.0f), 200, 442, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.FadeIn, 15, 10, 34);
        }

        /// <summary>
        /// 枠を含む再生開始
        /// </summary>
        private void StartSpeakGirlAbout(MasterLoginbonusBeginner master, Action voiceCompleteAction, Marquee.marqueeScrollOutDelegate marqueeScrollOutDelegate)
        {
            // Once-only guard shared by the timed and skip paths, so the first caller's callbacks
            // stay in force.
            if (isAlreadyRunSpeekGirlAbout == true) { return; }
            isAlreadyRunSpeekGirlAbout = true;

            if (master != null)
            {
                //セリフ開始
                speakGirlMarquee_.fadeInRequest(0.5f);
                speakGirlMarquee_.setActivate(true);
                speakGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelegate);

                if (string.IsNullOrEmpty(master.About_voice_file) == false)
                {
                    // Any playing voice is faded out first. The voice name loses its folder and
                    // extension, so "vo/about_01.ogg" becomes "about_01".
                    MainSoundManager.Instance_.StopVoice(true /*withFadeOut*/);
                    //音声開始
                    MainSoundManager.Instance_.PlayVoice(Path.GetFileNameWithoutExtension(master.About_voice_file), () =>
                    {
                        voiceCompleteAction.Invoke();
                    });
                }
                else
                {
                    // A missing voice file counts as a voice that has already finished.
                    voiceCompleteAction.Invoke();
                }
            }
            else
            {
                // Without master data both callbacks fire at once, voice first, so the conditional
                // checks in Transition02 and Transition06 pass.
                voiceCompleteAction.Invoke();
                marqueeScrollOutDelegate.Invoke(1); // 即時終了
            }
        }

        //StartSpeakGirlAboutによる設定を解除する
        private void StopSpeakGirlAbout()
        {
            // Only the delegate is detached, and the shown text is left as it is.
            speakGirlMarquee_.setMarqueeScrollOutDelegate(null);    //ユーザーにタップされてもDelegateが走らないように
        }

        /// <summary>
        /// 枠を含む再生開始
        /// </summary>
        private void StartSpeakGirlFrom(MasterLoginbonusBeginner master, Action voiceCompleteAction, Marquee.marqueeScrollOutDelegate marqueeScrollOutDelegate)
        {
            // Reuses the About speech marquee and replaces its text with From_speech. The same
            // once-only guard and callback order apply.
            if (isAlreadyRunSpeekGirlFrom == true) { return; }
            isAlreadyRunSpeekGirlFrom = true;

            if (master != null)
            {
                speakGirlMarquee_.resetMarqueeText(new string[] { master.From_speech });
                speakGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelegate);

                if (string.IsNullOrEmpty(master.From_voice_file) == false)
                {
                    MainSoundManager.Instance_.StopVoice(true /*withFadeOut*/);
                    //音声開始
                    MainSoundManager.Instance_.PlayVoice(Path.GetFileNameWithoutExtension(master.From_voice_file), () => { voiceCompleteAction.Invoke(); });
                }
                else
                {
                    voiceCompleteAction.Invoke();
                }
            }

            else
            {
                voiceCompleteAction.Invoke();
                marqueeScrollOutDelegate.Invoke(1); // 即時終了
            }
        }

        //StartSpeakGirlFromによる設定を解除する
        private void StopSpeakGirlFrom()
        {
            speakGirlMarquee_.setMarqueeScrollOutDelegate(null);    //ユーザーにタップされてもDelegateが走らないように
        }
        #endregion
        //-------------------------------------------------------------------------------
        //  マーキー開始
        //-------------------------------------------------------------------------------

        //--------------------------------------------------------------------------------
        //  メッセージ部分
        //--------------------------------------------------------------------------------
        #region
        //--------------------------------------------------------------------------------
        //  送付メッセージ
        //--------------------------------------------------------------------------------
        // Description 送付メッセージ
        private void SetSendGiftMessageLabel()
        {
            // 初期化
            rewardGotLabel_.cachedGameObject.SetActive(true);

            // 表示データがあるかどうかの確認
            if (currentMasterData_ != null)
            {
                // 送付メッセージ
                GiftItemType type = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(currentMasterData_.Type);
                // Type is converted from its int code to a GiftItemType and then to its display
                // name. The localized LoginBonus_All_GotReward format receives that name and Count
                // as its two arguments.
                rewardGotLabel_.text = string.Format(Localization.Get("LoginBonus_All_GotReward"), GiftItemTypeConverter.ConvertNameFromGiftItemType(type), currentMasterData_.Count);
            }
            else
            {
                rewardGotLabel_.text = string.Empty;
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        //  メッセージ部分
        //--------------------------------------------------------------------------------
    }
}
