/*
 * Carries settings-screen state between displays: which settings display and tab were last open,
 * the tap-timing popup type, the background id and blur flag seen before, and the BGM id and cue
 * name playing just before entering settings. The constructor gives every field a known start
 * value, and each property is a plain read/write over one serialized field with no checks. The
 * fields are ReadOnly-marked serialized fields, so they show in the Inspector while code changes
 * them through the properties. The Before values hold only what a caller stores before moving into
 * settings; nothing here records them itself.
 */
using UnityEngine;

using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Scene.HomeDialog.Settings;
using Valdezo.Utility;

/// <summary>
/// 設定用情報管理データ
/// </summary>
[System.Serializable]
public class SettingsBetweenDisplaysData : BaseModel<SettingsBetweenDisplaysData>
{
    /// <summary>
    /// タップタイミング設定特有のポップアップの種類
    /// </summary>
    [SerializeField]
    [ReadOnly]
    private Valdezo.Scene.TapTimingSettingScene.TapTimingScenePopupType tapTimingScenePopupType_;
    /// <summary>
    /// 前回開いていた設定シーン
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private GameManager.Displays agoOpenSettingsDisplay_;
    /// <summary>
    /// 前回開いていた設定タブ
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private SettingsTopDisplay.CategoryTabType agoOpenSettingsTabType_;
    /// <summary>
    /// 前回の背景ID
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private int agoBackgroundId_;
    /// <summary>
    /// 前回のぼかし効果の有無
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private bool agoBackgroundBlurEnabled_;
    /// <summary>
    /// 設定遷移直前のBGM_ID
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private int beforeBgmId_;
    /// <summary>
    /// 設定遷移直前のBGM_CUE_NAME
    /// </summary>
    [SerializeField]
    [ReadOnly]
    private string beforeBgmCueName_;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SettingsBetweenDisplaysData()
    {
        // None for the last display and tab means no settings screen has been recorded yet. The
        // popup type starts at SettingStartPopup, the ids at 0 and blur off. The cue name starts
        // as an empty string rather than null, so readers get an empty string before any BGM is
        // stored.
        agoOpenSettingsDisplay_ = GameManager.Displays.None;
        tapTimingScenePopupType_ = Valdezo.Scene.TapTimingSettingScene.TapTimingScenePopupType.SettingStartPopup;
        agoOpenSettingsTabType_ = SettingsTopDisplay.CategoryTabType.None;
        agoBackgroundId_ = 0;
        agoBackgroundBlurEnabled_ = false;
        beforeBgmId_ = 0;
        beforeBgmCueName_ = string.Empty;
    }

    /// <summary>
    /// 前回開いていたSettingSceneDisplay
    /// </summary>
    public GameManager.Displays AgoOpenSettingsDisplay_
    {
        get
        {
            return agoOpenSettingsDisplay_;
        }

        // Setters accept any value, including None or 0, with no check against known displays or
        // ids.
        set
        {
            agoOpenSettingsDisplay_ = value;
        }
    }

    /// <summary>
    /// タップタイミング特有のポップアップの種類
    /// </summary>
    public Valdezo.Scene.TapTimingSettingScene.TapTimingScenePopupType TapTimingScenePopupType_
    {
        get
        {
            return tapTimingScenePopupType_;
        }

        set
        {
            tapTimingScenePopupType_ = value;
        }
    }

    /// <summary>
    /// 前回開いていたSettingSceneのタブ
    /// </summary>
    public SettingsTopDisplay.CategoryTabType AgoOpenSettingsTabType_
    {
        get
        {
            return agoOpenSettingsTabType_;
        }

        set
        {
            agoOpenSettingsTabType_ = value;
        }
    }

    /// <summary>
    /// 前回の背景ID
    /// </summary>
    public int AgoBackgroundId_
    {
        get
        {
            return agoBackgroundId_;
        }

        set
        {
            agoBackgroundId_ = value;
        }
    }

    /// <summary>
    /// 前回のぼかし効果の有無
    /// </summary>
    public bool AgoBackgroundBlurEnabled_
    {
        get
        {
            return agoBackgroundBlurEnabled_;
        }

        set
        {
            agoBackgroundBlurEnabled_ = value;
        }
    }

    /// <summary>
    /// 設定遷移直前のBGM_ID
    /// </summary>
    public int BeforeBgmId_
    {
        get
        {
            return beforeBgmId_;
        }

        set
        {
            beforeBgmId_ = value;
        }
    }
    
    /// <summary>
    /// 設定遷移直前のBGM_CUE_NAME
    /// </summary>
    public string BeforeBgmCueName_
    {
        get
        {
            return beforeBgmCueName_;
        }

        // Assigning null here is allowed and replaces the empty-string default.
        set
        {
            beforeBgmCueName_ = value;
        }
    }
}
