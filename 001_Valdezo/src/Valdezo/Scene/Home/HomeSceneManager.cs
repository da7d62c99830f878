using Valdezo;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Home {
/// @~japanese
/// @brief      HOME画面に用いるUIの制御が主な機能です。
/// @~english
/// @brief      Mainly controls the UI used on the HOME screen.
/// @~  
public class HomeSceneManager : ValdezoSceneManagerBase
{

  /// 背景
  [SerializeField]
  private Texture2D background_ = null;
  /// <summary>
  /// This is static, so the selection lasts across scenes until the app restarts.
  /// </summary>
  public static HomeData homeData = new HomeData();
}

/// @~japanese
/// @brief      ホーム画面のデータクラス
/// @~english
/// @brief      HomeDisplay data class
/// @~chinese
/// @brief      主画面的数据类
/// @~
public class HomeData {

  /// プレイタイプ
  public PlayType SelectPlayType { get; set; }

  public HomeData() {
    // The default play type is Normal.
    this.SelectPlayType = PlayType.Normal;
  }
}
}
