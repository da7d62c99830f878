/*
 * Base for event dialogs that show the LP cost of one difficulty. OpenDialog looks up the
 * ValdezoEventNeedLpList entry for the current event and difficulty, fills the description,
 * difficulty icon, difficulty label and LP, and wires the play and close buttons. Subclasses
 * supply OnPressDecision and can use the helpers that open the no-HP/no-stone popup chain or the
 * event-end popup, or that fill DataManager.InGamePrepareData before an event live.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Scene.InGame;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Dialog.MusicPlay;
using Valdezo.Utility;

namespace Valdezo.Dialog.EventScene {
public abstract class EventLpBaseDialog : BaseDialog {
	[SerializeField]
	protected UILabel descriptionLabel_ = null;

	[SerializeField]
	protected Valdezo.Scene.MusicSelect.MusicDifficultyIcon difficultyIcon_ = null;

	[SerializeField]
	protected UILabel difficultyLabel_ = null;

	[SerializeField]
	protected UILabel baseLpLabel_ = null;

	[SerializeField]
	protected UIButton normalPlayButton_ = null;

	[SerializeField]
	protected UIButton closeButton_ = null;

	/// <summary>
	/// Null until OpenDialog sets it to the first entry whose EventId and Difficulty match the
	/// player's current event.
	/// </summary>
	protected ValdezoEventNeedLpList needLpList_ = null;

	protected abstract void OnPressDecision(Valdezo.Scene.EventScene.EventUtility.DoublePlayMultiple playModeType, int difficulty);

	public virtual void OpenDialog(List<ValdezoEventNeedLpList> lpList, Valdezo.Utility.Difficulty difficulty, Action complete = null, Action beforeAnimation = null, bool isPlayOpenSe = false) {
		base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);

		needLpList_ = lpList.Find(needLpList => needLpList.EventId == DataManager.PlayerData.EventInfo.EventId && needLpList.Difficulty == (int)difficulty);

		SetDescription(difficulty);
		SetDifficulty(difficulty);
		SetNeedLp(needLpList_.NeedLp);

		// EventDelegate.Set replaces any existing handlers, so reopening the dialog does not stack
		// extra clicks.
		EventDelegate.Set(normalPlayButton_.onClick, () => { OnPressDecision(Valdezo.Scene.EventScene.EventUtility.DoublePlayMultiple.Normal, (int)difficulty); });
		EventDelegate.Set(closeButton_.onClick, () => { CloseDialog(null, null, true); });
	}

	protected virtual void SetDescription(Valdezo.Utility.Difficulty difficulty) {}

	protected void SetDifficulty(Valdezo.Utility.Difficulty difficulty) {
		difficultyIcon_.MyDifficulty = difficulty;
		// The localization key is "Difficulty_" followed by the enum member's name.
		difficultyLabel_.text = Localization.Get("Difficulty_" + difficulty.ToString());
	}

	protected virtual void SetNeedLp(int needLp) {
		baseLpLabel_.text = needLp.ToString();
	}

	protected void OpenNoHpNoStonePopup(Action healingCompleteAction) {
		// If master config 200 is missing, the method returns and no popup opens.
		MasterConfig config = FindData.GetMasterConfig(200);
		if(config == null) {
			return;
		}

		int stoneCount = DataManager.PlayerData.StoneInfo.StoneCount;
		// Param is parsed as a stone threshold. With Param "5", 3 stones opens the purchase popup
		// first, and closing the purchase then opens the no-stone popup. With 5 stones, the
		// no-stone popup opens directly.
		if(0 <= stoneCount && stoneCount < int.Parse(config.Param)) {
			var noHpNoStonePopup = DialogsManager.CreateDialog<MusicPlayNoHpNoStonePopup>(MusicPlayNoHpNoStonePopup.PREFAB_PATH);
			noHpNoStonePopup.SetPurchaseCloseComplete(() => {
				OpenNoStonePopup(healingCompleteAction);
			});
			noHpNoStonePopup.OpenDialog(null, noHpNoStonePopup._rewrite_stone, true);
		} else {
			OpenNoStonePopup(healingCompleteAction);
		}
	}

	void OpenNoStonePopup(Action healingCompleteAction) {
		var noHpPopup = DialogsManager.CreateDialog<MusicPlayNoHpPopup>(MusicPlayNoHpPopup.PREFAB_PATH);
		// The caller's action runs only after healing completes in the popup.
		noHpPopup.SetHealingComplete(() => {
			Valdezo.Utility.Utility.ExecuteAction(healingCompleteAction, false);
		});
		noHpPopup.OpenDialog(null, noHpPopup._rewrite_stone, true);
	}

	protected void OpenEventEndPopup() {
		MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
		var dialog = DialogsManager.CreateDialog<Valdezo.Scene.EventScene.EventEndPopup>(Valdezo.Scene.EventScene.EventEndPopup.PREFAB_PATH);
		dialog.SetUp(false);
	}

	protected void SetInGamePrepareData(MasterEventMusic masterMusic, int difficulty) {
		// When the master is null, the method logs with a stack trace and leaves InGamePrepareData
		// unchanged.
		if(masterMusic == null) {
			Log.WithStack("Didnt find event music masters", true);
			return;
		}

		DataManager.InGamePrepareData.PlayType_ = PlayType.Event;
		DataManager.InGamePrepareData.GameType_ = Valdezo.Scene.InGame.GameType.NormalPlay;
		// The event type is cast directly to InGameType, whose values match the ghost's only: a marathon's live is InGameType.Marathon.
		DataManager.InGamePrepareData.InGameType_ = DataManager.PlayerData.EventInfo.EventType == (int)Valdezo.Scene.EventScene.EventUtility.EventType.Marathon ? InGameType.Marathon : (InGameType)DataManager.PlayerData.EventInfo.EventType;
		DataManager.InGamePrepareData.EventId_ = DataManager.PlayerData.EventInfo.EventId;
		DataManager.InGamePrepareData.MusicId_ = masterMusic.Music_id;
		// The resource id goes into a static StageManager field, so it is shared beyond this
		// dialog.
		StageManager.music_resource_id_ = masterMusic.Music_recouce_id;

		DataManager.InGamePrepareData.Difficulty_ = difficulty;
	}
}
}
