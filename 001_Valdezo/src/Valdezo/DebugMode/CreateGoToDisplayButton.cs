/*
 * Keeps itself alive across scene loads and, when its move button fires, spawns a display-switch
 * prefab under the current scene manager.
 */
using UnityEngine;

using Valdezo.Debug;
using Valdezo.Scene;

namespace Valdezo.DebugMode
{
    /// <summary>
    /// ボタンのオブジェクトを生成し画面遷移を扱う処理
    /// </summary>
    public class CreateGoToDisplayButton : MonoBehaviour
    {
        [SerializeField]
        GoToDisplayObject prefabObject_;

        [SerializeField]
        MoveButtonObject moveButton_;

        void Awake()
        {
            // Keeps this object through scene loads, so CreateGoToDisplayObject can run in
            // whichever scene is loaded.
            DontDestroyOnLoad( gameObject );

            moveButton_.Initialize( CreateGoToDisplayObject );
        }

        /// <summary>
        /// 画面遷移用ボタンのプレハブからオブジェクトを生成する
        /// </summary>
        public void CreateGoToDisplayObject()
        {
            ValdezoSceneManagerBase sceneManager = FindObjectOfType<ValdezoSceneManagerBase>();
            // If the loaded scene has no scene manager, nothing is created and an error is logged.
            if ( sceneManager == null )
            {
                Log.Error( "ValdezoSceneManagerBase Not Found!!" );
                return;
            }

            var go = Instantiate( prefabObject_, new Vector3(0,0,0), Quaternion.identity ) as GoToDisplayObject;

            go.transform.parent = sceneManager.transform;
            go.transform.localScale = new Vector3( 1, 1, 1 );
        }
    }
}
