using Valdezo;
using Valdezo.Common;
using Valdezo.Dialog;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      販売完了ポップアップクラス
/// @~english
/// @brief      Sell Popup Class
/// @~chinese
/// @brief      出售完成弹框类
/// @~
public class SellEndPopup : BaseDialog
{
  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  [SerializeField]
  private UILabel acquisitionGal_;
  
  [SerializeField]
  private UILabel beforeGal_;

  [SerializeField]
  private UILabel updateGal_;
  
  [SerializeField]
  private UISprite decisionButton_;

  [SerializeField]
  private UILabel decisionLabel_;
  
  [SerializeField]
  private UISprite closeButton_;

  private System.Action DecidedAction_;

  #region Public

  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  acquisitionGal      取得ギャル価格
  /// @param[in]  beforeGal           更新前ギャル価格
  /// @param[in]  updateGal           更新後ギャル価格
  ///
  /// @~english
  /// @param[in]  acquisitionGal      Acquisitial Gal Price
  /// @param[in]  beforeGal           Before Update Gal Price
  /// @param[in]  updateGal           After Update Gal Price
  /// @~chinese
  /// @brief        初始化
  /// @param[in]    acquisitionGal      获取加尔价格
  /// @param[in]    beforeGal           更新前的加尔价格
  /// @param[in]    updateGal           更新后的加尔价格
  /// @~
  public void Initialize(string acquisitionGal, string beforeGal, string updateGal, System.Action decidedAction = null) {
    this.DecidedAction_ = decidedAction;
    // All three values come in as strings that were already formatted; this popup does no
    // arithmetic.
    this.acquisitionGal_.text = acquisitionGal;
    this.beforeGal_.text = beforeGal;
    this.updateGal_.text = updateGal;
  }

  #endregion Public

  #region Private

  #endregion Private

  #region ~Public

  #endregion ~Public

  #region ~Private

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
    // Closing runs the decided action given to Initialize, if any.
    MainSoundManager.Instance_.PlaySE("se_074_popupclose");
    // There is no back-key override in this class, so the back key does whatever BaseDialog does
    // by default.
    this.CloseDialog(this.DecidedAction_);
  }

  #endregion Publc
}
}
