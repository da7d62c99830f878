using System.Collections;
using UnityEngine;

using Valdezo;
using Valdezo.Data;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;


namespace Valdezo.Scene.Home.Girls.Top {
/// @~japanese
/// @brief ギャルズTOP用の瞬きクラス
/// @~english
/// @~chinese
/// @brief 美少女Top页面用的眨眼类
/// @~
public class GirlsBlinkTexture : MonoBehaviour
{
  /// @cond 以下Doxygenコメント対象外

  // ---------------------------------------------------------------
  // Editor から設定するフィールド
  // ---------------------------------------------------------------
  /// ギャルの透明ベーステクスチャー
  [SerializeField]
  private UITextureCacher girlBaseTexture_ = null;

  /// ギャルのアイ部分透明テクスチャー
  [SerializeField]
  private UITextureCacher girlEyeTexture_ = null;

  // ---------------------------------------------------------------
  // Editor から設定するフィールド
  // ---------------------------------------------------------------
  /// インターバルの最小間隔
  [SerializeField]
  private float BlinkTimeMin;

  /// インターバルの最大間隔
  [SerializeField]
  private float BlinkTimeMax;
  
  /// 瞬きの続ける時間
  [SerializeField]
  private float OpenEyesTime;

  /// ロードキー
  private string loadKey_ = null;
  /// @endcond 以上Doxygenコメント対象外

  /// @~japanese
  /// @brief テクスチャーをセットする
  /// @param loadKey ロードキー
  /// @~english
  /// @~chinese
  /// @brief 设置纹理
  /// @param loadKey 载入的钥匙
  /// @~
  public void SetTexture(string loadKey) {
    // The key is kept because StartBlink builds the eye texture name from it later.
    this.loadKey_ = loadKey;
    // The old eye image is cleared and hidden so the previous character's eyes do not show over
    // the new base image.
    this.girlEyeTexture_.mainTexture = null;
    this.girlEyeTexture_.gameObject.SetActive(false);
    this.girlBaseTexture_.LoadTexture(
      loadKey + "_0", this.LoadBaseTextureComplete);
  }

  /// @~japanese
  /// @brief 更新開始メソッド
  /// @~english
  /// @~chinese
  /// @brief 刷新开始
  /// @~
  public void StartBlink() {
    // StartBlink must come after SetTexture; with a null key the name becomes just "_1". Every
    // call that loads successfully restarts the blink coroutine.
    this.girlEyeTexture_.LoadTexture(this.loadKey_ + "_1", this.LoadEyeTextureComplete);
  }

  /// @cond 以下Doxygenコメント対象外

  /// ベーステクスチャーのロード
  private void LoadBaseTextureComplete(string idString) {
    // テクスチャーが大きいので縮小表示
    Utility.Utility.SetScale(this.girlBaseTexture_, 1f, 1f, UIWidget.Pivot.TopLeft);
    // 位置修正
    girlBaseTexture_.transform.localPosition =
      Vector3.left * (this.girlBaseTexture_.width / 2);
  }

  /// アイテクスチャーのロード
  private void LoadEyeTextureComplete(string idString) {
    // テクスチャーが大きいので縮小表示
    Utility.Utility.SetScale(this.girlEyeTexture_, 1f, 1f, UIWidget.Pivot.TopLeft);
    // 更新開始
    this.StopCoroutine("BlinkEyes");
    this.StartCoroutine("BlinkEyes");
  }

  /// @endcond 以上Doxygenコメント対象外

  /// @cond 以下Doxygenコメント対象外
  #region Private
  
  // ---------------------------------------------------------------
  // コルーチン
  // ---------------------------------------------------------------

  /// @~japanese
  /// @brief 瞬きのコルーチン
  /// @return コルーチン用
  /// @~english
  /// @~chinese
  /// @brief 眨眼协同程序
  /// @return 协程用
  /// @~
  /// 
  private IEnumerator BlinkEyes() {
    // This loop runs until the component is disabled or destroyed. The eye layer shows between
    // waits and is hidden again after OpenEyesTime.
    while (true) {
      // MainMenu：インターバルのランダム化
      float BlinkTime = Random.Range(BlinkTimeMin, BlinkTimeMax);
      // Random.Range on floats includes both ends, so BlinkTimeMin must not be greater than
      // BlinkTimeMax.
      yield return new WaitForSeconds(BlinkTime);
      // MainMenu：目を開ける時間
      this.girlEyeTexture_.gameObject.SetActive(true);
      yield return new WaitForSeconds(OpenEyesTime);
      this.girlEyeTexture_.gameObject.SetActive(false);
    }
  }

  #endregion
  /// @endcond 以上Doxygenコメント対象外
}
}
