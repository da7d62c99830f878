/*
 * Shows the download-event login bonus popup. It sorts the bonus rows by day and builds one reward
 * cell per day at fixed layout slots. It shows two side characters with names, speech and voice,
 * then runs a scripted sequence that marks earlier days as received, highlights today's reward,
 * shows the received message and points to tomorrow's cell. InitData must succeed before
 * ResourceLoad and OnAwakeEnd, since both read the fields it fills. After the dialog scales in,
 * each step advances either by being called from the previous step, by a timed InvokeAction, or
 * through the callback handed to Modal_.Activate. Each step passes null to Modal_.Activate and
 * cancels pending InvokeAction calls so that a stale step cannot fire.
 */
using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.LoginBonus;
using Valdezo.Utility;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Valdezo;

namespace Valdezo.Scene.LoginBonus
{
    public class DownloadLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        #region SerializeField

        [SerializeField]
        private UIPanel parentPanel_ = null;

        [SerializeField]
        private Transform dialogTweenTarget_ = null;
        #region Background

        [SerializeField]
        private UITextureCacher titleImage_ = null;

        [SerializeField]
        private UILabel dayLabel_ = null;
        #endregion

        #region Left
        [SerializeField]
        private UITextureCacher leftGirlTexture_ = null;

        [SerializeField]
        private Transform leftGirlMarqueeParent_ = null;
        /// <summary>
        /// Not serialized: FindComponent instantiates it from a Resources prefab, so it stays null
        /// until that method has run.
        /// </summary>
        private CommonUI.Marquee leftGirlMarquee_ = null;

        [SerializeField]
        private UILabel leftGirlName_ = null;

        [SerializeField]
        private UILabel leftGirlRuby_ = null;

        [SerializeField]
        private UILabel leftGirlSubInfo_ = null;

        #endregion

        #region Right
        [SerializeField]
        private UITextureCacher rightGirlTexture_ = null;

        [SerializeField]
        private Transform rightGirlMarqueeParent_ = null;
        private CommonUI.Marquee rightGirlMarquee_ = null;

        [SerializeField]
        private UILabel rightGirlName_ = null;

        [SerializeField]
        private UILabel rightGirlRuby_ = null;

        [SerializeField]
        private UILabel rightGirlSubInfo_ = null;
        #endregion

        [SerializeField]
        private UILabel rewardGotLabel_ = null;

        #region Main

        [SerializeField]
        private DownloadLoginBonusRewardCell cellPrefab_ = null;

        [SerializeField]
        private Transform cellsParent_ = null;
        #endregion

        [SerializeField]
        private UIWorldInput closeWidgetInput_ = null;
        #endregion

        /// <summary>
        /// Filled in InitData and sorted by Day ascending; its Count also selects the cell layout
        /// in ResourceLoad.
        /// </summary>
        private List<MasterLoginbonusDl> sortedMasterDataList_ = null;
        /// <summary>
        /// The row whose Day equals LoginBonusInfo_.CaseParam, that is today's reward; the title,
        /// side characters, speeches and received message are all taken from it.
        /// </summary>
        private MasterLoginbonusDl currentMasterData_ = null;
        private MasterLoginbonusDlManage masterManage_ = null;

        private MasterCharacter leftCharacterMaster_ = null;
        private MasterCharacter rightCharacterMaster_ = null;

        private List<DownloadLoginBonusRewardCell> mainCellList_ = null;

        /// <summary>
        /// Set in ResourceLoad to the cell whose Day equals CaseParam; if no such cell is built,
        /// the load fails.
        /// </summary>
        private DownloadLoginBonusRewardCell todayRewardCell_ = null;
        /// <summary>
        /// Cell for Day CaseParam + 1; it stays null when no such row exists, for example on the
        /// last day, and Transition04 then ends the sequence instead of highlighting it.
        /// </summary>
        private DownloadLoginBonusRewardCell tomorrowRewardCell_ = null;

        /// <summary>
        /// Becomes true only after the opening scale tween completes, and is cleared on the first
        /// accepted close so that further taps do nothing.
        /// </summary>
        private bool isCloseButtonPermit = false;

        private UISprite backGround_ = null;

        public override string TextureCacherContainerKey_
        {
            // Used as ContainerKey_ by every UITextureCacher in this display, so the title and
            // character textures are grouped under one key.
            get { return "DownloadLoginBonusChildDisplay"; }
        }

        public override void InitParentPanel(UIPanel parentPanel)
        {
            // Anchors this display's panel to the parent panel with all four offsets at zero.
            parentPanel_.SetPanelAnchor(parentPanel, 0, 0, 0, 0);
        }

        /// <summary>
        /// コンポーネント探し
        /// </summary>
        public override void FindComponent()
        {
            // Both marquees come from the same prefab and are placed under this display at unit
            // scale and at the origin; setMarqueeText later gives each one its on-screen
            // rectangle.
            leftGirlMarquee_ = GameObject.Instantiate(Resources.Load<CommonUI.Marquee>("Prefab/Common/UI/Marquee/Marquee")) as CommonUI.Marquee;
            leftGirlMarquee_.transform.parent = transform;
            leftGirlMarquee_.transform.localScale = Vector3.one;
            leftGirlMarquee_.transform.localPosition = Vector3.zero;

            rightGirlMarquee_ = GameObject.Instantiate(Resources.Load<CommonUI.Marquee>("Prefab/Common/UI/Marquee/Marquee")) as CommonUI.Marquee;
            rightGirlMarquee_.transform.parent = transform;
            rightGirlMarquee_.transform.localScale = Vector3.one;
            rightGirlMarquee_.transform.localPosition = Vector3.zero;

            // Looks up the child named "BackGround" and anchors it to the cached parent panel with
            // 30-unit offsets.
            this.backGround_ = this.FindChildComponent<UISprite>("BackGround", this.transform);
            backGround_.SetWidgetAnchor(this.CachedParentPanel_, -30, 30, -30, 30);
        }

        public override void OnAwakeStart()
        {
            // Both marquees stay hidden until a speech step shows them. This relies on
            // FindComponent having created them first.
            leftGirlMarquee_.setActivate(false);
            rightGirlMarquee_.setActivate(false);

            // Kept hidden until Transition03 shows the received message.
            rewardGotLabel_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Resolves each master lookup in turn. The first one that is missing logs a fatal error
        /// with the bonus info and returns false, which leaves the later fields null.
        /// </summary>
        public override bool InitData()
        {
            if (LoginBonusInfo_ == null)
            {
                LoginBonusLog.FatalError("DlLogbo: LoginBonusInfo_ is null.");
                return false;
            }

            // Rows for the bonus case id; a null or empty result fails immediately.
            sortedMasterDataList_ = FindData.GetMasterLoginbonusDlList(LoginBonusInfo_.CaseId);
            if (sortedMasterDataList_ == null || sortedMasterDataList_.Count <= 0)
            {
                LoginBonusLog.FatalError("DlLogbo: sortedMasterDataList_ is null or empty.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            // Subtraction comparer sorts by Day ascending, for example days 3, 1, 2 become 1, 2,
            // 3.
            sortedMasterDataList_.Sort(delegate (MasterLoginbonusDl a, MasterLoginbonusDl b) { return a.Day - b.Day; } );

            // The first row with today's Day wins; any later row with the same Day is ignored
            // here.
            for (int i = 0; i < sortedMasterDataList_.Count; i++)
            {
                if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam)
                {
                    currentMasterData_ = sortedMasterDataList_[i];
                    break;
                }
            }

            if (currentMasterData_ == null)
            {
                LoginBonusLog.FatalError("DlLogbo: currentMasterData_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            masterManage_ = FindData.GetMasterLoginbonusDlManage(currentMasterData_.Download_id);
            if (masterManage_ == null)
            {
                LoginBonusLog.FatalError("DlLogbo: masterManage_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            // Goes from card id to card to character; the result is null if either lookup is
            // missing.
            leftCharacterMaster_ = GetMasterCharacterFromCardId(currentMasterData_.Left_card_master);
            if (leftCharacterMaster_ == null)
            {
                LoginBonusLog.FatalError("DlLogbo: leftCharacterMaster_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            rightCharacterMaster_ = GetMasterCharacterFromCardId(currentMasterData_.Right_card_master);
            if (rightCharacterMaster_ == null)
            {
                LoginBonusLog.FatalError("DlLogbo: rightCharacterMaster_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                return false;
            }

            return true;
        }

        public override IEnumerator ResourceLoad(Action failed)
        {
            // The layout table is keyed by the number of rows, so 7 rows use the entry for 7. With
            // no matching entry, the failed callback runs, the error is logged and loading stops.
            Dictionary<int, List<RewardCellTransform>> downloadRewardCellDic = LoginBonusRewardCellPositionConst.DownloadRewardCellDic_;

            if (!downloadRewardCellDic.ContainsKey(sortedMasterDataList_.Count))
            {
                failed.Invoke();
                LoginBonusLog.FatalError("DlLogbo: downloadRewardCellDic is not found.(sortedMasterDataList_.Count= " + sortedMasterDataList_.Count + ")", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                yield break;
            }

            // The slots are sorted by Count_ so that slot i lines up with the i-th day in the
            // sorted row list.
            List<RewardCellTransform> mainRewardCellTransformList = downloadRewardCellDic[sortedMasterDataList_.Count].CloneList(false);
            mainRewardCellTransformList.Sort(delegate (RewardCellTransform a, RewardCellTransform b) { return a.Count_ - b.Count_; } );
            mainCellList_ = new List<DownloadLoginBonusRewardCell>();

            // Row i goes to slot i. The bounds check skips any row beyond the slot count, and such
            // a row gets no cell.
            for (int i = 0; i < sortedMasterDataList_.Count; i++)
            {
                if (i >= 0 && i < mainRewardCellTransformList.Count)
                {
                    RewardCellTransform rewardCellTransform = mainRewardCellTransformList[i];

                    // The cell is parented first, then given its slot's local position and scale.
                    DownloadLoginBonusRewardCell cell = Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as DownloadLoginBonusRewardCell;
                    cell.transform.parent = cellsParent_;
                    cell.transform.localPosition = rewardCellTransform.Position_;
                    cell.transform.localScale = rewardCellTransform.Scale_;
                    cell.InitializeData(sortedMasterDataList_[i], this);
                    mainCellList_.Add(cell);

                    // Example: with CaseParam 3, the cell for Day 3 becomes today's cell and the
                    // cell for Day 4 becomes tomorrow's.
                    if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam)
                    {
                        todayRewardCell_ = cell;
                    }
                    if (sortedMasterDataList_[i].Day == LoginBonusInfo_.CaseParam + 1)
                    {
                        tomorrowRewardCell_ = cell;
                    }
                }
            }

            // If today's row got no cell, for example because it fell beyond the slot count, the
            // failed callback runs and the load ends.
            if (todayRewardCell_ == null)
            {
                failed.Invoke();
                LoginBonusLog.FatalError("DlLogbo: todayRewardCell_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
                yield break;
            }

            yield break;
        }

        public override void OnAwakeEnd()
        {
            // Reads the fields filled by InitData. Each setter returns early on null instead of
            // throwing.
            SetTitle(currentMasterData_);
            SetDate(masterManage_);

            SetSideGirls(currentMasterData_);
            SetNameInfoLabel(leftCharacterMaster_, rightCharacterMaster_);
        }

        /// <summary>
        /// 開始時処理
        /// </summary>
        public override void ExecStarted()
        {
            // Only wires the tap handler; closing itself still waits for isCloseButtonPermit.
            closeWidgetInput_.OnClick = new EventDelegate(CloseButtonDelegateMethod);
        }

        #region サイドの娘

        /// <summary>
        /// サイドに並ぶ娘のテクスチャを設定
        /// </summary>
        /// <param name="master"></param>
        private void SetSideGirls(MasterLoginbonusDl master)
        {
            // With no row, both textures are left as they are.
            if (master == null)
            {
                return;
            }

            leftGirlTexture_.ContainerKey_ = this.TextureCacherContainerKey_;
            // The texture key is the card id with "_0" appended, for example card 1201 loads
            // "1201_0".
            leftGirlTexture_.LoadTexture(string.Format("{0}_0", master.Left_card_master), null, null);

            rightGirlTexture_.ContainerKey_ = this.TextureCacherContainerKey_;
            rightGirlTexture_.LoadTexture(string.Format("{0}_0", master.Right_card_master), null, null);
        }
        #endregion

        #region タイトル

        /// <summary>
        /// ダウンロードイベントのタイトルを設定する
        /// </summary>
        /// <param name="master"></param>
        private void SetTitle(MasterLoginbonusDl master)
        {
            if (master == null)
            {
                return;
            }

            titleImage_.ContainerKey_ = this.TextureCacherContainerKey_;
            // The title texture is keyed by Download_id as a string.
            titleImage_.LoadTexture(master.Download_id.ToString(), null, null);
        }

        /// <summary>
        /// サイドにいる娘のキャラクター情報を設定
        /// </summary>
        /// <param name="leftCharacterMaster"></param>
        /// <param name="rightCharacterMaster"></param>
        private void SetNameInfoLabel(MasterCharacter leftCharacterMaster, MasterCharacter rightCharacterMaster)
        {
            // Both characters are required. If either is missing, the error is logged and all
            // labels keep their previous text.
            if (leftCharacterMaster == null || rightCharacterMaster == null)
            {
                Log.Error("leftCharacterMaster or rightCharacterMaster is null...");
                return;
            }

            Valdezo.CharacterInfo.CharacterInfoDictionary dictionary = new Valdezo.CharacterInfo.CharacterInfoDictionary();

            leftGirlName_.text = leftCharacterMaster.Character_name;
            rightGirlName_.text = rightCharacterMaster.Character_name;

            // Ruby text is always cleared here.
            leftGirlRuby_.text = string.Empty;
            rightGirlRuby_.text = string.Empty;

            // Sub info is the grade text, a space, then the short catch copy.
            leftGirlSubInfo_.text = dictionary.GetCharacterGrade(leftCharacterMaster.Character_grade_id) + " " + leftCharacterMaster.Catch_copy_short;
            rightGirlSubInfo_.text = dictionary.GetCharacterGrade(rightCharacterMaster.Character_grade_id) + " " + rightCharacterMaster.Catch_copy_short;
        }

        /// <summary>
        /// カードIDからキャラクターマスターを取得する
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        private MasterCharacter GetMasterCharacterFromCardId(int cardId)
        {
            MasterCharacter foundCharacter = null;

            // Returns null when the card is not found or when its character lookup fails.
            MasterCard masterCardData = FindData.GetMasterCard(cardId);
            if (masterCardData != null)
            {
                foundCharacter = FindData.GetMasterCharacter(masterCardData.Character_id);
            }
            return foundCharacter;
        }

        /// <summary>
        /// ダウンロードイベントの日付を設定する
        /// </summary>
        /// <param name="manage"></param>
        private void SetDate(MasterLoginbonusDlManage manage)
        {
            if (manage == null)
            {
                return;
            }

            // Example: start 3/5 and end 3/12 produce "3/5～3/12"; years are not shown.
            dayLabel_.text = string.Format("{0}/{1}～{2}/{3}", manage.Start_date.Month, manage.Start_date.Day, manage.End_date.Month, manage.End_date.Day);
        }
        #endregion

        #region Close.

        private void CloseButtonDelegateMethod()
        {
            // 閉じる押したときのSE
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);
            // The sound plays on every tap, including taps made before closing is permitted.
            ClosePopupProgress();
        }

        private void ClosePopupProgress()
        {
            // The flag is cleared first, so a second tap during the closing tween is ignored.
            if (isCloseButtonPermit)
            {
                isCloseButtonPermit = false;
                // Clears the Modal_ callback and cancels timed steps so the sequence cannot
                // advance while closing. The dialog then scales down, and Finished runs when the
                // tween completes.
                Modal_.Activate(null);
                CancelInvokeAction();
                SetActiveDialog(dialogTweenTarget_, false, () => { Finished(); });
            }
        }

        #endregion

        #region Activate.
        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // Does nothing if ResourceLoad never built the cells.
            if (LoginBonusInfo_ == null || mainCellList_ == null)
            {
                yield break;
            }

            foreach (DownloadLoginBonusRewardCell cell in mainCellList_)
            {
                if (cell == null)
                {
                    continue;
                }

                // Only days strictly before CaseParam count as received. With CaseParam 3, days 1
                // and 2 are marked, while day 3 is left for Transition02.
                if (LoginBonusInfo_.CaseParam > cell.MasterLoginbonusDl_.Day)
                {
                    // 今日よりも前の日付のアイテムは受け取り済みとして表示する
                    cell.SetHaveGotItem();
                }
            }

            // The animator parameter isNext is 0 while paused here, 1 after the dialog opens, and
            // 2 once the sequence starts in SkipToTransition01.
            AnimatorController_.Animater_.SetInteger("isNext", 0);
            AnimatorController_.Animater_.Play("DownloadsMemorialbonusAnimation_Pouse");

            // Once the dialog has scaled in, the Modal_ callback is set to SkipToTransition01 with
            // 0.5f, which starts the sequence, and closing is permitted.
            SetActiveDialog(dialogTweenTarget_, true, () =>
            {
                AnimatorController_.Animater_.SetInteger("isNext", 1);
                Modal_.Activate(SkipToTransition01, 0.5f);
                isCloseButtonPermit = true;
            });
        }
        #endregion

        #region Deactivate

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        #endregion

        private void SetActiveDialog(Transform target, bool isActive, TweenCallback callback)
        {
            // DOKill(false) stops any running tween on the target without jumping it to its end
            // state, so an opening and a closing tween never overlap. The start scale is then set
            // explicitly before tweening to the end scale with OutBack easing.
            target.DOKill(false);

            Vector3 start;
            Vector3 end;
            if (isActive)
            {
                start = Vector3.zero;
                end = Vector3.one;
            }
            else
            {
                start = Vector3.one;
                end = Vector3.zero;
            }
            target.localScale = start;
            target.DOScale(end, Const.LoginBonusAll.DialogShowTime).SetEase(Ease.OutBack).OnComplete(callback);
        }

        #region SceneEffect

        /// <summary>
        /// Entry into the scripted sequence. It is reached only through the Modal_ callback set
        /// after the dialog opens.
        /// </summary>
        private void SkipToTransition01()
        {
            CancelInvokeAction();
            Modal_.Activate(null);

            AnimatorController_.Animater_.SetInteger("isNext", 2);
            Transition01SpeakLeftGirl();
        }

        #region アニメーション.
        /// <summary>
        /// Starts the left character's speech. It moves on to Transition01_2 when the marquee
        /// scrolls out after the voice has finished; otherwise only the SkipToTransition01_2
        /// callback advances it.
        /// </summary>
        public void Transition01SpeakLeftGirl()
        {
            CancelInvokeAction();
            Modal_.Activate(null);

            PlaySpeechLeftGirl(currentMasterData_, () =>
            {
                // Set by the voice callback; if the marquee scrolls out before the voice ends,
                // that scroll-out does not advance the sequence.
                isLeftVoiceComplete = true;
            },
            (count) =>
            {
                if (isLeftVoiceComplete)
                {
                    Transition01_2();
                }
            });

            Modal_.Activate(SkipToTransition01_2, 0.5f);
        }
        /// <summary>
        /// Set by the voice completion callbacks and read by the marquee scroll-out callbacks.
        /// </summary>
        Boolean isLeftVoiceComplete = false;
        Boolean isRightVoiceComplete = false;


        /// <summary>
        /// 右の娘の発言を削除する
        /// </summary>
        private void DeleteSpeakRightGirl()
        {
            // The callback is detached before hiding, so this marquee cannot trigger the handler
            // again.
            rightGirlMarquee_.setMarqueeScrollOutDelegate(null);
            rightGirlMarquee_.setActivate(false);
        }

        private void SkipToTransition01_2()
        {
            CancelInvokeAction();
            Modal_.Activate(null);
            Transition01_2();
        }

        /// <summary>
        /// Hides the left marquee, detaching its callback first, then continues with the right
        /// character and the reward steps.
        /// </summary>
        private void Transition01_2()
        {
            CancelInvokeAction();
            Modal_.Activate(null);

            leftGirlMarquee_.setMarqueeScrollOutDelegate(null);
            leftGirlMarquee_.setActivate(false);

            Transition01_3();
        }

        /// <summary>
        /// The right speech starts, and Transition02 runs straight away without waiting for it. The
        /// right marquee is removed only when it scrolls out after its voice ends.
        /// </summary>
        private void Transition01_3()
        {
            PlaySpeechRightGirl(currentMasterData_, () =>
            {
                isRightVoiceComplete = true;
            },
            (count) =>
            {
                if (isRightVoiceComplete)
                {
                    DeleteSpeakRightGirl();
                }
            });

            Transition02();

        }

        private void Transition02()
        {
            // Without today's cell, the error is logged and ErrorEnd is called with an empty
            // string.
            if (todayRewardCell_ == null)
            {
                Log.Error("ダウンロードログインボーナス : 今日受け取る報酬が無い");
                ErrorEnd(string.Empty);
                return;
            }

            // Raises today's cell by 1 depth step and plays its get animation. Transition03 then
            // follows after a delay of 2, or earlier through the SkipToTransition03 callback.
            todayRewardCell_.AddDepthPanels(1);
            todayRewardCell_.SetGetItem();

            InvokeAction(Transition03, 2);
            Modal_.Activate(SkipToTransition03, 0.5f);
        }

        private void SkipToTransition03()
        {
            CancelInvokeAction();
            Modal_.Activate(null);
            Transition03();
        }

        private void Transition03()
        {
            Modal_.Activate(null);

            // Same guard as in Transition02, because this step can also be reached through the
            // skip callback.
            if (todayRewardCell_ == null)
            {
                Log.Error("ダウンロードログインボーナス : 今日受け取る報酬が無い");
                ErrorEnd(string.Empty);
                return;
            }

            // Plays the receding animation and shows the received message. Transition04 then
            // follows after a delay of 3, or earlier through the Modal_ callback.
            todayRewardCell_.SetRecedeItem();
            SetSendGiftMessageLabel();

            InvokeAction(Transition04, 3);
            Modal_.Activate(Transition04, 0.5f);
        }

        private void SkipToTransition04()
        {
            CancelInvokeAction();
            Modal_.Activate(null);
            Transition04();
        }

        private void Transition04()
        {
            CancelInvokeAction();
            Modal_.Activate(null);

            // No tomorrow row means every day has been received. PrepareFinish only clears the
            // Modal_ callback, so the popup ends through the close input.
            if (tomorrowRewardCell_ == null)
            {
                // ログインボーナス全てもらった後
                PrepareFinish();
                return;
            }

            // Raises tomorrow's cell by 5 depth steps so it draws above today's cell, then plays
            // its next-reward animation.
            tomorrowRewardCell_.AddDepthPanels(5);
            tomorrowRewardCell_.SetNextGetItem();
        }

        /// <summary>
        /// 終了準備
        /// </summary>
        private void PrepareFinish()
        {
            Modal_.Activate(null);
        }

        /// <summary>
        /// プレゼントメッセージラベルのセット
        /// </summary>
        private void SetSendGiftMessageLabel()
        {
            // The label is shown even when no row exists, in which case its text is empty.
            rewardGotLabel_.cachedGameObject.SetActive(true);
            if (currentMasterData_ != null)
            {
                // The row's Type is converted to a gift item type to get its display name. That
                // name and Count are the format arguments for the localized message.
                GiftItemType itemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(currentMasterData_.Type);
                rewardGotLabel_.text = string.Format(Localization.Get("LoginBonus_All_GotReward"), GiftItemTypeConverter.ConvertNameFromGiftItemType(itemType), currentMasterData_.Count);
            }
            else
            {
                rewardGotLabel_.text = string.Empty;
            }
        }
        #endregion

        #region ボイス関係

        /// <summary>
        /// 左の娘の発言をさせる
        /// </summary>
        /// <param name="master"></param>
        /// <param name="voiceCompleteAction"></param>
        /// <param name="marqueeScrollOutDelgate"></param>
        private void PlaySpeechLeftGirl(MasterLoginbonusDl master, Action voiceCompleteAction, CommonUI.Marquee.marqueeScrollOutDelegate marqueeScrollOutDelgate)
        {
            if (master != null)
            {
                // The two characters' marquees are configured the same way except for the text,
                // the Vector4, the Vector3 and the fourth argument.
                leftGirlMarquee_.setMarqueeText(new string[] { master.Left_speech }
                    , new Vector4(0f, 810f, 580f, 106f)
                    , new Vector3(0.75f, 0f, 0.6f)
                    , 18f
                    , 391f
                    , CommonUI.Marquee.textType.Marquee
                    , CommonUI.Marquee.textAline.Left
                    , CommonUI.Marquee.actionType.FadeInFadeOut
                    , 15
                    , 10
                    , 34);

                leftGirlMarquee_.fadeInRequest(0.5f);
                leftGirlMarquee_.setActivate(true);
                leftGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelgate);

                // Stops the current voice first so two voices never overlap. The voice is played
                // by file name without extension, for example "vo/a_01.ogg" plays "a_01". With no
                // voice file, completion is reported at once.
                if (!string.IsNullOrEmpty(master.Left_voice_file))
                {
                    MainSoundManager.Instance_.StopVoice(true);
                    MainSoundManager.Instance_.PlayVoice(Path.GetFileNameWithoutExtension(master.Left_voice_file), () => { voiceCompleteAction(); });
                }
                else
                {
                    voiceCompleteAction();
                }
            }
            else
            {
                // With no row, completion is reported and scroll-out is called with 1 at once. For
                // the left character this sets the flag and then goes straight to Transition01_2.
                voiceCompleteAction();
                marqueeScrollOutDelgate(1);
            }
        }

        /// <summary>
        /// 右の娘の発言をさせる
        /// </summary>
        /// <param name="master"></param>
        /// <param name="voiceCompleteAction"></param>
        /// <param name="marqueeScrollOutDelgate"></param>
        private void PlaySpeechRightGirl(MasterLoginbonusDl master, Action voiceCompleteAction, CommonUI.Marquee.marqueeScrollOutDelegate marqueeScrollOutDelgate)
        {
            if (master != null)
            {
                rightGirlMarquee_.setMarqueeText(new string[] { master.Right_speech }
                    , new Vector4(1340f, 810f, 580f, 106f)
                    , new Vector3(0.75f, 0.4f, 1f)
                    , 170f
                    , 391f
                    , CommonUI.Marquee.textType.Marquee
                    , CommonUI.Marquee.textAline.Left
                    , CommonUI.Marquee.actionType.FadeInFadeOut
                    , 15
                    , 10
                    , 34);

                rightGirlMarquee_.fadeInRequest(0.5f);
                rightGirlMarquee_.setActivate(true);
                rightGirlMarquee_.setMarqueeScrollOutDelegate(marqueeScrollOutDelgate);

                // Same rule as for the left character: stop any current voice, then play by file
                // name without extension, or report completion at once if there is no voice file.
                if (!string.IsNullOrEmpty(master.Right_voice_file))
                {
                    MainSoundManager.Instance_.StopVoice(true);
                    MainSoundManager.Instance_.PlayVoice(Path.GetFileNameWithoutExtension(master.Right_voice_file), () => { voiceCompleteAction(); });
                }
                else
                {
                    voiceCompleteAction();
                }

            }
            else
            {
                // With no row, both callbacks run at once, which removes the right marquee
                // immediately.
                voiceCompleteAction();
                marqueeScrollOutDelgate(1);
            }
        }

        #endregion
        #endregion
    }
}
