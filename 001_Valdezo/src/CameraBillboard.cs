/*
 * Turns the object it is attached to so that it faces whichever camera is active. Start looks up
 * the two cameras once and keeps their transforms, and Update turns the object toward one of them
 * every frame.
 */
using UnityEngine;

public class CameraBillboard : MonoBehaviour {
	const string DanceCameraName_ = "Camera";
	const string SpecialCameraName_ = "SpecialCamera";

	// Dance Camera
	public Camera danceCamera_;
	// サブカメラ
	public Camera specialCamera_;

	// Dance Camera transform_
	Transform danceCameraTransform_ = null;
	// SpecialCamera Transform
	Transform specialCameraTransform_ = null;

	// Use this for initialization
	void Start () {
		// A camera set in the inspector is used first. If none is set, the scene is searched by
		// name, and only a missing dance camera is logged as an error.
		if (danceCamera_ == null) {
			// Check Dance Camera
			GameObject danceCameraObject = GameObject.Find (DanceCameraName_);
			if (danceCameraObject != null) {
				danceCameraTransform_ = danceCameraObject.transform;
				danceCamera_ = danceCameraObject.GetComponent<Camera>();
			} else {
				Debug.LogError("DanceCamera is not found. name: " + DanceCameraName_);
			}
		} else { 
			danceCameraTransform_ = danceCamera_.transform;
		}

		if (specialCamera_== null) {
			// Find SpecialCamera
			GameObject specialCameraObject = GameObject.Find (SpecialCameraName_);
			if (specialCameraObject != null) {
				specialCameraTransform_ = specialCameraObject.transform;
				specialCamera_ = specialCameraObject.GetComponent<Camera>();
			}
		} else {
			specialCameraTransform_= specialCamera_.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The dance camera comes first. The special camera is followed only when the dance camera
		// is missing or disabled, and if neither can be used the rotation stays as it was.
		if (danceCamera_ != null && danceCamera_.enabled) {
			transform.LookAt(danceCameraTransform_.position);	
		} else if (specialCamera_ != null && specialCamera_.enabled) {
			transform.LookAt(specialCameraTransform_.position);	
		}
	}
}
