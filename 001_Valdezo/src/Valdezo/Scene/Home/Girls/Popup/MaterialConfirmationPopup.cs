using Valdezo;
using Valdezo.Dialog;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      素材確認ポップアップクラス
/// @~english
/// @brief      Material Check Popup Class
/// @~chinese
/// @brief      素材确认弹框类
/// @~
public class MaterialConfirmationPopup : BaseDialog
{
  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  [SerializeField]
  private UIWidget iconListGroup_;

  [SerializeField]
  private List<MaterialGirlIcon> materialGirlIconList_;

  [SerializeField]
  private UISprite decisionButton_;

  [SerializeField]
  private UILabel decisionLabel_;

  [SerializeField]
  private UISprite cancelButton_;

  [SerializeField]
  private UILabel cancelLabel_;

  [SerializeField]
  private UILabel includeRare_;

  [SerializeField]
  private UILabel includeNotLevelOne_;

  /// @cond 以下Doxygenコメント対象外

  private System.Action DecidedAction_;
  private System.Action CanceledAction_;
  private Vector3 iconListPos_;

  #region Public
  protected override void OnAwake() {
    // The starting layout position is stored once so that lists of six or more icons can be put
    // back at it after a shorter list shifted the group.
    this.iconListPos_ = this.iconListGroup_.transform.localPosition;
  }
  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  rarityIconList      決定したアイコン
  /// @param[in]  isIncludeRare       レア度が3以上を含む
  /// @param[in]  isIncludeNotLevelOne  レベルが1以上を含む
  /// @param[in]  decidedAction       OKボタンが押された後に行う名前のない関数
  /// @param[in]  canceledAction      Cancelボタンが押された押された後に行う名前のない関数
  ///
  /// @~english
  /// @param[in]  rarityIconList      Icon Collection That Was Chosen
  /// @param[in]  isIncludeRare       Rarity Is 3 And Above Is Included In Selection
  /// @param[in]  isIncludeNotLevelOne  Level Is 1 And Above Is Included In Selection
  /// @param[in]  decidedAction       A Function To Execute After The OK Button Has Been Pressed
  /// @param[in]  canceledAction      A Function To Execute Afetr The Cancel Button Has Been Pressed
  /// @~chinese
  /// @brief        初始化
  /// @param[in]    rarityIconList      决定的图标
  /// @param[in]    isIncludeRare       稀有度含有3以上
  /// @param[in]    isIncludeNotLevelOne   等级含有1以上
  /// @param[in]    decidedAction       按OK键后执行的无名函数
  /// @param[in]    canceledAction      按退出键后执行的无名函数
  /// @~
  public void Initialize(List<PlayerCardInfo> rarityIconList, bool isIncludeRare, bool isIncludeNotLevelOne,
    System.Action decidedAction, System.Action canceledAction = null) {
    // Both callbacks are replaced on every call, so a reused popup never runs a callback from an
    // earlier call.
    this.DecidedAction_ = decidedAction;
    this.CanceledAction_ = canceledAction;
    // The warning labels are shown or hidden on every call, so a reused popup only shows the
    // warnings for the current selection.
    this.includeRare_.gameObject.SetActive(isIncludeRare);
    this.includeNotLevelOne_.gameObject.SetActive(isIncludeNotLevelOne);
    if (isIncludeRare && isIncludeNotLevelOne) {
      // When both warnings show, they are stacked at fixed heights so they do not overlap.
      this.includeRare_.transform.localPosition = new Vector3(0.0f, 260.0f, 0.0f);
      this.includeNotLevelOne_.transform.localPosition = new Vector3(0.0f, 218.0f, 0.0f);
    }
    // アイコンの表示
    for (int i = 0; i < this.materialGirlIconList_.Count; i++) {
      // Icon slots past the end of the list are hidden; cards beyond the slot count are not shown.
      if (i < rarityIconList.Count) {
        this.materialGirlIconList_[i].gameObject.SetActive(true);
        this.materialGirlIconList_[i].PlayerCardInfo_ = rarityIconList[i];
        MaterialGirlIconBuilder.SetIconInformation(this.materialGirlIconList_[i], false, true, null, null, null, false, true);
      } else {
        this.materialGirlIconList_[i].gameObject.SetActive(false);
      }
    }
    // ---
    // アイコンリストの表示調整
    // ---
    if (rarityIconList.Count <= 5) {
      Vector3 iconPosition = this.iconListPos_;
      this.iconListGroup_.transform.localPosition =
        new Vector3(iconPosition.x, iconPosition.y - this.iconListGroup_.height / 5, iconPosition.z);
    } else {
      this.iconListGroup_.transform.localPosition = this.iconListPos_;
    }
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
    // The back key counts as cancel; the extra arguments match the cancel button so both close the
    // same way.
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
  /// @brief      确定按钮被压下时的处理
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
    this.CloseDialog(this.CanceledAction_, null, true);
  }

  #endregion Publc
}
}
