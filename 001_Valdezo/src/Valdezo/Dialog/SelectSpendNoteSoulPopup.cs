/*
 * Lets the player pick one of three soul rate options before a special room play. OpenDialog
 * stores the chosen music, difficulty and close callback, then fills in the player's event soul
 * count, three identical note soul icons and each option's need soul and rate from the event's
 * music list. SetButtonActive enables only the options the player's event soul can pay for.
 * Tapping an option writes its rate and cost into shared data and flags a screen transition. It
 * then closes, which skips the caller's close callback and slides to the guest selection display
 * instead.
 */
using UnityEngine;
using Valdezo.Data;
using System;
using Valdezo.Debug;
using Valdezo.Common;
using Valdezo.Scene.MusicSelect;
using System.Collections.Generic;
using Valdezo.Scene;
using Valdezo.Utility;

//============================================================================

namespace Valdezo.Dialog
{

//============================================================================
//
/// <summary>
/// スペシャルルーム打ち上げ券使用選択画面でポップアップに使う.
/// この画面ではソウルのレートとルーム参加に必要なソウルを選択させる。
/// </summary>
   
public class SelectSpendNoteSoulPopup : BaseDialog
{

    [SerializeField]
    private UILabel playerSoulCount;

    [SerializeField]
    private UITextureCacher leftSoulIcon;

    [SerializeField]
    private UITextureCacher centerSoulIcon;

    [SerializeField]
    private UITextureCacher rightSoulIcon;

    [SerializeField]
    private UILabel leftSoulRateLabel;

    [SerializeField]
    private UILabel centerSoulRateLabel;

    [SerializeField]
    private UILabel leftNeedSouLabel;

    [SerializeField]
    private UILabel centerNeedSoulLabel;

    [SerializeField]
    private UILabel rightNeedSoulLabel;

    [SerializeField]
    private UIButton leftPlayButton;

    [SerializeField]
    private UIButton centerPlayButton;

    [SerializeField]
    private UIButton rightPlayButton;

    /// <summary>
    /// Need soul and rate for each option are filled by SetSoulRateAndNeedSoul and read back by the
    /// tap handlers, so a tap reports the values of the last matching music entry.
    /// </summary>
    private int leftNeedSoul;

    private int centerNeedSoul;

    private int  rightNeedSoul;

    private int leftSoulRate;

    private int centerSoulRate;

    private int rightSoulRate;

    private MusicSet selectMusic;

    private int selectMusicDifficlty;

    // クローズする時に実行する処理
    private System.Action closeCompleteAction_;

    /// <summary>
    /// SelectRateButton sets this so CloseDialog skips closeCompleteAction_ when the dialog closes
    /// for a screen transition; OpenDialog clears it on each open.
    /// </summary>
    private bool isTransitionDisplay_;

    /// <summary>
    /// Every setup step reads PlayerData.EventInfo, so when it is null Init stops here and leaves
    /// all labels, icons and buttons as they were.
    /// </summary>
    private bool CheckEventInfo()
    {
        if (DataManager.PlayerData.EventInfo == null)
        {
            Log.Error("EventInfoがありません。");
            return false;
        }

        return true;
    }
    
    public void OpenDialog(System.Action closeCompleteAction, 
                           MusicSet music, 
                           int difficulty)
    {
        // Caller data is stored before Init because SetSoulRateAndNeedSoul matches entries against
        // selectMusic and selectMusicDifficlty.
        isTransitionDisplay_ = false;
        closeCompleteAction_ = closeCompleteAction;
        selectMusic = music;
        selectMusicDifficlty = difficulty;

        Init();
        OpenDialog();
    }

    public override void CloseDialog(System.Action complete = null, System.Action beforeHide = null, bool isPlayCloseSe = false)
    {
        // The caller's complete runs first; closeCompleteAction_ follows only on a plain close
        // such as the close button, not after a rate was chosen.
        base.CloseDialog(() => 
        {
            Utility.Utility.ExecuteAction(complete);

            if (!isTransitionDisplay_)
            {
                Utility.Utility.ExecuteAction(closeCompleteAction_);
            }
        }, beforeHide, isPlayCloseSe);
    }
    
    public void OnCloseButton()
    {
        CloseDialog(null, null, true);
    }

    private void Init()
    {
        if (!CheckEventInfo())
        {
            return;
        }
        
        SetPlayerSoulCount();
        SetAllSoulIcon();
        SetSoulRateAndNeedSoul();
    }

    private void SetPlayerSoulCount()
    {
        playerSoulCount.text = System.String.Format(Localization.Get("Soul_Event_NoteSoulCount"), DataManager.PlayerData.EventInfo.EventSoul);
    }

    private void SetAllSoulIcon()
    {
        // ( character_id * 100 + item_id = 2800 + imagenumber(ほんとの番号はFrontend_Image.xlsx参照) )
        int characterId = 28;
        // All three icons load the same texture, with type "28" and an image code derived from the
        // event's AlterEventId.
        string noteSoulImageCode = Valdezo.Scene.EventScene.EventUtility.GetNoteSoulFileName(DataManager.PlayerData.EventInfo.AlterEventId);
        SetSoulIcon(leftSoulIcon, characterId.ToString(), noteSoulImageCode);
        SetSoulIcon(centerSoulIcon, characterId.ToString(), noteSoulImageCode);
        SetSoulIcon(rightSoulIcon, characterId.ToString(), noteSoulImageCode);
    }

    private void SetSoulIcon(UITextureCacher icon, string type, string id)
    {
        icon.LoadTexture(type, id);
    }

    private void SetSoulRateAndNeedSoul()
    {
        List<ValdezoEventMusicList> ValdezoEventMusicList = DataManager.PlayerData.EventInfo.ValdezoEventSoul.ValdezoEventMusicList;
        
        // Linear search for the entry with the selected music id and difficulty; the first match
        // is used and the loop stops. If none matches, this method changes no field, label or
        // button.
        foreach (ValdezoEventMusicList music in ValdezoEventMusicList)
        {
            if (music.MusicId == selectMusic.music_id && music.Difficulty == selectMusicDifficlty)
            {
                // NeedSoulList is read right to left: index 0 feeds the right option, 1 the center
                // and 2 the left, so the entry needs at least three items.
                rightNeedSoul     = music.NeedSoulList[0].NeedSoul;
                rightNeedSoulLabel.text = rightNeedSoul.ToString();
                
                centerNeedSoul    = music.NeedSoulList[1].NeedSoul;
                centerNeedSoulLabel.text = centerNeedSoul.ToString();
                
                leftNeedSoul      = music.NeedSoulList[2].NeedSoul;
                leftNeedSouLabel.text = leftNeedSoul.ToString();
                
                rightSoulRate     = music.NeedSoulList[0].BonusRate;
                centerSoulRate    = music.NeedSoulList[1].BonusRate;
                leftSoulRate      = music.NeedSoulList[2].BonusRate;
                
                centerSoulRateLabel.text = String.Format(Localization.Get("Soul_Event_NoteSoulRate"), centerSoulRate);
                leftSoulRateLabel.text   = String.Format(Localization.Get("Soul_Event_NoteSoulRate"), leftSoulRate);

                // Costs are passed in left, center, right order to match SetButtonActive's
                // parameters.
                SetButtonActive(music.NeedSoulList[2].NeedSoul,
                                music.NeedSoulList[1].NeedSoul,
                                music.NeedSoulList[0].NeedSoul);
                break;
            }
        }
    }

    private void SetButtonActive(int leftNeedSoul, int centerNeedSoul ,int rightNeedSoul)
    {
        // Buttons unlock from right to left as the soul count rises. With costs right 100, center
        // 130 and left 170, 90 souls disables all three, 120 enables only right, 150 enables right
        // and center, and 170 or more leaves all three enabled.
        int playerSoul = DataManager.PlayerData.EventInfo.EventSoul;
        leftPlayButton.isEnabled   = true;
        centerPlayButton.isEnabled = true;
        rightPlayButton.isEnabled  = true;
    
        // プレイヤーのソウル < 右ボタンのレート <= 1.7倍になるソウル
        if (rightNeedSoul > playerSoul)
        {
            leftPlayButton.isEnabled   = false;
            centerPlayButton.isEnabled = false;
            rightPlayButton.isEnabled  = false;
        }
        else if (centerNeedSoul > playerSoul && playerSoul >= rightNeedSoul)// <1.3倍 <= プレイヤーのソウル < 1.7倍
        {
            leftPlayButton.isEnabled   = false;
            centerPlayButton.isEnabled = false;
        }
        else if (leftNeedSoul > playerSoul && playerSoul >= centerNeedSoul)// 1.0倍 <= プレイヤーのソウル < 1.3倍
        {
            // All buttons are enabled first, so every button stays enabled whenever the player
            // can afford the left cost.
            leftPlayButton.isEnabled   = false;
        }
    }

    public void OnTapLeftButton()
    {
        SelectRateButton(leftSoulRate, leftNeedSoul);
    }

    public void OnTapCenterButton()
    {
        SelectRateButton(centerSoulRate, centerNeedSoul);
    }

    public void OnTapRightButton()
    {
        SelectRateButton(rightSoulRate, rightNeedSoul);
    }

    /// <summary>
    /// All three tap handlers share this method: the rate goes to InGamePrepareData.PlayRate_ and
    /// the cost to EventInfo.NeedLp, for the following screens to read.
    /// </summary>
    private void SelectRateButton(int rate, int needSoul)
    {
        DataManager.InGamePrepareData.PlayRate_ = rate;
        DataManager.PlayerData.EventInfo.NeedLp = needSoul;
        MainSoundManager.Instance_.PlaySE(SeConst.Ok);
        // This must be set before CloseDialog so the override's close callback sees it and skips
        // closeCompleteAction_; the slide transition then runs as the close's complete action.
        isTransitionDisplay_ = true;
        CloseDialog(()=>
        {
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest);
        });
    }

    private enum RateLevel
    {
        Level1,
        Level2,
        Level3,
    }
}
}
