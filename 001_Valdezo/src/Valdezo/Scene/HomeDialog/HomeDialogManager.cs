/*
 * Runs the home screen dialog. It loads a category prefab of displays into a scroll view, slides
 * the window in and out, and switches between displays while keeping CurrentDisplay_ and
 * BeforeDisplay_ current. LoadDisplay opens the first display. ChangeDisplay swaps to another
 * display, either inside the loaded prefab or by loading a new one. DeleteDisplay tears everything
 * down. Each starts a coroutine and updates state only in a callback at its end. During each
 * transition the modal layer sits above the dialog panel, and afterwards it is moved behind the
 * panel or turned off. The parts in commonUIControllerList_ are animated together at every hide
 * and show step.
 */
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.HomeDialog
{
    public class HomeDialogManager : MonoBehaviour
    {
        public const string DIALOG_PATH = "Prefab/HomeDialog/Base/HomeDialog";

        /// <summary>
        /// Parent for instantiated category prefabs, whose anchors are stretched to it.
        /// </summary>
        [SerializeField] private Transform scrollViewTransform_;

        [SerializeField] private HomeDialogAnimationController homeDialogAnimationController_;

        [SerializeField] private UILabel titleTextLabel_;

        private UIPanel cachedDialogPanel_;

        [SerializeField] private UIPanel dialogModalLayer_;

        /// <summary>
        /// 暗転用のスプライト
        /// </summary>
        [SerializeField] private UISprite dialogOverlay_;

        /// <summary>
        /// Parts animated together by ExecCommonUIAnimation, in list order.
        /// </summary>
        [SerializeField] private List<Valdezo.Scene.HomeDialog.CommonUI.AbstractHomeDialogCommonUIController> commonUIControllerList_;

        private readonly string PrefabDirectoryPath = "Prefab/HomeDialog/Displays/";

        /// <summary>
        /// Window X positions for closed and open. Start parks the window at the closed one.
        /// </summary>
        private readonly float HideLocalPosX = -2500f;

        private readonly float ShowLocalPosX = 0f;

        /// <summary>
        /// ダイアログが切り替わる際のアニメーションの長さ
        /// </summary>
        private readonly float Duration = 0.6f;

        /// <summary>
        /// Set by LoadDisplay and cleared by DeleteDisplay at call time, before their coroutines
        /// run.
        /// </summary>
        private bool isShow_;

        public UIPanel CachedDialogPanel_
        {
            get
            {
                // Falls back to GetComponent if read before Awake has cached the panel.
                if (cachedDialogPanel_ == null)
                {
                    cachedDialogPanel_ = GetComponent<UIPanel>();
                }

                return cachedDialogPanel_;
            }
        }

        public ValdezoSceneManagerBase SceneManagerBase_ { get; private set; }

        /// <summary>
        /// Component on the loaded category prefab. LoadDisplay and DeleteDisplay test it against
        /// null to decide whether a prefab is loaded.
        /// </summary>
        public BaseDialogDisplayManager DialogDisplayManager_ { get; private set; }

        /// <summary>
        /// Changed only in transition callbacks, so during a transition it still names the display
        /// being left.
        /// </summary>
        public HomeDialogDisplay CurrentDisplay_ { get; set; }

        public HomeDialogDisplay BeforeDisplay_ { get; set; }

        public bool IsShow
        {
            get
            {
                return this.isShow_;
            }
        }

        public void Awake()
        {
            // Cached here because ActiveModalLayer reads the field directly rather than through
            // CachedDialogPanel_.
            this.cachedDialogPanel_ = this.GetComponent<UIPanel>();
            this.InitParams();

            this.DeactiveModalLayer();
        }

        public void Start()
        {
            this.SceneManagerBase_ = NGUITools.FindInParents<ValdezoSceneManagerBase>(gameObject);
            // Puts the window off screen at X -2500 before the first LoadDisplay slides it in.
            this.homeDialogAnimationController_.MoveHidePosition(HideLocalPosX);
        }

        /// <summary>
        /// 各種パラメータの初期化
        /// </summary>
        private void InitParams()
        {
            this.CurrentDisplay_ = HomeDialogDisplay.None;
            this.BeforeDisplay_ = HomeDialogDisplay.None;
        }

        /// <summary>
        /// ホーム画面ダイアログ内に画面のロードを行う
        /// </summary>
        /// <param name="target">ロードするダイアログの種類</param>
        /// <param name="action">ダイアログロード直後に行う処理</param>
        public bool LoadDisplay(HomeDialogDisplay target, Action action, params SpesialProcessInTargetDisplay[] actionType)
        {
            this.isShow_ = true;
            if (this.DialogDisplayManager_ != null)
            {
                // A loaded prefab means a dialog is already open, so the call returns false and
                // starts nothing.
                return false;
            }

            // Front keeps the modal layer above the dialog while loading; the callback moves it
            // behind.
            this.ActiveModalLayer(ModalLayerState.Front);

            StartCoroutine(
                LoadDisplayProcessing(
                    target,
                    actionType,
                    () =>
                    {
                        this.CurrentDisplay_ = target;
                        this.ActiveModalLayer(ModalLayerState.Back);

                        if (null != action)
                        {
                            action();
                        }
                    }
                )
            );

            return true;
        }

        /// <summary>
        /// ロードしているダイアログの削除
        /// </summary>
        public bool DeleteDisplay(Action action)
        {
            this.isShow_ = false;
            if (this.DialogDisplayManager_ == null)
            {
                // With nothing loaded it returns false and neither animates nor runs action.
                return false;
            }

            this.ActiveModalLayer(ModalLayerState.Front);

            StartCoroutine(
                DeleteDisplayProcessing(
                    () =>
                    {
                        // Both display fields return to None so a later LoadDisplay starts clean.
                        this.InitParams();

                        this.DeactiveModalLayer();

                        if (null != action)
                        {
                            action();
                        }
                    }
                )
            );
            return true;
        }

        public void DeleteMainManager()
        {
            Destroy(this.gameObject);
        }

        private void OnDestroy()
        {
            // Nothing is cleared when no CommonUIManager instance exists.
            if (!CommonUIManager.ExistInstance)
            {
                return;
            }
            CommonUIManager.Instance_.MenuDialogController_.ClearInstance();
        }
        #region ボタン操作

        /// <summary>
        /// ダイアログを閉じるボタン
        /// </summary>
        public void OnCloseButton()
        {
            // DeleteDisplayProcessing plays this same sound again only while the back key is being
            // processed.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);

            this.DeleteDisplay(
                () =>
                {
                    // The manager destroys its own GameObject only after the close animation and
                    // teardown have finished.
                    this.DeleteMainManager();
                }
            );
        }

        #endregion
        #region ダイアログの切り替え

        /// <summary>
        /// カテゴリごとのダイアログの切り替え
        /// </summary>
        public void ChangeDisplay(HomeDialogDisplay targetDisplay, params SpesialProcessInTargetDisplay[] actionTypeArray)
        {
            // Selecting the display already shown does nothing, not even raising the modal layer.
            if (this.CurrentDisplay_ == targetDisplay)
            {
                return;
            }

            this.ActiveModalLayer(ModalLayerState.Front);

            // Display切り替え
            if (this.IsSameCategoryDisplay(this.CurrentDisplay_, targetDisplay))
            {
                // カテゴリが同じだった場合
                StartCoroutine(
                    ChangeSameCategoryDisplay(
                        this.CurrentDisplay_,
                        targetDisplay,
                        actionTypeArray,
                        () =>
                        {
                            // BeforeDisplay_ is recorded only here, once the swap has finished.
                            this.BeforeDisplay_ = this.CurrentDisplay_;
                            this.CurrentDisplay_ = targetDisplay;

                            this.ActiveModalLayer(ModalLayerState.Back);
                        }
                    )
                );
            }
            else
            {
                // カテゴリが違った場合
                StartCoroutine(
                    ChangeDifferentCategoryDisplay(this.CurrentDisplay_,
                        targetDisplay,
                        actionTypeArray,
                        () =>
                        {
                            this.BeforeDisplay_ = this.CurrentDisplay_;
                            this.CurrentDisplay_ = targetDisplay;

                            this.ActiveModalLayer(ModalLayerState.Back);
                        }
                    )
                );
            }
        }

        /// <summary>
        /// 二つのディスプレイのカテゴリが同じかどうかを返す
        /// </summary>
        private bool IsSameCategoryDisplay(HomeDialogDisplay current, HomeDialogDisplay target)
        {
            // Two displays that both map to HomeDialogCategory.None also count as the same
            // category.
            return this.GetCategoryByDisplay(current) == this.GetCategoryByDisplay(target);
        }

        private IEnumerator LoadDisplayProcessing(HomeDialogDisplay target, SpesialProcessInTargetDisplay[] actionTypeArray, Action animationCallback)
        {
            HomeDialogCategory category = this.GetCategoryByDisplay(target);
            // The path is the displays directory plus the category's prefab name. The coroutine
            // polls each frame until the asynchronous load finishes.
            ResourceRequest prefabLoad = Resources.LoadAsync(this.PrefabDirectoryPath + this.GetCategoryPrefabName(category));
            while (!prefabLoad.isDone)
            {
                yield return null;
            }

            // 生成
            GameObject newDisplayObject = Instantiate(prefabLoad.asset, Vector3.zero, Quaternion.identity) as GameObject;
            newDisplayObject.transform.parent = this.scrollViewTransform_;
            // アンカーの位置調整
            this.SetPrefabAnchor(newDisplayObject);

            // Assigned here, partway through, so from this point LoadDisplay's null check already
            // sees a loaded prefab.
            this.DialogDisplayManager_ = newDisplayObject.GetComponent<BaseDialogDisplayManager>();

            // 共通パーツのセットアップ
            this.SetTitleLabel(target);

            // 表示する画面(Display)のセットアップ
            AbstractDialogDisplay targetDisplay = this.DialogDisplayManager_.GetDialogDisplay(target);
            // The display's own setup runs before it is activated and before any common UI is
            // shown.
            yield return StartCoroutine(targetDisplay.OnActiveStart(actionTypeArray));

            targetDisplay.SetActive(true);

            this.OverlayFadeIn();

            Tweener showWindowTweener = this.DrawWindowAnimation(true);
            // current is null, so every part uses its first-show animation.
            this.ExecCommonUIAnimation(CommonUIState.Show, null, targetDisplay);

            yield return StartCoroutine(targetDisplay.OnActiveComplete());

            // Waits for the slide-in only if it is still running; the 0.6 s slide may already be
            // over after OnActiveComplete.
            if (showWindowTweener != null && showWindowTweener.IsPlaying())
            {
                yield return showWindowTweener.WaitForCompletion();
            }

            // Releases assets that are no longer referenced before the load is reported as
            // finished.
            AsyncOperation ao = Resources.UnloadUnusedAssets();
            while (!ao.isDone)
            {
                yield return null;
            }

            animationCallback();
        }

        private IEnumerator DeleteDisplayProcessing(Action animationCallback)
        {
            this.OverlayFadeOut();

            // The close sound plays only while GameManager reports that the back key is being
            // processed.
            if (GameManager.Instance_.IsInProcessBackKey)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            }

            Tweener hideTweener = this.DrawWindowAnimation(false);

            // The window slides out fully before the display and the common parts are hidden.
            if ( hideTweener != null && hideTweener.IsPlaying())
            {
                yield return hideTweener.WaitForCompletion();
            }

            AbstractDialogDisplay currentDisplay = this.DialogDisplayManager_.GetDialogDisplay(this.CurrentDisplay_);
            // target is null, so each part uses its last-hide animation.
            this.ExecCommonUIAnimation(CommonUIState.Hide, currentDisplay, null);
            yield return StartCoroutine(currentDisplay.OnDeactiveStart());
            currentDisplay.SetActive(false);

            yield return StartCoroutine(currentDisplay.OnDeactiveComplete());
            // Destroys the whole prefab without clearing the field. Once Unity completes the
            // destruction, the field compares equal to null, and LoadDisplay can open again.
            Destroy(this.DialogDisplayManager_.gameObject);

            animationCallback();
        }

        /// <summary>
        /// 開閉時のダイアログ用アニメーション
        /// </summary>
        private Tweener DrawWindowAnimation(bool isOpen)
        {
            if (isOpen)
            {
                // Open slides to X 0 and close slides to X -2500, each over 0.6 s with InOutQuad.
                // The tween is returned so callers can wait for it.
                return this.homeDialogAnimationController_.MoveAnimation(this.ShowLocalPosX, Duration, Ease.InOutQuad);
            }
            else
            {
                return this.homeDialogAnimationController_.MoveAnimation(this.HideLocalPosX, Duration, Ease.InOutQuad);
            }
        }

        /// <summary>
        /// ダイアログを開いたときの暗転用のフェードインの処理
        /// </summary>
        private void OverlayFadeIn()
        {
            // Fades the overlay sprite to opaque black over 0.3 s; nothing waits for it.
            DOTween.To(
                () => {
                    return this.dialogOverlay_.color;
                },
                (Color color) => {
                    this.dialogOverlay_.color = color;
                },
                Color.black,
                0.3f
            );
        }

        /// <summary>
        /// ダイアログを閉じたときの暗転用のフェードアウトの処理
        /// </summary>
        private void OverlayFadeOut()
        {
            // Fades to fully transparent over 0.3 s while the window slides out.
            DOTween.To(
                () => {
                    return this.dialogOverlay_.color;
                },
                (Color color) => {
                    this.dialogOverlay_.color = color;
                },
                Color.clear,
                0.3f
            );
        }

        /// <summary>
        /// 互いにカテゴリが同じだった時に使われるダイアログの切り替え
        /// </summary>
        private IEnumerator ChangeSameCategoryDisplay(HomeDialogDisplay current, HomeDialogDisplay target, SpesialProcessInTargetDisplay[] actionTypeArray, Action action)
        {
            // 今開いているカテゴリのディスプレイを取得
            AbstractDialogDisplay currentDisplay = this.DialogDisplayManager_.GetDialogDisplay(current);
            // 変わるディスプレイを取得
            AbstractDialogDisplay targetDisplay = this.DialogDisplayManager_.GetDialogDisplay(target);

            // CommonUIアニメーション
            this.ExecCommonUIAnimation(CommonUIState.Hide, currentDisplay, targetDisplay);

            // アニメーション(無効化)
            yield return StartCoroutine(currentDisplay.OnDeactiveStart());
            // Both displays come from the prefab that is already loaded, so nothing is loaded or
            // destroyed. The current display is deactivated completely before the target's setup
            // starts.
            currentDisplay.SetActive(false);
            yield return StartCoroutine(currentDisplay.OnDeactiveComplete());

            // 共通パーツのセットアップ
            this.SetTitleLabel(target);

            // 切り替え先のディスプレイ(Display)のセットアップ
            yield return StartCoroutine(targetDisplay.OnActiveStart(actionTypeArray));
            targetDisplay.SetActive(true);

            // CommonUIアニメーション
            this.ExecCommonUIAnimation(CommonUIState.Show, currentDisplay, targetDisplay);

            yield return StartCoroutine(targetDisplay.OnActiveComplete());

            // 切り替え処理終了後に呼び出す関数郡
            action();
        }

        /// <summary>
        /// 互いにカテゴリが違ったときに使われるダイアログの切り替え
        /// </summary>
        private IEnumerator ChangeDifferentCategoryDisplay(HomeDialogDisplay current, HomeDialogDisplay target, SpesialProcessInTargetDisplay[] actionTypeArray, Action action)
        {
            // Loads the target category's prefab next to the current one; both exist until the
            // swap finishes.
            HomeDialogCategory category = this.GetCategoryByDisplay(target);
            ResourceRequest prefabLoad = Resources.LoadAsync(this.PrefabDirectoryPath + this.GetCategoryPrefabName(category));
            while (!prefabLoad.isDone)
            {
                yield return null;
            }

            // 生成
            GameObject newDisplayObject = Instantiate(prefabLoad.asset, Vector3.zero, Quaternion.identity) as GameObject;
            newDisplayObject.transform.parent = this.scrollViewTransform_;
            // アンカーの位置調整
            this.SetPrefabAnchor(newDisplayObject);

            // Kept in a local until the end, so the old manager stays in the field for finding and
            // hiding the current display.
            BaseDialogDisplayManager targetDialogDisplayManager = newDisplayObject.GetComponent<BaseDialogDisplayManager>();

            // 今開いているカテゴリのディスプレイを取得
            AbstractDialogDisplay currentDisplay = this.DialogDisplayManager_.GetDialogDisplay(current);
            // 変わるディスプレイを取得
            AbstractDialogDisplay targetDisplay = targetDialogDisplayManager.GetDialogDisplay(target);

            // CommonUIアニメーション
            this.ExecCommonUIAnimation(CommonUIState.Hide, currentDisplay, targetDisplay);

            // アニメーション(無効化)
            yield return StartCoroutine(currentDisplay.OnDeactiveStart());
            currentDisplay.SetActive(false);
            yield return StartCoroutine(currentDisplay.OnDeactiveComplete());

            // 共通パーツのセットアップ
            this.SetTitleLabel(target);

            // 切り替え先のディスプレイ(Display)のセットアップ
            yield return StartCoroutine(targetDisplay.OnActiveStart(actionTypeArray));
            targetDisplay.SetActive(true);

            // CommonUIアニメーション
            this.ExecCommonUIAnimation(CommonUIState.Show, currentDisplay, targetDisplay);

            yield return StartCoroutine(targetDisplay.OnActiveComplete());

            // The old prefab is destroyed only after the new display has finished activating, and
            // then the field switches to the new manager.
            Destroy(this.DialogDisplayManager_.gameObject);
            this.DialogDisplayManager_ = targetDialogDisplayManager;

            AsyncOperation ao = Resources.UnloadUnusedAssets();
            while (!ao.isDone)
            {
                yield return null;
            }

            // カテゴリが違った場合の切り替え処理終了後に呼び出す関数郡
            action();
        }
        #endregion

        public void DeactiveModalLayer()
        {
            Utility.Utility.DeactiveObject(this.dialogModalLayer_.cachedGameObject);
        }

        public void ActiveModalLayer(ModalLayerState state)
        {
            Utility.Utility.ActiveObject(this.dialogModalLayer_.cachedGameObject);

            // For example, a panel depth of 5 gives 15 for Front, above the dialog, and 4 for
            // Back, behind it.
            int depth = this.cachedDialogPanel_.depth;

            switch (state)
            {
                case ModalLayerState.Back:
                    depth -= 1;
                    break;
                case ModalLayerState.Front:
                    depth += 10;
                    break;
                default:
                    break;
            }

            this.dialogModalLayer_.depth = depth;
        }

        /// <summary>
        /// タイトル部分の文言をセットする関数
        /// </summary>
        private void SetTitleLabel(HomeDialogDisplay display)
        {
            string titleName = this.GetTitleName(display);

            // Displays without a title in GetTitleName end up with an empty label on either
            // branch.
            if (titleName.IsNullOrWhiteSpace())
            {
                this.titleTextLabel_.text = string.Empty;
                return;
            }

            this.titleTextLabel_.text = titleName;
        }

        private enum CommonUIState
        {
            Hide,
            Show,
        }

        private Tweener ExecCommonUIAnimation(CommonUIState state, AbstractDialogDisplay current, AbstractDialogDisplay target)
        {
            Tweener maxDurationTweener = null;

            // Each part receives its own DelayTimeShow_, so a part with a longer delay starts
            // after parts left at 0.
            foreach (Valdezo.Scene.HomeDialog.CommonUI.AbstractHomeDialogCommonUIController to in this.commonUIControllerList_)
            {
                Tweener tweener = null;
                switch (state)
                {
                    case CommonUIState.Show:
                        if (current == null)
                        {
                            tweener = to.ExecFirstShowAnimation(target, to.DelayTimeShow_);
                        }
                        else
                        {
                            tweener = to.ExecShowAnimation(current, target, to.DelayTimeShow_);
                        }
                        break;
                    case CommonUIState.Hide:
                        if (target == null)
                        {
                            tweener = to.ExecLastHideAnimation(current);
                        }
                        else
                        {
                            tweener = to.ExecHideAnimation(current, target);
                        }
                        break;
                    default:
                        break;
                }

                // Parts that animate nothing return null and are left out of the comparison.
                if (tweener == null)
                {
                    continue;
                }

                if (maxDurationTweener == null)
                {
                    maxDurationTweener = tweener;
                    continue;
                }

                // もし今比較されているものがmaxDurationよりも長かった場合
                // maxDurationと入れ替える
                if (tweener.Duration(true) > maxDurationTweener.Duration(true))
                {
                    // The comparison is strict, so among tweens of equal length the earliest in
                    // the list is kept; for example, two 0.5 s tweens leave the first one.
                    maxDurationTweener = tweener;
                }
            }

            return maxDurationTweener;
        }

        /// <summary>
        /// スクロールビュー配下に生成されるプレハブのアンカーを調整させる
        /// </summary>
        private void SetPrefabAnchor(GameObject targetGameObject)
        {
            UIWidget widget = targetGameObject.GetComponent<UIWidget>();

            // All four edges are pinned to the scroll view with zero offset, so the prefab fills
            // it.
            widget.leftAnchor.target = this.scrollViewTransform_;
            widget.leftAnchor.absolute = 0;
            widget.rightAnchor.target = this.scrollViewTransform_;
            widget.rightAnchor.absolute = 0;
            widget.topAnchor.target = this.scrollViewTransform_;
            widget.topAnchor.absolute = 0;
            widget.bottomAnchor.target = this.scrollViewTransform_;
            widget.bottomAnchor.absolute = 0;

            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // here.
            targetGameObject.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// カテゴリディスプレイのプレハブの名前を返す
        /// </summary>
        private string GetCategoryPrefabName(HomeDialogCategory category)
        {
            // Only OtherMenu and Settings have prefab names; any other category yields
            // string.Empty.
            switch (category)
            {
                case HomeDialogCategory.OtherMenu:
                    return "OtherMenuDisplay";
                case HomeDialogCategory.Settings:
                    return "SettingsDisplay";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only OtherMenuTop and SettingsTop map to a category; every other display, None included,
        /// gives HomeDialogCategory.None.
        /// </summary>
        public HomeDialogCategory GetCategoryByDisplay(HomeDialogDisplay display)
        {
            switch (display)
            {
                case HomeDialogDisplay.OtherMenuTop:
                    {
                        return HomeDialogCategory.OtherMenu;
                    }
                case HomeDialogDisplay.SettingsTop:
                    {
                        return HomeDialogCategory.Settings;
                    }
                default:
                    break;
            }

            return HomeDialogCategory.None;
        }

        private string GetTitleName(HomeDialogDisplay display)
        {
            // Titles exist only for the two top displays; all others return string.Empty.
            switch (display)
            {
                case HomeDialogDisplay.OtherMenuTop:
                    {
                        return "その他";
                    }
                case HomeDialogDisplay.SettingsTop:
                    {
                        return "各種設定";
                    }
                default:
                    break;
            }

            return string.Empty;
        }
    }
}
