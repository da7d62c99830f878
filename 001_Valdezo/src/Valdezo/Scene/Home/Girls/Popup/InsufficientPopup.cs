using Valdezo;
using Valdezo.Common;
using Valdezo.Dialog;
using System;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      不足ポップアップクラス
/// @~english
/// @brief      Insufficient Popup Class
/// @~chinese
/// @brief      不足弹框类
/// @~
public class InsufficientPopup : BaseDialog
{
  [SerializeField]
  private UILabel messageLabel_;

  /// @cond 以下Doxygenコメント対象外

  private System.Action DecidedAction_;

  #region Public
   
  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  message             エラーメッセージ
  ///
  /// @~english
  /// @param[in]  message               Error Message
  /// @~chinese
  /// @brief        初始化
  /// @param[in]    message           错误消息
  /// @~
  public void Initialize(string message, System.Action decidedAction = null) {
    // The label shows the message as given; a null or empty string leaves it blank.
    this.messageLabel_.text = message;
    this.DecidedAction_ = decidedAction;
  }
  
  #endregion Public

  #region Private

  #endregion Private

  #region ~Public
  
  /// @~japanese
  /// @brief  バックキーが押された時の処理
  /// @~english
  /// @brief  Back Key Press Processing
  /// @~chinese
  /// @brief      后退按键被压下时的处理
  /// @~
  public override void TouchBackButtonOnHard() {
    // The back key behaves like the OK button and runs the same callback, so this popup has no
    // cancel path.
    this.CloseDialog(this.DecidedAction_);
  }

  #endregion ~Public

  #region ~Private

  /// @endcond 以上Doxygenコメント対象外

  #endregion ~Private

  // ---------------------------------------------------------------
  // Editor から設定するメソッド
  // ---------------------------------------------------------------
  #region Publc

  /// @~japanese
  /// @brief      決定ボタンが押された時の処理
  /// @~english
  /// @brief      Process When OK Button Is Pressed
  /// @~chinese
  /// @brief      确定按钮被压下时的处理
  /// @~
  public void OnDecisionButton() {
    // The plain close sound plays here, not the OK sound, because confirming only dismisses the
    // notice.
    MainSoundManager.Instance_.PlaySE("se_074_popupclose");
    this.CloseDialog(this.DecidedAction_);
  }

  #endregion Public
}
}
