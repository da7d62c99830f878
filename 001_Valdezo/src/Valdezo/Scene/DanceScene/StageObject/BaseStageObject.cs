/*
 * Base for animator-driven stage objects. Unity's Start calls the virtual OnStart, which caches
 * the Animator that RequireComponent adds alongside it. Each update call adds the elapsed time to
 * timeProgress_, pushes it to the animator's "TimeProgress" float when isSetTimeProgress_ is set,
 * then calls the SaveState hook. SaveState and ExecuteResumeAnimation do nothing here; subclasses
 * fill them in.
 */
using Valdezo.Debug;

namespace Valdezo.Scene.DanceScene.StageObject
{
    using UnityEngine;

    [RequireComponent(typeof(Animator))]
    public class BaseStageObject : MonoBehaviour
    {
        public int playerEvaluation_ { get; set; }

        public int gameDifficulty_ { get; set; }

        public float timeProgress_;

        public Animator animator_ { get; protected set; }

        protected readonly string TimeProgress = "TimeProgress";

        protected readonly string PlayerEvalution = "PlayerEvalution";

        protected readonly string GameDifficulty = "GameDifficulty";

        protected readonly string ComboCount = "ComboCount";

        public bool isStopUpdate_;

        public bool isSetTimeProgress_ = true;

        public void Start()
        {
            OnStart();
        }

        public virtual void OnStart()
        {
            // Skips the lookup when an animator was already assigned, for example through
            // ResetAnimatorInfo.
            if (animator_ == null)
            {
                animator_ = GetComponent<Animator>();
            }
        }

        public virtual void ExecuteAnimatorParameterUpdate(float elapsedTime)
        {
            timeProgress_ += elapsedTime;

            if (animator_ != null)
            {
                if (isSetTimeProgress_)
                {
                    animator_.SetFloat(TimeProgress, timeProgress_);
                }

                // Runs only when an animator exists, after the parameter is updated.
                SaveState();
            }
        }

        public virtual void SaveState()
        {
        }

        public virtual void ExecuteResumeAnimation(float resumeTime)
        {
        }
    }
}
