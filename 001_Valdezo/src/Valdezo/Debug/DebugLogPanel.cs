using UnityEngine;

namespace Valdezo.Debug
{
    /// <summary>
    /// debug log 用 非表示時の処理
    /// </summary>
    public class DebugLogPanel : MonoBehaviour
    {
        /// <summary>
        /// 基本　このクラスを使うのはタップした時だけなので　
        /// </summary>
        public void OnClick()
        {
            // Looks the panel up by name and assumes both it and its "Scroll View" child exist;
            // with either missing this throws.
            var obj = GameObject.Find( "DebugLogPanel" );

            var ScrollView = obj.transform.FindChild( "Scroll View" );

            ( ScrollView ).gameObject.SetActive( false );

        }
    }
}
