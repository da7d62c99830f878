using Valdezo;
using Valdezo.Dialog;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Popup {
/// @~japanese
/// @brief      レア度販売確認ポップアップクラス
/// @~english
/// @brief      Rarity Sell Check Popup Class
/// @~chinese
/// @brief      稀有度出售确认弹框类
/// @~
public class RaritySellConfirmationPopup : BaseDialog
{
  // ---------------------------------------------------------------
  // 変数
  // ---------------------------------------------------------------
  [SerializeField]
  private UIWidget iconListGroup_;

  [SerializeField]
  private List<MaterialGirlIcon> materialGirlIconList_;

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
  private Vector3 iconListPos_;

  #region Public
  protected override void OnAwake() {
    this.iconListPos_ = this.iconListGroup_.transform.localPosition;
  }
  /// @~japanese
  /// @brief  初期化処理
  /// @param[in]  rarityIconList      決定したアイコン
  /// @param[in]  girlCount           決定した人数
  /// @param[in]  galCount            決定したギャル価格の合計
  /// @param[in]  decidedAction       OKボタンが押された後に行う名前のない関数
  /// @param[in]  canceledAction      Cancelボタンが押された押された後に行う名前のない関数
  ///
  /// @~english
  /// @param[in]  rarityIconList      Icon Collection That Was Chosen
  /// @param[in]  girlCount           Number Of Girls In Selection
  /// @param[in]  decidedAction       A Function To Execute After The OK Button Has Been Pressed
  /// @param[in]  canceledAction      A Function To Execute Afetr The Cancel Button Has Been Pressed
  /// @~chinese
  /// @brief        初始化
  /// @param[in]    rarityIconList      决定的图标
  /// @param[in]    count               决定的人数
  /// @param[in]    galCount            决定的加尔价格的总和
  /// @param[in]    decidedAction       按OK键后执行的无名函数
  /// @param[in]    canceledAction      按退出键后执行的无名函数
  /// @~
  public void Initialize(List<PlayerCardInfo> rarityIconList, int girlCount, string galCount, System.Action decidedAction, System.Action canceledAction = null) {
    this.DecidedAction_ = decidedAction;
    this.CanceledAction_ = canceledAction;
    // The count goes before the localized suffix; for example 3 becomes "3" plus the text for that
    // key.
    this.countLabel_.text = girlCount.ToString() + Localization.Get("GirlsSellConfirmationPopup");
    // The total arrives already formatted as a string and is shown unchanged.
    this.galLabel_.text = galCount;
    // ---
    // カードが6枚以上ある場合はギャルの表示でスペースが削られている
    // ---
    // アイコンの表示
    for (int i = 0; i < this.materialGirlIconList_.Count; i++) {
      if (i < rarityIconList.Count) {
        this.materialGirlIconList_[i].gameObject.SetActive(true);
        this.materialGirlIconList_[i].PlayerCardInfo_ = rarityIconList[i];
        // The third flag is false here, while the material popup passes true for the same slot.
        MaterialGirlIconBuilder.SetIconInformation(this.materialGirlIconList_[i], false, false, null, null, null, false, true);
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
        new Vector3(iconPosition.x, iconPosition.y - this.iconListGroup_.height / 4, iconPosition.z);
    } else {
      // Six or more icons fill the area, so the position saved at wake is restored.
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
    // The back key counts as cancel and closes the same way as the cancel button.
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
