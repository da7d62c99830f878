using System;
using Valdezo;
using Valdezo.Common;
using Valdezo.Dialog;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      支援の説明ポップアップクラス
/// @~english
/// @brief      Support Explanation Popup Class
/// @~chinese
/// @brief      关于支援的说明弹出框类
/// @~
public class SupportGirlExplanationPopup : BaseDialog
{
  /// @~japanese
  /// @brief  プレハブパス
  /// @~english
  /// @brief      Prefab Path
  /// @~chinese
  /// @brief      预设路径
  /// @~
  public static readonly string PREFAB_PATH =
    "Prefab/HomeScene/Popup/SupportGirlExplanationPopup";

  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  
  [SerializeField]
  private UITextureCacher explanationTexture_;

  [SerializeField]
  private UISprite decisionButton_;

  [SerializeField]
  private UILabel decisionLabel_;

  /// @cond 以下Doxygenコメント対象外

  private System.Action DecidedAction_;

  #region Public

  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  decidedAction       OKボタンが押された後に行う名前のない関数
  ///
  /// @~english
  /// @brief      Initialization
  /// @param[in]  decidedAction       A Function To Execute After The OK Button Has Been Pressed
  /// @~chinese
  /// @brief      初始化处理
  /// @param[in]  decidedAction       按下OK键后执行的函数
  /// @~
  public void Initialize(System.Action decidedAction = null) {
    // A null callback is allowed; closing then runs nothing.
    this.DecidedAction_ = decidedAction;
    // The texture id is fixed, so every opening shows the same image.
    int textureId = 13;
    // テクスチャの設定
    this.explanationTexture_.LoadTexture(textureId.ToString());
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
    // The back key runs the same callback as OK, since an explanation has nothing to cancel.
    this.CloseDialog(this.DecidedAction_);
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
    // The close sound plays rather than the OK sound.
    MainSoundManager.Instance_.PlaySE("se_074_popupclose");
    this.CloseDialog(this.DecidedAction_);
  }

  #endregion Publc
}
}
