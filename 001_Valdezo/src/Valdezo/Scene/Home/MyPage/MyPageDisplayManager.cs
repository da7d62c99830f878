using Valdezo.Scene.Home.MyPage;
using UnityEngine;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// マイページ専用のシーンマネージャ
    /// </summary>
    public class MyPageDisplayManager : ValdezoSceneManagerBase
    {
    }
}
