// Stand-in for Final IK's LookAtIK and its solver: holds the chain, target and weights; no bones are turned.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();

        /// <summary>
        /// Where the real component solves, the stand-in only calls the solver's OnPostUpdate.
        /// </summary>
        private void LateUpdate()
        {
            if (solver.OnPostUpdate != null)
            {
                solver.OnPostUpdate();
            }
        }
    }

    public class IKSolverLookAt
    {
        public delegate void UpdateDelegate();

        public UpdateDelegate OnPostUpdate;
        public Transform target;
        public float IKPositionWeight = 1f;
        public float bodyWeight = 0.5f;
        public float headWeight = 0.5f;
        public float eyesWeight = 1f;
        public float clampWeight = 0.5f;
        public float clampWeightHead = 0.5f;
        public float clampWeightEyes = 0.5f;

        private Transform[] spine_;
        private Transform head_;
        private Transform[] eyes_;
        private Transform root_;

        public void SetChain(Transform[] spine, Transform head, Transform[] eyes, Transform root)
        {
            spine_ = spine;
            head_ = head;
            eyes_ = eyes;
            root_ = root;
        }

        public void SetIKPositionWeight(float weight)
        {
            IKPositionWeight = Mathf.Clamp01(weight);
        }
    }
}
