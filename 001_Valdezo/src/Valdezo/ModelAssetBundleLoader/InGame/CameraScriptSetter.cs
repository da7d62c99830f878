/*
 * Attaches a camera to a camera motion rig and adds the component that drives it, with one variant
 * for in-game and one for out-game. Both variants parent the camera to the rig's first child and
 * turn it 270 degrees about the Y axis. If the rig has no child, a warning is logged, but the
 * driving component is still added.
 */
using UnityEngine;
using Valdezo.ModelAssetBundleLoader.OutGame;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
    public class CameraScriptSetter
    {

        public void SetScript(GameObject cameraObject, GameObject cameraMotionObject)
        {
            Transform motionTransform = cameraMotionObject.transform;

            int count = motionTransform.childCount;
            if (count > 0)
            {
                // Setting Transform.parent keeps the camera's world position. The in-game variant
                // then zeroes it onto the joint, while the out-game variant leaves it where it
                // was.
                cameraObject.transform.parent = motionTransform.GetChild(0);
                cameraObject.transform.localPosition = Vector3.zero;
                cameraObject.transform.localRotation = Quaternion.AngleAxis(270f, Vector3.up);

            }
            else
            {
                Debug.Log.Warning("CameraMotionObj have No Child");
            }

            MayaCameraConverter mayaCamera = cameraMotionObject.AddComponent<MayaCameraConverter>();
            mayaCamera.Initialize(cameraObject.GetComponent<Camera>());


        }

        public void SetOutGameScript(GameObject cameraObject, GameObject cameraMotionObject)
        {
            Transform motionTransform = cameraMotionObject.transform;

            int count = motionTransform.childCount;
            if (count > 0)
            {
                cameraObject.transform.parent = motionTransform.GetChild(0);

                cameraObject.transform.localRotation = Quaternion.AngleAxis(270f, Vector3.up);

            }
            else
            {
                Debug.Log.Warning("CameraMotionObj have No Child");
            }

			cameraMotionObject.AddComponent<OutGameEndMotionDelegate>();
			OutGameMayaCameraConverter mayaCamera = cameraMotionObject.AddComponent<OutGameMayaCameraConverter>();
			mayaCamera.camera_ =  cameraObject.GetComponent<Camera>();
        }
    }
}
