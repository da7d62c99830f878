/*
 * Debug button that creates or destroys one instance of a configured prefab type and shows that
 * state in a label. On Start it adopts an existing scene object of the prefab's type if one is
 * found, optionally creates one, and sets the label. Each press then toggles between creating and
 * destroying. cachedDebugObject_ is the single record of whether the object exists.
 */
using UnityEngine;

namespace Valdezo.Debug
{
    /// <summary>
    /// デバッグメニューを操作をする処理
    /// </summary>
    public class DebugObjectActivate : MonoBehaviour
    {
        [SerializeField]
        [Header( "状態のラベル" )]
        private UILabel activateLabel_;

        [SerializeField]
        [Header( "デバッグオブジェクトのプレハブ" )]
        private MonoBehaviour debugObjectPrefab_;

        [SerializeField]
        [Header( "デバッグオブジェクトを初期生成しておくか" )]
        private bool isCreateDebugObjectBegin = false;

        [SerializeField]
        [Header( "表示/非表示時のテキスト内容" )]
        private string hideText_;
        [SerializeField]
        private string showText_;

        [SerializeField]
        [Header( "表示/非表示時のテキスト色" )]
        private Color hideColor_;
        [SerializeField]
        private Color showColor_;

        /// <summary>
        /// Null means no debug object is held. Every create or destroy path updates this field, so
        /// the label check that follows reads the current state.
        /// </summary>
        private MonoBehaviour cachedDebugObject_ = null;

        private bool isStartExec = false;

        void Start()
        {
            // Ensures Initialize runs at most once, even if Start is called again directly.
            if ( isStartExec )
            {
                return;
            }
            isStartExec = true;
            Initialize();

        }

        void OnPress( bool pressed )
        {
            if ( !pressed )
            {
                return;
            }

            SwitchDebugActivate();

        }

        /// <summary>
        /// ラベルの処理含め初期化処理
        /// </summary>
        private void Initialize()
        {
            // Looks up any existing object of the prefab's runtime type first, so a copy already
            // in the scene is reused and CreateDebugObject below does not add a second one.
            cachedDebugObject_ = FindObjectOfType( debugObjectPrefab_.GetType() ) as MonoBehaviour;
            if ( isCreateDebugObjectBegin )
            {
                CreateDebugObject();
            }
            IfDebugActivateState();
        }

        /// <summary>
        /// デバッグオブジェクトの生成と破棄を切り替える
        /// </summary>
        protected void SwitchDebugActivate()
        {
            if ( cachedDebugObject_ == null )
            {
                CreateDebugObject();
            }
            else
            {
                DeleteDebugButton();
            }
            IfDebugActivateState();
        }

        /// <summary>
        /// デバッグオブジェクト状態判定を行う
        /// </summary>
        private void IfDebugActivateState()
        {
            if ( cachedDebugObject_ == null )
            {
                SetActiveForLabel( false );
            }
            else
            {
                SetActiveForLabel( true );
            }
        }

        /// <summary>
        /// デバッグオブジェクトのオン/オフのボタンラベル変更
        /// </summary>
        /// <param name="isActive"> 表示/非表示 </param>
        private void SetActiveForLabel( bool isActive )
        {
            activateLabel_.color = isActive == false ? hideColor_ : showColor_;
            activateLabel_.text = isActive == false ? hideText_ : showText_;
        }

        /// <summary>
        /// デバッグオブジェクトの生成
        /// </summary>
        private void CreateDebugObject()
        {
            // Returning early while an object is held keeps creation through this component to one
            // instance.
            if ( cachedDebugObject_ != null )
            {
                return;
            }
            cachedDebugObject_ = Instantiate( debugObjectPrefab_, Vector3.zero, Quaternion.identity ) as MonoBehaviour;
        }

        /// <summary>
        /// デバッグオブジェクトの削除
        /// </summary>
        private void DeleteDebugButton()
        {
            if ( cachedDebugObject_ == null )
            {
                return;
            }

            Destroy( cachedDebugObject_.gameObject );
            // Clearing the reference after Destroy is needed because the next press checks this
            // field to choose between create and destroy.
            cachedDebugObject_ = null;
        }
    }
}
