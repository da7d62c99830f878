using Valdezo;
using Valdezo.Dialog;
using System;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      販売確認ポップアップクラス
/// @~english
/// @brief      Sell Popup Class
/// @~chinese
/// @brief      出售确认弹出框类
/// @~
public class SellConfirmationPopup : BaseDialog
{
  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  [SerializeField]
  private UILabel countLabel_;
  
  [SerializeField]
  private UILabel galLabel_;

  [SerializeField]
  private UISprite decisionButton_;

  [SerializeField]
  private UILabel decisionLabel_;
  
  [SerializeField]
  private UISprite cancelButton_;
  
  [SerializeField]
  private UILabel cancelLabel_;

  /// @cond 以下Doxygenコメント対象外

  private System.Action DecidedAction_;
  private System.Action CanceledAction_;

  #region Public

  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  girlCount           決定した人数
  /// @param[in]  galCount            決定したギャル価格の合計
  /// @param[in]  decidedAction       OKボタンが押された後に行う名前のない関数
  /// @param[in]  canceledAction      Cancelボタンが押された押された後に行う名前のない関数
  ///
  /// @~english
  /// @param[in]  girlCount           Number Of Girls In Selection
  /// @param[in]  decidedAction       A Function To Execute After The OK Button Has Been Pressed
  /// @param[in]  canceledAction      A Function To Execute Afetr The Cancel Button Has Been Pressed
  /// @~chinese
  /// @brief        初始化
  /// @param[in]    count               决定的人数
  /// @param[in]    galCount            决定的加尔价格的总和
  /// @param[in]    decidedAction       按OK键后执行的无名函数
  /// @param[in]    canceledAction      按退出键后执行的无名函数
  /// @~
  public void Initialize(int girlCount, string galCount, System.Action decidedAction, System.Action canceledAction = null) {
    this.DecidedAction_ = decidedAction;
    this.CanceledAction_ = canceledAction;
    // The number goes before the localized suffix, so the word order comes from the localization
    // key.
    this.countLabel_.text = girlCount.ToString() + Localization.Get("GirlsSellConfirmationPopup");
    this.galLabel_.text = galCount;
  }

  #endregion Public

  #region Private

  /// @endcond 以上Doxygenコメント対象外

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
    // The back key counts as cancel, not confirm, so selling needs an explicit OK press.
    this.CloseDialog(this.CanceledAction_, null, true);
  }

  #endregion ~Public

  #region ~Private

  // ---------------------------------------------------------------
  // Editor から設定するメソッド
  // ---------------------------------------------------------------

  /// @cond 以下Doxygenコメント対象外

  #endregion ~Private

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
    // Only this path runs the decided callback and goes ahead with the sale.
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
    // Cancel passes the same extra arguments as the back key so the two behave alike.
    this.CloseDialog(this.CanceledAction_, null, true);
  }

  #endregion Publc
}
}
