/*
 * Drives one avatar's per-frame behaviour: blend locking between body motions, random lip-sync
 * mouth shapes, periodic blinking, eye aim, head effects, and the queues of body, camera and
 * facial motions. UpdateAction and LateUpdateAction are called from outside with an avatar index.
 * UpdateAction advances the blend timer, lip sync and blink, then raises UpdateEffect.
 * LateUpdateAction adjusts the hips, resets the head effect rotation and aims the eyes. EndMotion
 * plays the next queued motion through the render-texture manager's avatar and is locked out while
 * SetBlendTime's window runs. SetAvatarParent must run before any update because avatar_ is used
 * without a null check, and eye aiming stays idle until SetLookAt has created the target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.AvatarRenderTexture;

public class AvatarParentUtility : MonoBehaviour
{
    /// <summary>
    /// Invoked at the end of UpdateAction with the index stored by SetAvatarParent, not with the
    /// index passed to UpdateAction.
    /// </summary>
    public Action<int> UpdateEffect;

    /// <summary>
    /// Assigned only by SetAvatarParent; the update, wink and lip-sync paths dereference it
    /// directly.
    /// </summary>
    private AvatarParent avatar_ = null;
    private int avatarIndex_ = 0;

    public Vector3 MovePositionOffset;

    public Vector3 PositionScale;

    #region モーション座標移動用ローカル変数
    /// <summary>
    /// While false, LateUpdateAction zeroes the hips' x and z every frame.
    /// </summary>
    private bool motionMove_ = true;
    #endregion


    /// <summary>
    /// While true, LateUpdateAction copies the hips' local position into PositionScale each frame.
    /// </summary>
    private bool motionScale_ = false;




    #region
    public float ScalePositionScale = 1f;
    #endregion

    public float Height
    {
        get;
        set;
    }

    public float HeadHeight
    {
        get;
        set;
    }

    public float WaistHeight
    {
        get;
        set;
    }

    #region モーション座標移動用プロパティ
    public float MovePositionElapsedTime
    {
        get;
        set;
    }

    public float MovePositionTime
    {
        get;
        set;
    }

    public bool IsMotionMove
    {
        get { return motionMove_; }
        set { motionMove_ = value; }
    }

    /// <summary>
    /// Eases the avatar toward MovePositionOffset. Example: MovePositionTime 2 and elapsed 0.5 give
    /// rate 0.25, so localPosition becomes a quarter of the offset. Once elapsed passes the time,
    /// IsMotionMove is set and later calls return at once.
    /// </summary>
    private void MovePosition(int index)
    {
        if (IsMotionMove)
        {
            return;
        }

        MovePositionElapsedTime += Time.deltaTime;
        float rate = Mathf.Min(MovePositionElapsedTime / MovePositionTime, 1f);

        if (MovePositionElapsedTime > MovePositionTime)
        {
            IsMotionMove = true;
            MovePositionElapsedTime = MovePositionTime;
        }

        var movePos = MovePositionOffset * rate;
        avatar_.transform.localPosition = movePos;
    }
    #endregion

    #region スケーリングによる座標移動用ローカル変数
    [SerializeField]
    private bool enableLookAtTargetMove = true;
    [SerializeField]
    private bool enableLookAtTargetMoveToCamera = true;
    [SerializeField]
    private bool enableEyesMove = true;
    [SerializeField]
    private bool enablelimit = true;
    /// <summary>
    /// Upper bound in degrees on each eye group's rotation from identity while enablelimit is on.
    /// </summary>
    [SerializeField]
    private float maxAngle = 1f;
    /// <summary>
    /// Vertical offset added to the camera position when the look target follows the camera.
    /// </summary>
    [SerializeField]
    private float LookAtOffsetY = -0.13f;
    #endregion

    #region スケーリングによる座標移動用プロパティ
    public float ScalePositionElapsedTime
    {
        get;
        set;
    }

    public float ScalePositionTime
    {
        get;
        set;
    }

    public bool IsMotionScale
    {
        get { return motionScale_; }
        set { motionScale_ = value; }
    }

    /// <summary>
    /// Keeps the avatar's current local y and takes x and negated z from PositionScale times
    /// ScalePositionScale. Example: PositionScale (0.1, 0.9, 0.2) with scale 2 gives local x 0.2
    /// and z -0.4.
    /// </summary>
    private void ScalePosition(int index)
    {
        if (!IsMotionScale)
        {
            return;
        }
        ScalePositionElapsedTime += Time.deltaTime;

        if (ScalePositionElapsedTime > ScalePositionTime)
        {
            IsMotionScale = true;
            ScalePositionElapsedTime = ScalePositionTime;
        }

        float positionScaleY = PositionScale.y;

        var movePos = PositionScale * ScalePositionScale;
        movePos.y = positionScaleY;
        avatar_.transform.localPosition = new Vector3(movePos.x, avatar_.transform.localPosition.y, -movePos.z);
    }
    #endregion

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <param name="index"></param>
    public void UpdateAction(int index)
    {
        // The blend timer runs first, so a blend window that expires this frame is already
        // released before the effect callback runs.
        UpdateNextMotion(index);

        UpdateLipSync(index);

        UpdateWink(index);

        if (UpdateEffect != null)
        {
            UpdateEffect(avatarIndex_);
        }
    }

    public void Initialize()
    {
    }

    public int PlayingMotion
    {
        get;
        set;
    }

    public void SetAvatarParent(int index, AvatarParent avatar)
    {
        avatarIndex_ = index;
        avatar_ = avatar;
    }

    public void LateUpdateAction(int index)
    {
        // Every transform named "hips" is handled because the loop does not break; its y is kept
        // so vertical animation still shows.
        if (!IsMotionMove)
        {
            Transform hips = null;
            var all = avatar_.gameObject.GetComponentsInChildren<Transform>();

            foreach (var o in all)
            {
                if (o.name == "hips")
                {
                    hips = o;
                    hips.localPosition = new Vector3(0f, hips.localPosition.y, 0f);
                }
            }
        }

        if (IsMotionScale)
        {
            // If several transforms are named "hips", the last one visited supplies PositionScale.
            Transform hips = null;
            var all = avatar_.gameObject.GetComponentsInChildren<Transform>();

            foreach (var o in all)
            {
                if (o.name == "hips")
                {
                    hips = o;
                    PositionScale = hips.localPosition;
                }
            }
        }
        LastUpdateEffect(index);

        // The eye update always gets 0; LookAt does not read its index.
        LookAt(0);
    }

    /// <summary>
    /// 全ての処理が終わった後に呼び出される最後のアップデート
    /// </summary>
    /// <param name="index"></param>
    public void LastUpdateEffect(int index)
    {
        // The lookup repeats on every call until a "head" with an "Effect" child is found; after
        // that the cached transform is reused.
        if (effectRoot == null)
        {
            var all = avatar_.GetComponentsInChildren<Transform>();

            foreach (var t in all)
            {
                if (t.name == "head")
                {
                    effectRoot = t.gameObject.transform.FindChild("Effect");
                    break;
                }
            }
        }

        if (effectRoot != null)
        {
            // Zero world rotation keeps the effect upright whatever the head's orientation.
            effectRoot.eulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    #region LookAt用処理
    /// <summary>
    /// 目の向きのオフセット値を取得
    /// </summary>
    public float GetLookAtOffsetY()
    {
        var y = LookAtOffsetY;

        return y;
    }

    public void SetLookAtOffsetY(float y)
    {
        LookAtOffsetY = y;
    }

    /// <summary>
    /// 目の最大回転量を取得
    /// </summary>
    /// <returns></returns>
    public float GetMaxAngle()
    {
        var max = maxAngle;

        return max;
    }

    public void SetMaxAngle(float m)
    {
        maxAngle = m;
    }

    /// <summary>
    /// 目を動かす処理を設定
    /// </summary>
    /// <param name="go"></param>
    public void SetLookAt(GameObject go)
    {
        // Every descendant is scanned without breaking, so a name that occurs more than once keeps
        // its last match. eye must be found, or the target placement below throws.
        var all = go.GetComponentsInChildren<Transform>();

        foreach (var o in all)
        {
            if (o.name == "eye_GP")
            {
                eye = o;
            }

            if (o.name == "eye_GP_L")
            {
                eyeL = o;
                eyeLChild = eyeL.transform.FindChild("eye_L");
            }

            if (o.name == "eye_GP_R")
            {
                eyeR = o;
                eyeRChild = eyeR.transform.FindChild("eye_R");
            }
        }

        // The target starts one world unit along +z from the eye group and is parented to it, so
        // later localPosition writes are relative to the eyes. Each call creates another target
        // object.
        target = new GameObject("LookAtTarget");
        target.transform.position = eye.transform.position + new Vector3(0, 0, 1);
        target.transform.SetParent(eye);

        // Starting point, in the target's local space, from which LookAt steps toward touched
        // points.
        calcPosition = new Vector3(0f, 0f, 0.15f);
    }

    private Transform effectRoot = null;
    private Transform eye = null;
    private Transform eyeR = null;
    private Transform eyeL = null;
    private Transform eyeRChild = null;
    private Transform eyeLChild = null;
    public GameObject target = null;
    /// <summary>
    /// targetPosition is the goal, calcPosition the current point that moves toward it, and
    /// addDirection the fixed step added per frame.
    /// </summary>
    private Vector3 targetPosition = new Vector3(0, 0, 0);
    private Vector3 calcPosition = new Vector3(0, 0, 0);
    private Vector3 addDirection = new Vector3(0, 0, 0);
    /// <summary>
    /// Blend weight from 0 to 1, driven by the tweens below. At 0 the eye groups stay at identity,
    /// and at 1 they get the full look rotation.
    /// </summary>
    [SerializeField]
    private float ForcedSightControlPer = 0f;


    /// <summary>
    /// 顔剥ぎモードの開始強制
    /// </summary>
    /// <param name="time"></param>
    /// <param name="dylay"></param>
    public void StartLookAtCameraTween(float time, float dylay)
    {
        // Stopping all tweens on this object first keeps a start and an end tween from running
        // together. Tweening from the current value lets a reversal midway continue without a
        // jump.
        if (dylay <= 0f)
        {
            iTween.Stop(base.gameObject);
            // iTween calls the update method by its string name, so renaming
            // ChangeLookAtCameraPersent would stop the weight from changing.
            iTween.ValueTo(base.gameObject, iTween.Hash("from", ForcedSightControlPer, "to", 1.0f, "time", time, "onUpdate", "ChangeLookAtCameraPersent"));
        }
        else
        {
            StartCoroutine(WaitedStartLookAtCameraTween(time, dylay));
        }
    }

    private IEnumerator WaitedStartLookAtCameraTween(float time, float dylay)
    {
        yield return new WaitForSeconds(dylay);

        iTween.Stop(base.gameObject);
        iTween.ValueTo(base.gameObject, iTween.Hash("from", ForcedSightControlPer, "to", 1.0f, "time", time, "onUpdate", "ChangeLookAtCameraPersent"));
    }

    /// <summary>
    /// 顔剥ぎモードの終了強制
    /// </summary>
    /// <param name="time"></param>
    /// <param name="dylay"></param>
    public void EndLookAtCameraTween(float time, float dylay)
    {
        if (dylay <= 0)
        {
            iTween.Stop(base.gameObject);
            iTween.ValueTo(base.gameObject, iTween.Hash("from", ForcedSightControlPer, "to", 0f, "time", time, "onUpdate", "ChangeLookAtCameraPersent"));
        }
        else
        {
            StartCoroutine(WaitedEndLookAtCameraTween(time, dylay));
        }
    }

    private IEnumerator WaitedEndLookAtCameraTween(float time, float dylay)
    {
        yield return new WaitForSeconds(dylay);

        iTween.Stop(base.gameObject);
        iTween.ValueTo(base.gameObject, iTween.Hash("from", ForcedSightControlPer, "to", 0f, "time", time, "onUpdate", "ChangeLookAtCameraPersent"));
    }

    /// <summary>
    /// 顔剥ぎ割合の設定
    /// </summary>
    /// <param name="value"></param>
    private void ChangeLookAtCameraPersent(float value)
    {
        ForcedSightControlPer = value;
    }

    /// <summary>
    /// 目を動かす処理
    /// </summary>
    /// <param name="index"></param>
    public void LookAt(int index)
    {
        if (target == null)
        {
            return;
        }


        bool isEnableTouch = false;

        var touchPosition = new Vector2(0, 0);

        // Only the first touch, and only on the frame it begins, retargets the eyes.
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                isEnableTouch = true;

                touchPosition = Input.touches[0].position;
            }
        }


        if (isEnableTouch)
        {
            // Maps the screen to -1..1 on each axis, then scales it by ±0.008 with x inverted. A
            // touch at the right edge gives x -0.008; one at the centre gives 0.
            var touchx = touchPosition.x / Screen.width * 2 - 1;
            var touchy = touchPosition.y / Screen.height * 2 - 1;

            touchx *= -0.008f;
            touchy *= 0.008f;

            // z is copied from calcPosition, so the goal moves only in x and y.
            targetPosition = new Vector3(touchx, touchy, calcPosition.z);
            addDirection = (targetPosition - calcPosition);
            addDirection.Normalize();
            // Fixed step length of 0.0008 per frame. Moving the full 0.008 therefore takes ten
            // frames.
            addDirection *= 0.0008f;
        }

        var v = targetPosition - calcPosition;

        // Steps only while the remaining distance exceeds one step, so the point stops within a
        // step of the goal instead of overshooting.
        if (addDirection.magnitude < v.magnitude)
        {
            calcPosition = calcPosition + addDirection;
        }

        if (enableLookAtTargetMove)
        {
            target.transform.localPosition = new Vector3(calcPosition.x, calcPosition.y - 0.006f, calcPosition.z);
        }

        // Both flags default to true, in which case this world placement at the AvatarCamera
        // overrides the local placement just made.
        if (enableLookAtTargetMoveToCamera)
        {
            var cameraObject = GameObject.Find("AvatarCamera");
            var cameraPosition = cameraObject.transform.position;
            target.transform.position = cameraPosition + new Vector3(0f, LookAtOffsetY, 0f);
        }

        if (enableEyesMove)
        {
            eyeL.LookAt(target.transform.position);
            eyeR.LookAt(target.transform.position);

            Vector3 euler = eyeL.transform.localEulerAngles;
            Vector3 euler2 = eyeR.transform.localEulerAngles;

            // After LookAt, the roll is replaced with a fixed z angle and only the pitch and yaw
            // are kept.
            eyeL.transform.transform.localRotation = Quaternion.Euler(euler.x, euler.y, 0.49f);
            eyeR.transform.transform.localRotation = Quaternion.Euler(euler2.x, euler2.y, 0.49f);

            Quaternion localRotL = eyeL.localRotation;
            Quaternion localRotR = eyeR.localRotation;

            Quaternion radRotL = Quaternion.Euler(0, 0, 0);
            Quaternion radRotR = Quaternion.Euler(0, 0, 0);

            if (enablelimit)
            {
                float angleL = Quaternion.Angle(Quaternion.Euler(0, 0, 0), localRotL);
                float angleR = Quaternion.Angle(Quaternion.Euler(0, 0, 0), localRotR);

                // The fraction that caps the rotation at maxAngle degrees. Example: maxAngle 1 and
                // an angle of 4 give 0.25, so the slerp from identity leaves 1 degree. Angles
                // under maxAngle keep fraction 1, and a zero angle gives 0.
                float radL = angleL != 0 ? (maxAngle <= angleL ? maxAngle / angleL : 1) : 0;
                float radR = angleR != 0 ? (maxAngle <= angleR ? maxAngle / angleR : 1) : 0;

                localRotL = Quaternion.Slerp(radRotL, localRotL, radL);
                localRotR = Quaternion.Slerp(radRotR, localRotR, radR);
            }

            // The final rotation is the clamped rotation faded in by ForcedSightControlPer.
            eyeL.transform.transform.localRotation = Quaternion.Slerp(radRotL, localRotL, ForcedSightControlPer);
            eyeR.transform.transform.localRotation = Quaternion.Slerp(radRotR, localRotR, ForcedSightControlPer);

            Quaternion localRotL2 = eyeLChild.localRotation;
            Quaternion localRotR2 = eyeRChild.localRotation;

            Quaternion radRotL2 = Quaternion.Euler(-90, 157.2693f, 0);
            Quaternion radRotR2 = Quaternion.Euler(-90, -157.2693f, 0);

            // Slerps from the child's current rotation toward a fixed pose by the weight. Repeated
            // frames with a weight above 0 keep pulling the child toward that pose.
            eyeLChild.transform.transform.localRotation = Quaternion.Slerp(localRotL2, radRotL2, ForcedSightControlPer);
            eyeRChild.transform.transform.localRotation = Quaternion.Slerp(localRotR2, radRotR2, ForcedSightControlPer);
        }
    }
    #endregion

    #region リップシンク用ローカル変数
    private int lipSync_ = 0;

    /// <summary>
    /// Turning lip sync off cross-fades facial layer 1 to "01_tsuujo" over 0.1 s, but only once an
    /// avatar is assigned. Turning it on only sets the flag.
    /// </summary>
    public bool LipSyncEnableLocal
    {
        get { return lipSyncEnable_; }
        set
        {
            lipSyncEnable_ = value;

            if (!lipSyncEnable_)
            {
                if (avatar_ != null)
                {
                    avatar_.CrossFadeFacialAnimation("01_tsuujo", 1, 0.1f);
                }
            }
        }
    }

    /// <summary>
    /// Priority gate: enabling always succeeds and raises the stored priority to the larger value.
    /// Disabling succeeds only with a priority at least as high, and then resets it to 0. Example:
    /// enabled at 3, a disable at 2 is ignored and a disable at 3 works.
    /// </summary>
    public void SetLipSyncEnable(bool flag, int pri)
    {
        if (flag)
        {
            LipSyncEnableLocal = flag;

            if (lipSyncPriority_ <= pri)
            {
                lipSyncPriority_ = pri;
            }
        }
        else
        {
            if (lipSyncPriority_ <= pri)
            {
                LipSyncEnableLocal = flag;
                lipSyncPriority_ = 0;
            }
        }
    }

    private float lipSyncElapsedTime_ = 0f;
    
    /// <summary>
    /// The three static tuning values are shared by every instance. With ConstLipSyncRandMin left
    /// at 0, intervals fall between 0.09 and 0.24 s.
    /// </summary>
    public static float ConstLipSyncTime = 0.09f;

    public static float ConstLipSyncRandMin;

    public static float ConstLipSyncRandMax = 0.15f;

    private int lipSyncPriority_ = 0;

    private float lipSyncTime_ = 0.15f;

    private bool lipSyncEnable_ = false;

    /// <summary>
    /// -1 matches no index, so the first pick accepts any shape.
    /// </summary>
    private int preLipSyncIndex_ = -1;
    #endregion

    /// <summary>
    /// リップシンク更新処理
    /// </summary>
    /// <param name="index"></param>
    private void UpdateLipSync(int index)
    {
        if (LipSyncEnableLocal)
        {
            lipSyncElapsedTime_ += Time.deltaTime;

            // When the interval runs out, layer 1 cross-fades to a new mouth shape over 0.05 s,
            // and a fresh random interval starts from zero.
            if (lipSyncTime_ < lipSyncElapsedTime_)
            {
                var str = GetNextFacial();
                avatar_.CrossFadeFacialAnimation(str, 1, 0.05f);

                lipSync_ += 1;
                    lipSync_ %= 5;

                lipSyncTime_ = ConstLipSyncTime + UnityEngine.Random.Range(ConstLipSyncRandMin, ConstLipSyncRandMax);
                lipSyncElapsedTime_ = 0f;
            }
        }
    }

    private string GetNextFacial()
    {
        string[] str = {"41_a", "42_i", "44_e"};

        // Redraws until the index differs from the previous one, so two consecutive mouth shapes
        // are never the same.
        while (true)
        {
            var index = UnityEngine.Random.Range(0, str.Length);
            if (index != preLipSyncIndex_)
            {
                lipSync_ = index;
                preLipSyncIndex_ = index;
                break;
            }
        }

        return str[lipSync_];
    }

    #region まばたき用ローカル変数
    public bool WinkEnable { get; set; }

    // 瞬きの時間
    private float winkElapsedTime_ = 0f;

    /// <summary>
    /// Static, so every avatar shares one blink interval (8 s by default).
    /// </summary>
    private static float winkTime_ = 8.0f;

    public static float WinkTime
    {
        get
        {
            return winkTime_;
        }
        set
        {
            winkTime_ = value;
        }
    }

    private string WinkStartMotion = "40_mabataki";
    public string WinkEndMotion = "Idle";
    #endregion

    /// <summary>
    /// まばたき更新処理
    /// </summary>
    /// <param name="index"></param>
    void UpdateWink(int index)
    {
        // Disabling blinking pauses the timer without resetting it. The threshold check still
        // runs, so time already counted can trigger one more blink.
        if (WinkEnable)
        {
            winkElapsedTime_ += Time.deltaTime;
        }

        if (winkTime_ < winkElapsedTime_)
        {
            StartCoroutine(ExecWink());

            winkElapsedTime_ = 0f;
        }
    }

    /// <summary>
    /// まばたき処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ExecWink()
    {
        // Blinks on facial layer 2 and waits one cross-fade length before polling whether the
        // layer is still playing. It then cross-fades to WinkEndMotion.
        avatar_.CrossFadeFacialAnimation(WinkStartMotion, 2, 0.05f);

        yield return new WaitForSeconds(0.05f);

        while (avatar_.IsPlayFaicialAnimation(2))
        {
            yield return null;
        }

        avatar_.CrossFadeFacialAnimation(WinkEndMotion, 2, 0.05f);

        yield return new WaitForSeconds(0.05f);

        yield break;
    }

    #region モーション再生用ローカル変数
    /// <summary>
    /// Each queue gives up at most one entry per EndMotion call that plays a motion.
    /// </summary>
    Queue<int> nextMotionList_ = new Queue<int>();

    Queue<int> nextCameraMotionList_ = new Queue<int>();

    Queue<int> nextFacialMotionList_ = new Queue<int>();

    #endregion

    #region 再生終了通知用

    /// <summary>
    /// モーションキューのモーションが終了したら呼ぶ
    /// </summary>
    public Action EndMotions;

    /// <summary>
    /// モーションキューのモーションが終了したら呼ぶ
    /// </summary>
    public Action EndMotionOfApp;

    /// <summary>
    /// カメラモーションの開始通知を送る
    /// </summary>
    public Action<int, BodyHeightType> StartCameraMotion;

    /// <summary>
    /// 次のモーションの開始通知を送る
    /// </summary>
    public Action<int, int> StartNextMotion;
    #endregion

    /// <summary>
    /// 通常状態で待機するモーションを設定する
    /// </summary>
    /// <param name="index"></param>
    public void SetWaitMotion(int index)
    {
        // Played by EndMotion whenever the body queue is empty.
        defaultWaitMotion_ = index;
    }

    private int defaultWaitMotion_ = 0;

    /// <summary>
    /// モーションを複数設定する
    /// </summary>
    /// <param name="list"></param>
    public void SetNextMotion(List<int> list)
    {
        // Appends to what is already queued without clearing it.
        for (int i = 0; i < list.Count; ++i)
        {
            nextMotionList_.Enqueue(list[i]);
        }
    }

    public void SetNextCameraMotion(List<int> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            nextCameraMotionList_.Enqueue(list[i]);
        }
    }

    public void SetNextFacialMotion(List<int> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            nextFacialMotionList_.Enqueue(list[i]);
        }
    }

    /// <summary>
    /// Returns the live queue, so changes made by callers change what EndMotion plays.
    /// </summary>
    public Queue<int> GetNextCameraMotionList()
    {
        return nextCameraMotionList_;
    }

    public Queue<int> GetNextFacialMotionList()
    {
        return nextFacialMotionList_;
    }

    /// <summary>
    /// モーション再生終了
    /// </summary>
    public void EndMotion(int index)
    {
        int nextMotion = defaultWaitMotion_;

        // Dequeues only outside a blend window. EndMotions fires on the call that takes the last
        // entry.
        if (nextMotionList_.Count > 0 && !IsBlendTime())
        {
            nextMotion = nextMotionList_.Dequeue();

            if (nextMotionList_.Count == 0)
            {
                if (EndMotions != null)
                {
                    EndMotions();
                }
            }
        }

        // 待機モーションかつブレント中でなければ
        if (nextMotion == defaultWaitMotion_ && !IsBlendTime())
        {
            if (EndMotionOfApp != null)
            {
                EndMotionOfApp();
                EndMotionOfApp = null;
            }
        }

        // The avatar played is looked up by index from the singleton manager, not taken from
        // avatar_.
        var avatar = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(index);

        // During a blend window nothing plays and no queue advances. The call is simply dropped.
        if (avatar != null && !IsBlendTime())
        {
            // 再生中のモーションが初期の値と同じ時
            if (nextMotion == 0 && (avatar.avatarParentUtility_.PlayingMotion == 0))
            {
                avatar.avatarParentUtility_.PlayingMotion = nextMotion;
                avatar.PlayCrossFade(nextMotion, 0.01f, 1);

                SetBlendTime(0.01f);
            }
            else
            {
                avatar.avatarParentUtility_.PlayingMotion = nextMotion;
                avatar.PlayCrossFade(nextMotion, 0.5f, 1);

                SetBlendTime(0.5f);
            }

            if (StartNextMotion != null)
            {
                StartNextMotion(index, nextMotion);
            }

            // 次のカメラモーションが入っていたら
            if (nextCameraMotionList_.Count > 0)
            {
                int motion = nextCameraMotionList_.Dequeue();

                if (StartCameraMotion != null)
                {
                    StartCameraMotion(motion, avatar.avatarHeightType_);
                }
            }

            // 表情モーションが入っていたら
            if (nextFacialMotionList_.Count > 0)
            {
                int motion = nextFacialMotionList_.Dequeue();

                avatar.SetSRFacialMotionStart(motion);
            }
        }
    }

    #region ブレンドタイム用ローカル変数
    private float elapsedBlendTime_ = 0f;

    private float blendTime_ = 0f;

    bool blendDisable_ = false;
    #endregion
    /// <summary>
    /// Starts a lock that EndMotion honours until UpdateNextMotion counts past time.
    /// </summary>
    public void SetBlendTime(float time = 0.5f)
    {
        blendTime_ = time;
        elapsedBlendTime_ = 0f;
        blendDisable_ = true;
    }

    public bool IsBlendTime()
    {
        return blendDisable_;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <param name="index"></param>
    public void UpdateNextMotion(int index)
    {
        // blendTime_ of 0 means no timer is running. When the elapsed time passes the limit, the
        // lock is released.
        if (blendTime_ != 0)
        {
            elapsedBlendTime_ += Time.deltaTime;

            if (blendTime_ < elapsedBlendTime_)
            {
                blendTime_ = 0f;
                blendDisable_ = false;
            }
        }
    }
    private List<GameObject> effectList_ = new List<GameObject>();

    public int EffectIndex
    {
        get;
        set;
    }

    public List<GameObject> GetEffectList()
    {
        return effectList_;
    }

    private GameObject effect_ = null;

    public GameObject GetEffectObject()
    {
        return effect_;
    }

    /// <summary>
    /// Moves effectLoader's "lovely" child under the first transform named "head", places it at the
    /// head's origin on this object's layer, and plays its particle system. After the move
    /// effectLoader no longer has that child, so a second call with the same loader finds nothing.
    /// </summary>
    public void StartEffect(GameObject go, GameObject effectLoader)
    {
        Transform t = null;
        var all = go.GetComponentsInChildren<Transform>();

        foreach (var o in all)
        {
            if (o.name == "head")
            {
                t = o;
                break;
            }
        }

        {
            var effectObject = effectLoader.transform.FindChild("lovely").gameObject;

            NGUITools.SetLayer(effectObject, gameObject.layer);

            effectObject.transform.SetParent(t);
            effectObject.transform.localPosition = new Vector3(0f, 0f, 0f);

            {
                var effect = effectObject.GetComponent<ParticleSystem>();
                effect.Play();
            }
        }
    }

    /// <summary>
    /// Finds the named head mesh and the first of its materials that uses the face shader, then
    /// sets _Cheek1 to 0. Reading SkinnedMeshRenderer.materials gives this renderer its own
    /// material instances, so other renderers are unaffected.
    /// </summary>
    public void StartShader(GameObject go, GameObject effectLoader)
    {
        Transform t = null;
        var all = go.GetComponentsInChildren<Transform>();

        foreach (var o in all)
        {
            if (o.name == "SK_chr_001_kokomi_head_mesh")
            {
                t = o;
                break;
            }
        }

        {
            Material material = null;

            var materials = t.GetComponent<SkinnedMeshRenderer>().materials;

            foreach (var m in materials)
            {
                if (m.shader.name == "Custom/CH_ADDMask_Unlit_Face")
                {
                    material = m;
                    break;
                }
            }

            material.SetFloat("_Cheek1", 0f);
        }
    }

    public void StopEffect()
    {
    }
}
