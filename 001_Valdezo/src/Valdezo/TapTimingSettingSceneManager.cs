/*
 * Holds the tap timing scene's four popups and initializes them when it awakes. It also gives the
 * displays below it shared state. This includes the popup type to show, kept in
 * DataManager.SettingsBetweenDisplaysData; the list of tap timings left by the main display; and a
 * settings log object created on first use. Displays reach it through NGUITools.FindInParents, so
 * they must sit below it in the hierarchy.
 */
using Valdezo.Scene.TapTimingSettingScene.Popups;
using Valdezo.Data;
using Valdezo.Scene.HomeDialog.Settings;
using System.Collections.Generic;

namespace Valdezo
{
    namespace Scene
    {
        namespace TapTimingSettingScene
        {
            /// <summary>
            /// タップタイミング設定 Scene Manager 
            /// </summary>
			public class TapTimingSettingSceneManager : ValdezoSceneManagerBase
            {
                //==================================== インスペクター設定用変数宣言 ====================================
                public TapTimingSettingStartPopup TapTimingSettingStartPopup_;    //タップタイミングゲーム開始ダイアログ
                /// <summary>
                /// The main display opens this popup from its close button and passes it resume and
                /// leave callbacks.
                /// </summary>
                public TapTimingSettingCancelPopup TapTimingSettingCancelPopup_;    //タップタイミング中断ダイアログ
                public TapTimingSettingResultPopup TapTimingSettingResultPopup_; //タップタイミング結果表示ダイアログ
                public TapTimingTestPlayConfirmPopup TapTimingTestPlayConfirmPopup_;    //本選で確認表示とテストプレイ(ボタン)
                //================================================================================  

                /// <summary>
                /// タップタイミング設定 ゲームオープン前切り替え用画面
                /// </summary>
                public TapTimingScenePopupType TapTimingScenePopupType_
                {
                    // Reads and writes the shared settings data directly, so the value outlives
                    // this manager and its displays.
                    get { return DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_; }
                    set { DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_ = value; }
                }
                //==================================== メソッド ====================================

                protected override void OnAwake()
                {
                    //各ダイアログのイニシャライズ
                    TapTimingSettingStartPopup_.Initialize();
                    // Every popup is initialized here once, before any display can open it.
                    TapTimingSettingCancelPopup_.Initialize();
                    TapTimingSettingResultPopup_.Initialize();
                    TapTimingTestPlayConfirmPopup_.Initialize();
                }
                //==================================== 変数宣言 ====================================

                SettingsSendLog settingsSendLog_;
                public SettingsSendLog SettingsSendLog_
                {
                    get
                    {
                        // Created on first read and reused afterwards.
                        if (settingsSendLog_ == null) {
                            settingsSendLog_ = new SettingsSendLog();
                        }
                        return settingsSendLog_;
                    }
                }

                /// <summary>
                /// タップタイミングのリスト
                /// </summary>
                public List<float> tapTimingTimeList_;
            }
        }
    }
}
