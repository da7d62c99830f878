/*
 * Drives a camera's field of view and parenting from a rig of transforms. Initialize stores the
 * camera and collects the rig's direct children, or the rig itself when it has none, as candidate
 * parents. SetCameraParent moves the camera under one of them, and LateUpdate recomputes the field
 * of view every frame from the active parent's z scale. Initialize must run before the first
 * LateUpdate, because LateUpdate dereferences camera_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MayaCameraConverter : MonoBehaviour
{
    /// <summary>カメラ視野の更新に用いるTransformです。</summary>
    private UnityEngine.Transform cameraTransform_;

    /// <summary>カメラ制御のためのゲームオブジェクトのTransformです。</summary>
    private UnityEngine.Transform transform_;

    [SerializeField]
    private List<UnityEngine.Transform> parentList_ = new List<UnityEngine.Transform>();

    public Action endCameraMotionAction_;

    public Action endMainCameraMotionAction_;

    public float fovBias_ { get; set; }

    /// <summary>
    /// Multiplier applied to the parent's z scale; it starts at 1, so the scale passes through
    /// unchanged.
    /// </summary>
    private float fovMultipleBias_ = 1f;

    public float FovMultipleBias
    {
        get
        {
            return fovMultipleBias_;
        }
        set
        {
            // A zero or near-zero multiplier falls back to 1, so setting 0 restores the default
            // instead of reducing the field of view to fovBias_ alone.
            if (Mathf.Approximately(0f, value))
            {
                fovMultipleBias_ = 1f;
            }
            else
            {
                fovMultipleBias_ = value;
            }
        }
    }

    /// <summary>カメラです。Field of Viewの操作を行います。</summary>
    public Camera camera_ { get; private set; }

    /// <summary>現在のConverterの親のIndex</summary>
    private int currentParentIndex_;

    private int childCount_;

    /// <summary>
    /// カメラを初期化します。
    /// </summary>
    public void Initialize(Camera targetCamera)
    {
        camera_ = targetCamera;
        cameraTransform_ = camera_.transform;
        transform_ = this.transform;
        childCount_ = this.transform.childCount;
        if (childCount_ > 0)
        {
            for (int i = 0; i < childCount_; i++)
            {
                parentList_.Add(this.transform.GetChild(i));
            }
        }
        else
        {
            parentList_.Add(this.transform);
        }
    }

    //終了時の処理
    private void EndMotion()
    {
        if (endCameraMotionAction_ != null)
        {
            endCameraMotionAction_();
        }
    }

    private void EndPreviewStageCamera()
    {
        if (endCameraMotionAction_ != null)
        {
            endCameraMotionAction_();
        }
        // The callback is cleared after it fires, so each assignment runs at most once through
        // this method; EndMotion and EndDanceCamera leave their callbacks in place.
        endCameraMotionAction_ = null;
    }

    private void EndCostumeCameraMotion()
    {
        if (endCameraMotionAction_ != null)
        {
            endCameraMotionAction_();
        }
        endCameraMotionAction_ = null;
    }

    private void EndDanceCamera()
    {
        if (endMainCameraMotionAction_ != null)
        {
            endMainCameraMotionAction_();
        }
    }

    private void EndGameCleaerCamera()
    {
        if (endCameraMotionAction_ != null)
        {
            endCameraMotionAction_();
        }
        endCameraMotionAction_ = null;
    }

    private void EndGameOverCamera()
    {
        if (endCameraMotionAction_ != null)
        {
            endCameraMotionAction_();
        }
        endCameraMotionAction_ = null;
    }

    private void LateUpdate()
    {
        // Example: an active parent z scale of 40, a multiplier of 1.5 and a bias of 2 give a
        // field of view of 40 × 1.5 + 2 = 62.
        camera_.fieldOfView = parentList_[currentParentIndex_].localScale.z * fovMultipleBias_ + fovBias_;
    }

    public void SetCameraParent(int parentIndex)
    {

        // Out-of-range indexes are ignored and leave both the current parent and the field of view
        // source unchanged.
        if (parentIndex >= childCount_ || parentIndex < 0)
        {
            return;
        }

        currentParentIndex_ = parentIndex;
        // worldPositionStays false keeps the camera's local position and rotation, so it takes the
        // same offset relative to the new parent.
        cameraTransform_.SetParent(parentList_[parentIndex], false);
    }

}
