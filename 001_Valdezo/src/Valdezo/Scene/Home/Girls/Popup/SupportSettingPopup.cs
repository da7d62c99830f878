using System;
using System.Collections.Generic;
using Valdezo;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      	支援設定ポップアップクラス
/// @~english
/// @brief      	Support Setting Popup Class
/// @~chinese
/// @brief      关于支援的设置弹出框类
/// @~
public class SupportSettingPopup : BaseDialog
{
  /// @~japanese
  /// @brief  プレハブパス
  /// @~english
  /// @brief      Prefab Path
  /// @~chinese
  /// @brief      预设路径
  /// @~
  public static readonly string PREFAB_PATH =
    "Prefab/HomeScene/Popup/SupportSettingPopup";

  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  
  // ポップアップボタン
  [SerializeField]
  private UISprite decisionButton_;

  [SerializeField]
  private UILabel decisionLabel_;

  [SerializeField]
  private UISprite cancelButton_;

  [SerializeField]
  private UILabel cancelLabel_;

  // キャラアイコンのリスト
  [SerializeField]
  private List<MaterialGirlIcon> materialGirlIconList_;

  // 支援設定ポップアップのメインとなる文章
  [SerializeField]
  private UILabel mainText_;

  /// @cond 以下Doxygenコメント対象外
  /// OKした時に行う自作の関数型
  private System.Action DecidedAction_;

  /// Cancel時に行う自作の関数型
  private System.Action CanceledAction_;

  #region Public

  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  supportGirlIconList       カードのアイコンのリスト
  /// @param[in]  message                   支援で使われるテキスト
  /// @param[in]  decidedAction             OKボタンが押された後に行う名前のない関数
  /// @param[in]  canceledAction            Cancelボタンが押された後に行う名前のない関数
  /// @~english
  /// @brief      Initialization
  /// @param[in]  supportGirlIconList       Icon List Of The Cards Being Used For Support
  /// @param[in]  decidedAction             A Function To Execute After The OK Button Has Been Pressed
  /// @param[in]  canceledAction            A Function To Execute Afetr The Cancel Button Has Been Pressed
  /// @~chinese
  /// @brief      初始化处理
  /// @param[in]  supportGirlIconList       支援使用的卡牌图标
  /// @param[in]  message                   支援使用的文本
  /// @param[in]  decidedAction             在OK键被按下后执行的没有名称的函数
  /// @param[in]  canceledAction            在取消键被按下后执行的没有名称的函数
  /// @~
  public void Initialize(List<PlayerCardInfo> supportGirlIconList, string message, System.Action decidedAction = null, System.Action canceledAction = null) {
    // Both callbacks are replaced on each call; either one may be null.
    this.DecidedAction_ = decidedAction;
    this.CanceledAction_ = canceledAction;

    // アイコンの表示
    for (int i = 0; i < this.materialGirlIconList_.Count; i++) {
      // Slots past the end of the list are hidden; cards beyond the slot count are dropped.
      if (i < supportGirlIconList.Count) {
        this.materialGirlIconList_[i].gameObject.SetActive(true);
        this.materialGirlIconList_[i].PlayerCardInfo_ = supportGirlIconList[i];
        MaterialGirlIconBuilder.SetIconInformation(this.materialGirlIconList_[i], false, false, null, null, null, false, true);
      } else {
        this.materialGirlIconList_[i].gameObject.SetActive(false);
      }
    }

    // The message is set after the icons and shown as given.
    this.mainText_.text = message;
  }

  #endregion Public

  #region Private

  #endregion Private

  #region ~Public

  /// @~japanese
  /// @brief  バックキーが押された時の処理
  /// @~english
  /// @brief      Back Key Press Processing
  /// @~chinese
  /// @brief      后退按键被压下时的处理
  /// @~
  public override void TouchBackButtonOnHard() {
    // The back key counts as cancel.
    this.CloseDialog(this.CanceledAction_, null, true);
  }

  #endregion ~Public

  #region ~Private

  #endregion ~Private

  /// @endcond 以上Doxygenコメント対象外

  #region Publc

  /// @~japanese
  /// @brief      決定ボタンが押された時の処理
  /// @~english
  /// @brief      Process When OK Button Is Pressed
  /// @~chinese
  /// @brief      确认键被压下时的处理
  /// @~
  public void OnDecisionButton() {
    MainSoundManager.Instance_.PlaySE(SeConst.Ok);
    // Only the OK button runs the decided callback.
    this.CloseDialog(this.DecidedAction_);
  }

  /// @~japanese
  /// @brief      キャンセルボタンが押された時の処理
  /// @~english
  /// @brief      Process When Cancel Button Is Pressed
  /// @~chinese
  /// @brief      「取消」键被压下时的处理
  /// @~
  public void OnCancelButton() {
    // Cancel closes the same way as the back key.
    this.CloseDialog(this.CanceledAction_, null, true);
  }

  #endregion Publc
}
}
