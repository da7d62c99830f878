/*
 * Shows gacha pages that slide horizontally in response to arrow buttons or drags, with a dot
 * indicator for the current page. While dragging, Update moves the container with the pointer;
 * otherwise it eases the container back toward x = 0. On release, a drag slides the page only if
 * it passes a distance or speed threshold. A slide moves the container off one side, jumps it to
 * the opposite side, reports through OnSlideOutRightEnd so the page can change, and then moves it
 * back in. OnSlideInEnd fires when the whole slide finishes, and the isDuringSlideAnimation flag
 * blocks overlapping slides.
 */
using System;
using UnityEngine;
using DG.Tweening;

using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Common.UI.ProgressBar;

namespace Valdezo.Scene.Gacha {

public class SlidingGachaDisplay : MonoBehaviour {
    /// <summary>
    /// Both thresholds use camera world units, measured with ScreenToWorldPoint. The speed
    /// threshold is in world units per second.
    /// </summary>
    const float slideThresholdDragAmount = 0.5f; // スライドを開始する、ドラッグ距離のしきい値
    const float slideThresholdDragSpeed = 1.5f;  // スライドを開始する、ドラッグ速度のしきい値

    [SerializeField] private UIEventTrigger containerTrigger;
    [SerializeField] private UIButton leftBtn;
    [SerializeField] private UIButton rightBtn;

    [SerializeField] private Camera uiCamera;
    [SerializeField] private PageDotView pageDotView;

    private Transform container;

    private float dragStartTime;  // ドラッグ開始時刻
    private float dragStartPositionX;
    private float dragGachaScreenOffsetX;
    private bool isDraggingScreen;
    private bool isDuringSlideAnimation;

    public Action<bool> OnSlideOutRightEnd { get; set; }
    public Action OnSlideInEnd { get; set; }

    public void InitializeDot(int currentDot, int dotCount) {
        pageDotView.Initialize(currentDot, dotCount, 30);
    }

    private void Start() {
        container = containerTrigger.transform;

        // The right arrow calls SlideRight(false), moving content to the left, and the left arrow
        // does the opposite.
        EventDelegate.Set(rightBtn.onClick, () => { SlideRight(false); });
        EventDelegate.Set(leftBtn.onClick, () => { SlideRight(true); });
        EventDelegate.Set(containerTrigger.onPress, OnPointerDownScreen);
        EventDelegate.Set(containerTrigger.onRelease, OnPointerUpScreen);
    }

    private void Update() {
        if (isDraggingScreen) {
            Vector3 containerPos = container.position;
            // Keeps the grab offset recorded on press, so the container does not jump to place its
            // origin under the pointer.
            containerPos.x = uiCamera.ScreenToWorldPoint(Input.mousePosition).x - dragGachaScreenOffsetX;
            container.position = containerPos;
        } else if (!isDuringSlideAnimation) {
            // ドラッグしていないときは中央に戻そうとする
            Vector3 containerPos = container.position;
            // Each frame closes 20% of the remaining gap to x = 0. For example, 1.0 becomes 0.8,
            // then 0.64.
            container.position = Vector3.Lerp(containerPos, new Vector3(0, containerPos.y, containerPos.z), 0.2f);
        }
    }

    public void SetEnabled(bool enable) {
        // Disabling the component stops Update, and the pointer handlers check enabled themselves.
        enabled = enable;
        pageDotView.gameObject.SetActive(enable);
        leftBtn.gameObject.SetActive(enable);
        rightBtn.gameObject.SetActive(enable);
    }

    private void OnPointerDownScreen() {
        if (!enabled) return;

        isDraggingScreen = true;
        dragStartTime = Time.time;
        dragStartPositionX = uiCamera.ScreenToWorldPoint(Input.mousePosition).x;
        // Offset between the pointer and the container at press time. Update subtracts it while
        // dragging.
        dragGachaScreenOffsetX = dragStartPositionX - container.position.x;
    }

    private void OnPointerUpScreen() {
        // Ignores a release that was not preceded by a drag started while enabled.
        if (!enabled || !isDraggingScreen) return;

        isDraggingScreen = false;

        // 離した位置がドラッグ開始位置から一定の距離か、一定の速度を満たせばスライドする
        float nowPositionX = uiCamera.ScreenToWorldPoint(Input.mousePosition).x;
        // ドラッグ開始からの経過時間
        float dragTime = Time.time - dragStartTime;

        // ドラッグした速度
        float drugSpeed = Mathf.Abs(nowPositionX - dragStartPositionX) / dragTime;

        // Either test triggers a slide. A 0.7 drag from 0.2 to 0.9 passes the distance test. A 0.3
        // drag over 0.1 s gives a speed of 3 and passes the speed test. A rightward drag (positive
        // difference) slides right. If the release happens in the same frame as the press,
        // dragTime is 0 and the speed becomes infinite for any nonzero distance.
        if (Mathf.Abs(dragStartPositionX - nowPositionX) >= slideThresholdDragAmount || drugSpeed >= slideThresholdDragSpeed) {
            SlideRight(nowPositionX - dragStartPositionX > 0);
        }
    }

    private void SlideRight(bool willSlideRight) {
        // Slide requests made during an animation are dropped rather than queued.
        if (isDuringSlideAnimation) return;

        MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
        isDuringSlideAnimation = true;

        int slideDirection = willSlideRight ? 1 : -1;

        int valdezoManualWidth = ManualHeightUtility.ValdezoDefaultManualWidth;
        // The sequence first moves out by one manual width in the slide direction over 0.3 s, then
        // back to 0 over 0.3 s with OutCirc easing.
        DG.Tweening.DOTween.Sequence()
            .Append(container.DOLocalMoveX(valdezoManualWidth * slideDirection, 0.3f)
                .OnComplete(() => {
                    // Jumps to the opposite side (-width × direction), so the new page enters from
                    // there. Setting the whole localPosition also resets y and z to 0.
                    container.localPosition = Vector3.left * valdezoManualWidth * slideDirection;
                    if (willSlideRight) {
                        // A rightward slide moves the current dot left, and a leftward slide moves
                        // it right.
                        pageDotView.MoveLeftCurrentDot();
                    } else {
                        pageDotView.MoveRightCurrentDot();
                    }
                    if (OnSlideOutRightEnd != null) {
                        OnSlideOutRightEnd(willSlideRight);
                    }
                })
            )
            .Append(container.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutCirc))
                .OnComplete(() => {
                // This OnComplete belongs to the whole sequence. Clearing the flag here lets
                // Update resume centering and allows the next slide.
                isDuringSlideAnimation = false;
                if (OnSlideInEnd != null) {
                    OnSlideInEnd();
                }
            });
    }
    }  // SlidingGachaDisplay

}  // namespace
