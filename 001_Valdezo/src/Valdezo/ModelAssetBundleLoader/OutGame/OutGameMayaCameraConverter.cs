/*
 * Each frame after animation runs, copies the object's local Z scale into the camera's field of
 * view, so an animated scale curve drives the zoom. The first child camera is used if none is
 * assigned.
 */
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader.OutGame
{
    public class OutGameMayaCameraConverter : MonoBehaviour
    {
        public Camera camera_ = null;
        Transform transform_ = null;

        void Awake()
        {
            if (camera_ == null)
            {
                camera_ = GetComponentInChildren<Camera>();
            }

            transform_ = transform;
        }

        void LateUpdate()
        {
            camera_.fieldOfView = transform_.localScale.z;
        }
    }

}
