/*
 * Drives a campaign login bonus screen. It loads the campaign's daily reward rows and keeps the
 * block of days that contains today. It builds one reward cell per day in a grid, then plays a
 * timed sequence that grants today's reward. InitData must succeed before ResourceLoad builds the
 * cells, and OnAwakeEnd then fills the grid, title and labels from today's row. OnActivateComplete
 * starts the chain Transition01 to TransitionEnd. Transition03 to Transition05 can each be reached
 * from a timer or from the Modal_ callback, and per-step flags let only the first call do the
 * work. The close button can cut the chain short by calling Finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Const;

namespace Valdezo.Scene.LoginBonus.CampaignLoginBonus
{
	public class CampaignLoginBonusChildDisplay : LoginBonusChildDisplayBase
	{
		[SerializeField] private UITextureCacher titleTopTexture_;
		[SerializeField] private List<UITextureCacher> titleEffectTextures_;
		[SerializeField] private UILabel avatarCatchCopyLabel_;
		[SerializeField] private UILabel avatarNameLabel_;
		[SerializeField] private UILabel avatarNameRubyLabel_;
		[SerializeField] private LoginBonusController.LabelOnSpriteObject rewardGotLabel_;
		[SerializeField] private CampaignLoginBonusRewardCell cellPrefab_;
		[SerializeField] private UIGrid cellParentGrid_;
		[SerializeField] private UIButton closeButton_;
		[SerializeField] private GameObject titleEffectsRightParent_;
		[SerializeField] private GameObject titleEffectsLeftParent_;

		/// <summary>
		/// Rows for the displayed block of days, sorted by Day; built by
		/// DivideCellsSortedMasterData, and each one becomes a cell.
		/// </summary>
		private List<MasterLoginbonusCp> sortedMasterList_;
		/// <summary>
		/// The row whose Day equals LoginBonusInfo_.CaseParam, which is today's reward; InitData
		/// fails if no row matches.
		/// </summary>
		private MasterLoginbonusCp currentMaster_;

		private Animator parentAnimator_;
		private List<CampaignLoginBonusRewardCell> mainCellList_;
		/// <summary>
		/// Cells for today and for CaseParam + 1. The tomorrow cell stays null when today is the
		/// last day in the block, and Transition04 then skips the next-day step.
		/// </summary>
		private CampaignLoginBonusRewardCell todayRewardCell_;
		private CampaignLoginBonusRewardCell tomorrowRewardCell_;

		/// <summary>
		/// Each of these flags is set once and never cleared here, so a guarded step runs at most
		/// once per instance.
		/// </summary>
		private bool isExecOnPushCloseButton_ = false;
		private bool isAvatarMotionStarted_ = false;
		private bool isAvatarMotionEnded_ = false;
		private bool isExecTransition01_ = false;
		private bool isExecTransition03_ = false;
		private bool isExecTransition04_ = false;
		private bool isExecTransition05_ = false;

		public override string TextureCacherContainerKey_ { get { return "CampaignLoginBonus"; } }

		/// <summary>
		/// Fetches the Animator on first use when FindComponent has not already cached it.
		/// </summary>
		private Animator ParentAnimator_
		{
			get
			{
				if (parentAnimator_ == null)
				{
					parentAnimator_ = gameObject.GetComponent<Animator>();
				}
				return parentAnimator_;
			}
		}

		public override void FindComponent()
		{
			parentAnimator_ = gameObject.GetComponent<Animator>();
		}

		public override void OnAwakeStart()
		{
			mainCellList_ = new List<CampaignLoginBonusRewardCell>();

			SetUpActiveGotItemLabel(false);
		}

		public override bool InitData()
		{
			// Reads all rows for this campaign case; a null or empty result fails initialization.
			List<MasterLoginbonusCp> musterLoginbonusCpListAll_ = FindData.GetMasterLoginbonusCpList(LoginBonusInfo_.CaseId);

			if (musterLoginbonusCpListAll_ == null || musterLoginbonusCpListAll_.Count <= 0)
			{
				LoginBonusLog.FatalError("CpLogbo: sortedMasterList is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
				return false;
			}

			sortedMasterList_ = DivideCellsSortedMasterData(musterLoginbonusCpListAll_);

			if (sortedMasterList_ == null)
			{
				LoginBonusLog.FatalError("CpLogbo: sortedMasterList_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
				return false;
			}

			// Picks the first row whose Day matches today's CaseParam; the other rows only become
			// cells.
			for (int i = 0; i < sortedMasterList_.Count; i++)
			{
				if (sortedMasterList_[i].Day == LoginBonusInfo_.CaseParam)
				{
					currentMaster_ = sortedMasterList_[i];
					break;
				}
			}

			if (currentMaster_ == null)
			{
				LoginBonusLog.FatalError("CpLogbo: currentMaster_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds one cell per row in sortedMasterList_, passing the row, this display and the
		/// row's index, and records today's and tomorrow's cells. It needs InitData to have filled
		/// sortedMasterList_ and OnAwakeStart to have created mainCellList_.
		/// </summary>
		public override IEnumerator ResourceLoad(Action failed)
		{
			var parentTransform = cellParentGrid_.transform;

			for (int i = 0; i < sortedMasterList_.Count; i++)
			{
				var cell = UnityEngine.Object.Instantiate(cellPrefab_, Vector3.zero, Quaternion.identity) as CampaignLoginBonusRewardCell;
				cell.transform.parent = parentTransform;
				cell.transform.localScale = Vector3.one;
				cell.transform.localPosition = Vector3.zero;
				cell.InitializeData(sortedMasterList_[i], this, i);

				mainCellList_.Add(cell);

				if (sortedMasterList_[i].Day == LoginBonusInfo_.CaseParam)
				{
					todayRewardCell_ = cell;
				}
				if (sortedMasterList_[i].Day == (LoginBonusInfo_.CaseParam + 1))
				{
					tomorrowRewardCell_ = cell;
				}
			}

			// Reports failure through the callback before logging, then stops.
			if (todayRewardCell_ == null)
			{
				failed();
				LoginBonusLog.FatalError("CpLogbo: todayRewardCell_ is null.", LoginBonusLog.ToLoginbonusExLog(LoginBonusInfo_));
				yield break;
			}

			yield break;
		}

		/// <summary>
		/// Runs after the cells exist: lays out the grid, then loads the title texture and effects,
		/// the avatar name plate and the reward text for today's row.
		/// </summary>
		public override void OnAwakeEnd()
		{
			SetUpCellsGrid(mainCellList_);
			SetUpTitle(currentMaster_);
			SetUpTitleEffect(currentMaster_);
			SetUpAvatarInfoLabels(currentMaster_);
			SetUpActiveGotItemLabel(currentMaster_);
		}

		public override void ExecStarted()
		{
			EventDelegate.Set(closeButton_.onClick, OnPushCloseButton);
		}

		/// <summary>
		/// Returns today's background id, or null when no row was chosen, paired with false.
		/// </summary>
		public override KeyValuePair<int?, bool> GetBackgroundID()
		{
			int? key = null;
			if (currentMaster_ != null)
			{
				key = currentMaster_.Background;
			}

			return new KeyValuePair<int?, bool>(key, false);
		}

		public override string GetBGMNameEvening()
		{
			string bgmName = null;

			if (currentMaster_ != null)
			{
				bgmName = currentMaster_.Bgm;
			}

			return bgmName;
		}

		/// <summary>
		/// Returns the same Bgm field as the evening variant.
		/// </summary>
		public override string GetBGMNameNight()
		{
			string bgmName = null;

			if (currentMaster_ != null)
			{
				bgmName = currentMaster_.Bgm;
			}

			return bgmName;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		///
		/// LoginBonus stateMachine
		///
		////////////////////////////////////////////////////////////////////////////////////////////

		public override IEnumerator OnActivateStart()
		{
			yield break;
		}

		/// <summary>
		/// Unless already finished, marks every day before today as collected. It then resets the
		/// main animation with IsNext set to 1 and gives Transition01 to Modal_ with a 0.5
		/// argument.
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			if (IsFinished_)
			{
				yield break;
			}

			foreach (var cell in mainCellList_)
			{
				if (cell.CellData_.Day < LoginBonusInfo_.CaseParam)
				{
					cell.PlayState(CellState.HaveGotItem);
				}
			}

			ParentAnimator_.Play(LoginBonusConst.Animation_Campaign_Main_Reset);
			ParentAnimator_.SetInteger(LoginBonusConst.Animation_Campaign_Main_IsNext, 1);

			Modal_.Activate(Transition01, 0.5f);

			yield break;
		}

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		/// <summary>
		/// Tears down what the sequence started: the avatar, the marquee and any playing voice.
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
			Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);
			MainSoundManager.Instance_.StopVoice(true);
			yield break;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		///
		/// UISetting
		///
		////////////////////////////////////////////////////////////////////////////////////////////

		private void SetUpTitle(MasterLoginbonusCp master)
		{
			if (master == null)
			{
				return;
			}

			// The title texture is looked up by campaign id inside this display's texture
			// container.
			titleTopTexture_.ContainerKey_ = TextureCacherContainerKey_;
			titleTopTexture_.LoadTexture(master.Campaign_id.ToString());
		}

		private void SetUpTitleEffect(MasterLoginbonusCp master)
		{
			// Effects show only when the campaign's manage row exists and its
			// Campaign_title_effect converts to true; the right and left parents follow the same
			// flag.
			bool isActiveEffect = false;

			if (master != null)
			{
				MasterLoginbonusCpManage loginbonusCpManage = FindData.GetMasterLoginbonusCpManage(master.Campaign_id);
				if (loginbonusCpManage != null)
				{
					isActiveEffect = Utility.Utility.ConvertBool(loginbonusCpManage.Campaign_title_effect);
				}
			}

			titleEffectsRightParent_.SetActive(isActiveEffect);
			titleEffectsLeftParent_.SetActive(isActiveEffect);

			if (!isActiveEffect)
			{
				return;
			}

			foreach (var effect in titleEffectTextures_)
			{
				effect.ContainerKey_ = TextureCacherContainerKey_;
				effect.LoadTexture((master.Campaign_id.ToString()));
			}
		}

		private void SetUpAvatarInfoLabels(MasterLoginbonusCp master)
		{
			if (master == null)
			{
				return;
			}

			int cid = master.Character_id;
			LoginBonusUtility.SetAvatarNamePlate(cid, avatarCatchCopyLabel_, avatarNameLabel_, avatarNameRubyLabel_);
		}

		private void SetUpActiveGotItemLabel(MasterLoginbonusCp master)
		{
			if (master == null)
			{
				return;
			}

			// Builds the reward text from today's item type name and count; the bool overload
			// controls whether the label is visible.
			var type = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(master.Type);
			string itemName		= GiftItemTypeConverter.ConvertNameFromGiftItemType(type);
			rewardGotLabel_.Label_.text = string.Format(Localization.Get("LoginBonus_All_GotReward"), itemName, master.Count);
		}

		/// <summary>
		/// Does nothing once the display has finished, so the label is left as it is after Finished
		/// has run.
		/// </summary>
		private void SetUpActiveGotItemLabel(bool isActive)
		{
			if (IsFinished_)
			{
				return;
			}

			rewardGotLabel_.SetActiveAll(isActive);
		}

		/// <summary>
		/// Above MaxGridColumnLimit_Campaign cells the grid is split in half per line. For example,
		/// if the limit were 7 and there were 9 cells, CeilToInt(4.5) gives 5 per line, which
		/// yields lines of 5 and 4.
		/// </summary>
		private void SetUpCellsGrid(List<CampaignLoginBonusRewardCell> cellList)
		{
			int limitNumber	= LoginBonusConst.MaxGridColumnLimit_Campaign;
			if (cellList != null && cellList.Count > LoginBonusConst.MaxGridColumnLimit_Campaign)
			{
				limitNumber = Mathf.CeilToInt(cellList.Count * 0.5f);
			}

			cellParentGrid_.maxPerLine = limitNumber;
			cellParentGrid_.sorting = UIGrid.Sorting.Alphabetic;
			cellParentGrid_.Reposition();
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		///
		/// ComponentEvent
		///
		////////////////////////////////////////////////////////////////////////////////////////////

		private void OnPushCloseButton()
		{
			// Presses are ignored in three cases: after Transition01 has run but before the avatar
			// motion starts, after the display has finished, and after the first accepted press.
			if (isExecTransition01_ && !isAvatarMotionStarted_)
			{
				return;
			}

			if (IsFinished_)
			{
				return;
			}

			if (isExecOnPushCloseButton_)
			{
				return;
			}
			isExecOnPushCloseButton_ = true;

			// Clears the modal callback and the pending timed step so no later transition fires,
			// then ends the display.
			Modal_.Activate(null, 0.0f);
			CancelInvokeAction();
			Finished();
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		///
		/// Transition
		///
		////////////////////////////////////////////////////////////////////////////////////////////

		private void StartAvatarScript(MasterLoginbonusCp master, Action motionStart, Action motionEnd)
		{
			if (IsFinished_)
			{
				return;
			}

			int? avatarScriptId		= null;

			if (master != null)
			{
				avatarScriptId		= master.Script_id;
			}
			
			// The begin callback resets the marquee with a single empty string; motionStart and
			// motionEnd are passed on to report when the avatar motion starts and ends.
			LoginBonusUtility.StartAvatarScript(avatarScriptId, 520, Valdezo.EventScript.ScriptCharacter.CameraType.BustUp, delegate() {
				Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[] { string.Empty }, new Vector4(1056, 886, 864, 106), new Vector3(0.75f, 0.4f, 1), 188, 656, Scene.CommonUI.Marquee.textType.Marquee, Scene.CommonUI.Marquee.textAline.Left, Scene.CommonUI.Marquee.actionType.FadeIn, 10, 10, 34);
			}, motionStart, motionEnd);
		}

		/// <summary>
		/// First step. It switches the main animation to IsNext 2 and starts the avatar script. The
		/// motion-start callback drives Transition02, and the motion-end callback sets the flag
		/// that TransitionEnd waits for.
		/// </summary>
		private void Transition01()
		{
			if (IsFinished_)
			{
				return;
			}

			if (isExecTransition01_)
			{
				return;
			}
			isExecTransition01_ = true;
			CancelInvokeAction();
			Modal_.Activate(null, 0.0f);


			ParentAnimator_.SetInteger(LoginBonusConst.Animation_Campaign_Main_IsNext, 2);
			StartAvatarScript(currentMaster_, delegate() {
				isAvatarMotionStarted_ = true;
				Transition02();
			}, delegate() {
				isAvatarMotionEnded_ = true;
			});
		}

		private void Transition02()
		{
			if (IsFinished_)
			{
				return;
			}

			// Raises today's cell panel depth and plays its get animation, then offers
			// Transition03 both to a 2-second timer and to Modal_.
			todayRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth());
			todayRewardCell_.PlayState(CellState.GetItem);

			InvokeAction(Transition03, 2.0f);
			Modal_.Activate(Transition03, 0.5f);
		}

		private void Transition03()
		{
			if (IsFinished_)
			{
				return;
			}

			if (isExecTransition03_)
			{
				return;
			}
			// The flag lets only the first of the timer and the modal callback run this step; the
			// cancel and the null Activate then clear whichever path remains.
			isExecTransition03_ = true;
			CancelInvokeAction();
			Modal_.Activate(null, 0.0f);

			todayRewardCell_.PlayState(CellState.RecodeItem);
			SetUpActiveGotItemLabel(true);

			InvokeAction(Transition04, 3.0f);
			Modal_.Activate(Transition04, 0.5f);
		}

		private void Transition04()
		{
			if (IsFinished_)
			{
				return;
			}

			if (isExecTransition04_)
			{
				return;
			}
			isExecTransition04_ = true;
			CancelInvokeAction();
			Modal_.Activate(null, 0.0f);

			todayRewardCell_.PlayState(CellState.HaveGotItem);

			// Without a next-day cell, for example when today is the last day of the block, the
			// chain goes straight to TransitionEnd.
			if (tomorrowRewardCell_ == null)
			{
				Modal_.Activate(TransitionEnd, 0.1f);
				return;
			}

			// Tomorrow's panels go one above today's top depth so that its next-day animation
			// draws over today's cell.
			tomorrowRewardCell_.SetDepthPanels(todayRewardCell_.GetPanelsTopDepth() + 1);
			tomorrowRewardCell_.PlayState(CellState.NextGetItem);

			InvokeAction(Transition05, 3.0f);
			Modal_.Activate(Transition05, 0.5f);
		}

		private void Transition05()
		{
			if (IsFinished_)
			{
				return;
			}

			if (isExecTransition05_)
			{
				return;
			}
			isExecTransition05_ = true;
			CancelInvokeAction();
			Modal_.Activate(null, 0.0f);

			// Only hands TransitionEnd to Modal_; no timer is set for this step.
			Modal_.Activate(TransitionEnd, 0.5f);
		}

		private void TransitionEnd()
		{
			if (IsFinished_)
			{
				return;
			}

			// Finished is called only once the avatar motion has ended; before that, this call
			// returns without effect.
			if (!isAvatarMotionEnded_)
			{
				return;
			}

			Finished();
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		///
		/// Utilitys
		///
		////////////////////////////////////////////////////////////////////////////////////////////
		
		private List<MasterLoginbonusCp> DivideCellsSortedMasterData(List<MasterLoginbonusCp> list)
		{
			// Sorts by Day ascending, in place on the passed list. When there are more rows than
			// MaxCell_Campaign, it keeps only the block of MaxCell_Campaign days that holds today.
			// Each full block without today is cleared, and the loop stops at the end of today's
			// block. For example, with a block size of 7, days 1 to 20 and today 10, days 1 to 7
			// are cleared and days 8 to 14 are returned. If today lies in the final partial block,
			// that partial block is returned.
			list.Sort(delegate(MasterLoginbonusCp a, MasterLoginbonusCp b) {
				return (a.Day) - (b.Day);
			});

			if (list.Count <= LoginBonusConst.MaxCell_Campaign)
			{
				return list;
			}

			var divList		= new List<MasterLoginbonusCp>();
			bool isToday	= false;

			for (int i = 0; i < list.Count; i++)
			{
				divList.Add(list[i]);

				if (LoginBonusInfo_.CaseParam == list[i].Day)
				{
					isToday	= true;
				}
				if (((i + 1) % LoginBonusConst.MaxCell_Campaign) == 0)
				{
					if (isToday)
					{
						break;
					}
					else
					{
						divList.Clear();
					}
				}
			}

			return divList;
		}
	}
}
