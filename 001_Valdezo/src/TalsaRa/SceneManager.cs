using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TalsaRa
{
    public class SceneChangeParms
    {
        public delegate void UpdateAction( float progress );
        public delegate void CompleteAction();

        private SceneChangeParms.UpdateAction _onUpdate = null;
        private SceneChangeParms.CompleteAction _onComplete = null;

        private bool _isAdditive = false;
        private bool _isWaitComplete = false;

        public SceneChangeParms()
        {
            _isAdditive     = false;
            _isWaitComplete = false;
        }

        public bool IsAdditive
        {
            get{ return _isAdditive; }
        }

        public bool IsWaitComplete
        {
            get{ return _isWaitComplete; }
        }

        public SceneChangeParms OnUpdate( SceneChangeParms.UpdateAction e )
        {
            _onUpdate = e;
            if( _onUpdate != null ) SceneManager.Instance.updateEvent += _onUpdate;
            return this;
        }

        public SceneChangeParms OnComplete( SceneChangeParms.CompleteAction e )
        {
            _onComplete = e;
            if( _onComplete != null ) SceneManager.Instance.completeEvent += _onComplete;
            return this;
        }

        public SceneChangeParms SwitchWaitCompleteMode()
        {
            _isWaitComplete = true;
            return this;
        }
        public SceneChangeParms SwitchLoadAdditiveMode()
        {
            _isAdditive = true;
            return this;
        }

        public void Clear()
        {
            if( _onUpdate != null ) SceneManager.Instance.updateEvent -= _onUpdate;
            if( _onComplete != null ) SceneManager.Instance.completeEvent -= _onComplete;
        }
    }

    public class SceneManager : MonoBehaviourSingleton<SceneManager> 
    {
        public event SceneChangeParms.UpdateAction updateEvent = null;
        public event SceneChangeParms.CompleteAction completeEvent = null;

        private ProjectScene _prevScene;
        private ProjectScene _currentScene;
        private ProjectScene _targetScene;
        private bool _changing = false;
        private bool _complete = false;

        public ProjectScene CurrentScene
        {
            get{ return _currentScene; }
        }

        public ProjectScene PrevScene
        {
            get{ return _prevScene; }
        }

        protected override void OnAwake()
        {
            DontDestroyOnLoad( this.gameObject );
            _changing = false;
            _complete = false;
            _currentScene = (ProjectScene)System.Enum.Parse(typeof(ProjectScene), UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        // Use this for initialization
        void Start() 
        {
#if !UNITY_EDITOR
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
#endif
            if( _currentScene != _targetScene )
            {
                RequestScene( _targetScene );
            }
            else
            {
                _targetScene = _currentScene;
            }
        }
        
        // Update is called once per frame
        void Update() 
        {
        
        }
        
        private IEnumerator LoadNextScene( SceneChangeParms parms )
        {
#if !UNITY_EDITOR
            Handheld.StartActivityIndicator();
#endif
            string nextSceneName = _targetScene.ToString();
            Debug.Log("=====SceneManager : Load " + nextSceneName);
            AsyncOperation async = null;
            if( parms.IsAdditive == true )
            {
                async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( nextSceneName , LoadSceneMode.Additive );
            }
            else
            {
                async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( nextSceneName );
            }
            async.allowSceneActivation = false;

            while( true )
            {
                if( updateEvent != null )
                {
                    float progress = async.progress / 0.9f;
                    updateEvent( progress );
                }
                yield return 0;
                if( async.progress >= 0.9f ) break;
            }
            _prevScene = _currentScene;
            _currentScene = _targetScene;
            Debug.Log("prev:"+_prevScene+" current:"+_currentScene);

            if( completeEvent != null )
            {
                completeEvent();
            }

            if( parms.IsWaitComplete == true )
            {

                while( _complete == false ) yield return 0;
                _complete = false;
            }

            parms.Clear();
            _changing = false;
            Debug.Log("=====SceneManager :  Load Complete " + nextSceneName);
            async.allowSceneActivation = true;
#if !UNITY_EDITOR
            Handheld.StopActivityIndicator();
#endif
        }

        private void _RequestScene( ProjectScene targetScenes, SceneChangeParms parms )
        {
            if( _changing == true )
            {
                Debug.LogError("SceneManager: changing "+_targetScene+" now, so cant change "+targetScenes);
                parms.Clear();
                return;
            }
            if( _currentScene == targetScenes ) {
                Debug.LogWarning("SceneManager: targetScene is same current scene");
            }
            _changing = true;
            _targetScene = targetScenes;

            StartCoroutine( LoadNextScene(parms) );
        }


        public static bool IsChangeScene()
        {
            return Instance._changing;
        }


        public static void Complete()
        {
            if( Instance._changing == false )
            {
                Debug.LogError("not changing scene");
            }
            Instance._complete = true;
        }

        public static void RequestScene( ProjectScene targetScene )
        {
            Instance._RequestScene( targetScene, new SceneChangeParms() );
        }

        public static void RequestScene( ProjectScene targetScene, SceneChangeParms parms )
        {
            Instance._RequestScene( targetScene , parms );
        }
    }

}
