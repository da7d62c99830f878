/*
 * Collects static helpers and extension methods for null checks, GameObject activation, null-safe
 * delegate calls, int/bool conversion, bounds-checked list access, NGUI anchoring, texture sizing
 * and web view insets. A second group reads DataManager state to assemble the in-game card list
 * (seven deck slots plus one guest inserted at index 4) and the image paths derived from it.
 * Further helpers filter login animations by viewing history and game time, and decide whether
 * asset files need handling by comparing local files against two hash lists. The rest gate post
 * effects on the option setting and device tables. ToggleInfoObject carries the category and
 * number found by GetToggleInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Scene;

namespace Valdezo.Utility
{
    /// <summary>
    /// Pairs a manager's Category_ with the number of the toggle whose button matched;
    /// GetToggleInfo is its only builder here.
    /// </summary>
    public class ToggleInfoObject<Category> where Category : IConvertible
    {
        public Category Category_;
        public int Number_;
        public ToggleInfoObject(Category category, int number)
        {
            Category_ = category;
            Number_ = number;
        }
    }

    public static class Utility
    {

        public static bool AllNull(params object[] objects)
        {
            // An empty argument list returns true, because All over no elements is true; AnyNull
            // returns false for the same input.
            return objects.All(c => c == null);
        }

        public static bool AnyNull(params object[] objects)
        {
            return objects.Any(c => c == null);
        }

        /// <summary>
        /// RGBの配列をそれぞれ渡してColorに変換する
        /// </summary>
        /// <param name="r">赤</param>
        /// <param name="g">緑</param>
        /// <param name="b">青</param>
        /// <param name="a">αの値 ※規定値は255</param>
        /// <returns>UnityEngine.Color型で返します</returns>
        public static Color ConvertColor(int r, int g, int b, int a = 255)
        {
            // Each channel is divided by 255 to reach Unity's 0..1 range. Example: (255, 128, 0)
            // gives (1, about 0.502, 0, 1).
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        /// <summary>
        /// 極力GameObjectを直で触らないようにする
        /// </summary>
        public static void ActiveObject(this GameObject obj)
        {
            // SetActive is only called when the state would actually change.
            if (obj.activeSelf)
                return;
            obj.SetActive(true);
        }

        public static void DeactiveObject(this GameObject obj)
        {
            if (!obj.activeSelf)
                return;
            obj.SetActive(false);
        }

        public static void ActiveObject(this GameObject[] obj)
        {
            // Null elements are skipped, but the array itself must not be null.
            foreach (GameObject g in obj)
            {
                if (g == null)
                    continue;
                if (g.activeSelf)
                    continue;
                g.SetActive(true);
            }
        }

        public static void DeactiveObject(this GameObject[] obj)
        {
            foreach (GameObject g in obj)
            {
                if (g == null)
                    continue;
                if (!g.activeSelf)
                    continue;
                g.SetActive(false);
            }
        }

        public static void ActiveObject(this List<GameObject> obj)
        {
            // Same rule as the array versions: null entries are skipped and unchanged objects are
            // not touched.
            foreach (GameObject g in obj)
            {
                if (g == null)
                    continue;
                if (g.activeSelf)
                    continue;
                g.SetActive(true);
            }
        }

        public static void DeactiveObject(this List<GameObject> obj)
        {
            foreach (GameObject g in obj)
            {
                if (g == null)
                    continue;
                if (!g.activeSelf)
                    continue;
                g.SetActive(false);
            }
        }

        public static void ExecuteAction(this System.Action action, bool onceCalled = false)
        {
            // A null delegate is skipped, so callers can fire optional callbacks without checking
            // them first.
            if (action == null) return;
            action();
            if (onceCalled)
                action = null;
        }

        public static void ExecuteAction<Type>(this Action<Type> action, Type type, bool onceCalled = false)
        {
            if (action == null) return;
            action(type);
            if (onceCalled)
                action = null;
        }

        public static void ExecuteAction<Type, Type2>(this Action<Type, Type2> action, Type type, Type2 type2, bool onceCalled = false)
        {
            if (action == null) return;
            action(type, type2);
            if (onceCalled)
                action = null;
        }

        /// <summary>
        /// 含まれる値によってboolに変換します。 0 = false, 1 = true
        /// </summary>
        public static bool ConvertBool(this int value)
        {
            // Example: 2 logs an error and returns true, and -1 logs an error and returns false.
            if (value == 0)
            {
                return false;
            }
            else if (value == 1)
            {
                return true;
            }
            else if (value > 1)
            {
                Debug.Log.Error("Utility.ConvertBool : (" + value + " > 1=True )のため強制的にTrueに変換。");
                return true;
            }

            Debug.Log.Error("Utility.ConvertBool : (" + value + " < 0=false)のため強制的にfalseに変換。");
            return false;
        }

        /// <summary>
        /// 含まれている値によってintに変換します。 true = 1, fasle = 0
        /// </summary>
        public static int ConvertInt(this bool boolean)
        {
            return ((boolean) ? 1 : 0);
        }
        
        /// <summary>
        /// 入れている情報にSerchListのCtegoryからそれぞれの値を見ていき
        /// 一致しているものを返します。
        /// </summary>
        public static ToggleInfoObject<Category> GetToggleInfo<Category>(this List<ToggleSettingsManager<Category>> list, UIButton button) where Category : IConvertible
        {

            ToggleInfoObject<Category> return_ = null;

            // Returns the first non-null manager, in list order, that owns the button, or null
            // when none does.
            foreach (ToggleSettingsManager<Category> manager in list)
            {

                if (manager == null)
                    continue;

                int? number = manager.GetToggleNumberFromButton(button);

                if (number == null)
                    continue;

                return_ = new ToggleInfoObject<Category>(manager.Category_, (int)number);
                break;
            }

            return return_;
        }

        /// <summary>
        /// コールバックを指定出来る型
        /// </summary>
        /// <param name="tweener">DOTween.ToSet()で取得した型の値を入れてください</param>
        /// <param name="callback">Tween完了時に呼びたい関数</param>
        public static DG.Tweening.Tweener CompletedMethod(this DG.Tweening.Tweener tweener, DG.Tweening.Core.TweenCallback callback)
        {

            // A null callback returns the tweener unchanged instead of registering an OnComplete.
            if (callback == null)
            {
                return tweener;
            }
            else
            {
                return tweener.OnComplete(callback);
            }

        }

        /// <summary>
        /// UIPanelのSetAnchorをラップしたメソッド
        /// </summary>
        /// <param name="panel">変更を加えたいUIPanel</param>
        /// <param name="targetPanel">
        /// 基準にしたいUIPanelを渡してください。
        /// 但し引数のpanelよりUIRootに近いチェックがされます。
        /// </param>
        /// <param name="left">左 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="right">右 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="bottom">下 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        /// <param name="top">上 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        public static void SetPanelAnchor(this UIPanel panel, UIPanel targetPanel, int left, int right, int bottom, int top)
        {

            // Only the target is checked here; a null panel is caught by the Transform overload.
            if (targetPanel == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetPanelAnchor() ”targetPanel”");
                return;
            }

            SetPanelAnchor(panel, targetPanel.cachedTransform, left, right, bottom, top);
        }

        /// <summary>
        /// UIPanelのSetAnchorをラップしたメソッド
        /// </summary>
        /// <param name="panel">変更を加えたいUIPanel</param>
        /// <param name="targetPanel">
        /// 基準にしたいTransformを渡してください。
        /// 但し引数のpanelよりUIRootに近いチェックがされます。
        /// </param>
        /// <param name="left">左 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="right">右 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="bottom">下 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        /// <param name="top">上 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        public static void SetPanelAnchor(this UIPanel panel, Transform targetTransform, int left, int right, int bottom, int top)
        {

            if (panel == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetPanelAnchor() ”panel”");
                return;
            }
            if (targetTransform == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetPanelAnchor() ”targetTransform”");
                return;
            }

            // All four sides follow the same transform, each offset by its own absolute value.
            panel.leftAnchor.target = targetTransform;
            panel.rightAnchor.target = targetTransform;
            panel.topAnchor.target = targetTransform;
            panel.bottomAnchor.target = targetTransform;

            panel.leftAnchor.absolute = left;
            panel.rightAnchor.absolute = right;
            panel.bottomAnchor.absolute = bottom;
            panel.topAnchor.absolute = top;

            // ResetAnchors followed by UpdateAnchors applies the new targets and offsets now
            // instead of waiting for a later update.
            panel.ResetAnchors();
            panel.UpdateAnchors();
        }

        /// <summary>
        /// UIWidgetのSetAnchorをラップしたメソッド
        /// </summary>
        /// <param name="widget">変更を加えたいUIWidget</param>
        /// <param name="targetPanel">
        /// 基準にしたいUIPanelを渡してください。
        /// 但し引数のwidgetよりUIRootに近いチェックがされます。
        /// </param>
        /// <param name="left">左 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="right">右 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="bottom">下 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        /// <param name="top">上 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        public static void SetWidgetAnchor(this UIWidget widget, UIPanel targetPanel, int left, int right, int bottom, int top)
        {

            if (targetPanel == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetWidgetAnchor() ”targetPanel”");
                return;
            }

            SetWidgetAnchor(widget, targetPanel.cachedTransform, left, right, bottom, top);
        }

        /// <summary>
        /// UIWidgetのSetAnchorをラップしたメソッド
        /// </summary>
        /// <param name="widget">変更を加えたいUIWidget</param>
        /// <param name="targetPanel">
        /// 基準にしたいTransformを渡してください。
        /// 但し引数のwidgetよりUIRootに近いチェックがされます。
        /// </param>
        /// <param name="left">左 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="right">右 のサイズ 0を基準に左にマイナス値、右方向にプラス値</param>
        /// <param name="bottom">下 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        /// <param name="top">上 のサイズ 0を基準に下にマイナス値、上方向にプラス値</param>
        public static void SetWidgetAnchor(this UIWidget widget, Transform targetTransform, int left, int right, int bottom, int top)
        {

            if (widget == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetWidgetAnchor() ”widget”");
                return;
            }
            if (targetTransform == null)
            {
                Debug.Log.Error("Not set to an instance: Utility.cs SetWidgetAnchor() ”targetTransform”");
                return;
            }

            widget.leftAnchor.target = targetTransform;
            widget.rightAnchor.target = targetTransform;
            widget.topAnchor.target = targetTransform;
            widget.bottomAnchor.target = targetTransform;

            widget.leftAnchor.absolute = left;
            widget.rightAnchor.absolute = right;
            widget.bottomAnchor.absolute = bottom;
            widget.topAnchor.absolute = top;

            // Widgets get the same effect from the combined ResetAndUpdateAnchors call.
            widget.ResetAndUpdateAnchors();
        }

        /// <summary>
        /// ジェネリクスに対応した修飾メソッド、指定された配列番号に何も無かったらnullで返す
        /// </summary>
        public static Type FindByOrder<Type>(this List<Type> list, int order) where Type : class
        {

            // A null list, a negative order or an order of Count or more gives null. Example: with
            // 3 items, order 2 returns the last item and order 3 returns null.
            if (list != null && list.Count > order && order >= 0)
            {
                return list[order];
            }

            return null;
        }

        /// <summary>
        /// ジェネリクスに対応した修飾メソッド、指定された配列番号に何も無かったらnullで返す
        /// </summary>
        public static Type FindByOrder<Type>(this Type[] array, int order) where Type : class
        {

            if (array != null && array.Length > order && order >= 0)
            {
                return array[order];
            }

            return null;
        }

        /// <summary>
        /// 値型に対応
        /// 指定された配列番号に値があったらtrueなかったらfalseを返却
        /// </summary>
        public static bool SearchByOrder<Type>(this List<Type> list, int order) where Type : struct
        {

            // Only checks that the index is in range; the element's value is never read.
            if (list != null && list.Count > order && order >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 値型に対応
        /// 指定された配列番号に値があったらtrueなかったらfalseを返却
        /// </summary>
        public static bool SearchByOrder<Type>(this Type[] array, int order) where Type : struct
        {

            if (array != null && array.Length > order && order >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Listをクローンするメソッド、設定に流した対象を拡張していくように組んである
        /// </summary>
        /// <typeparam name="T">クローンの対象の型</typeparam>
        /// <param name="list"></param>
        /// <param name="ifListIsNullWillNew">もし対象の値がnullだったら新しく作る</param>
        /// <returns></returns>
        public static List<T> CloneList<T>(this List<T> list, bool ifListIsNullWillNew = false)
        {

            if (list == null)
            {
                if (ifListIsNullWillNew)
                {
                    return new List<T>();
                }

                return null;
            }
            else
            {
                // The copy holds the same elements, and reference-type items are shared rather
                // than copied.
                return new List<T>(list);
            }
        }

        /// <summary>
        /// リストにeventDelegateが無かった場合だけにしか追加しないようにする
        /// </summary>
        public static void AddEventDelegateOnce(this List<EventDelegate> list, EventDelegate eventDelegate)
        {
            if (list == null)
            {
                return;
            }
            //0or0以下だったら追加作業をする
            if (list.Count > 0)
                return;
            // A non-empty list keeps its handlers even when eventDelegate differs from all of
            // them.
            list.Add(eventDelegate);
        }

        /// <summary>
        /// eventDelegateがあったら上書きして無かったら追加する
        /// </summary>
        public static void AddEventDelegateEveryNew(this List<EventDelegate> list, EventDelegate eventDelegate)
        {
            // The caller's list is cleared and then holds only the given delegate.
            if (list == null)
                return;
            list.Clear();
            list.Add(eventDelegate);
        }

        /// <summary>
        /// UITextureの大きさをピクセルサイズではなく、サイズぴったりに設定してくれるメソッド。
        /// デフォルトだとUnityEditorのピクセルサイズ指定だと2倍の大きさで設定しないと
        /// 画像通りのサイズにはなってくれないので、その部分を修正する。
        /// </summary>
        /// <param name="texture">textureに使用する対象を設定してください</param>
        /// <param name="scale">widthで与えるサイズの倍率を設定して下さい</param>
        /// <param name="pivot">アンカーは左下で、あってます True?</param>
        public static void SetScale(this UITexture texture, float scaleX, float scaleY, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
        {

            Texture mainTexture = texture.mainTexture;
            // Without a main texture there is no size to scale from, so the widget is left
            // unchanged.
            if (mainTexture == null)
            {
                return;
            }

            int picWidth = (int)(mainTexture.width * scaleX);
            int picHeight = (int)(mainTexture.height * scaleY);

            // Sizes are truncated to int and then rounded up to even. Example: 33 at scale 1.5
            // gives 49.5, then 49, then 50, and 101 at scale 1 becomes 102.
            if ((picWidth & 1) == 1)
            {
                picWidth++;
            }
            if ((picHeight & 1) == 1)
            {
                picHeight++;
            }

            // The offset uses the scaled rect size and defaults to a centre pivot when no
            // case matches.
            float x = -picWidth * 0.5f;
            float y = -picHeight * 0.5f;

            // Example: TopRight with a 100 by 60 rect passes x = -100 and y = -60 to SetRect, and
            // BottomLeft passes 0 and 0.
            switch (pivot)
            {
                case UIWidget.Pivot.Bottom:
                    x = -picWidth * 0.5f;
                    y = 0;
                    break;
                case UIWidget.Pivot.BottomLeft:
                    x = 0;
                    y = 0;
                    break;
                case UIWidget.Pivot.BottomRight:
                    x = -picWidth;
                    y = 0;
                    break;
                case UIWidget.Pivot.Left:
                    x = 0;
                    y = -picHeight * 0.5f;
                    break;
                case UIWidget.Pivot.Right:
                    x = -picWidth;
                    y = -picHeight * 0.5f;
                    break;
                case UIWidget.Pivot.Top:
                    x = -picWidth * 0.5f;
                    y = -picHeight;
                    break;
                case UIWidget.Pivot.TopLeft:
                    x = 0;
                    y = -picHeight;
                    break;
                case UIWidget.Pivot.TopRight:
                    x = -picWidth;
                    y = -picHeight;
                    break;
            }

            texture.SetRect(x, y, picWidth, picHeight);
        }

        /// <summary>
        /// WebViewObjectを指定したScreenWidthの0～1の範囲で表示するように調整する
        /// 
        /// </summary>
        /// <param name="webViewObject"></param>
        /// <param name="insetRightScale">画面によってはWebViewのWidthは全部の画面に対応していないので</param>
        public static void FitWebViewToScreen(this UniWebView webViewObject, float insetRightScale)
        {

            // A null web view is logged and left alone.
            if (webViewObject == null)
            {
                if (webViewObject == null)
                {
                    Debug.Log.Error("FitWebViewToWidget : WebViewObject is null");
                }
                return;
            }
            // Out-of-range values are logged but still used after clamping to 0..1.
            if (1f < insetRightScale || 0f > insetRightScale)
            {
                Debug.Log.Error("不正なinsetRightScelaが渡されてきています。 : " + insetRightScale);
            }

            insetRightScale = Mathf.Clamp(insetRightScale, 0f, 1f);

            // Ratio of the real screen width to ManualHeightUtility.ValdezoDefaultManualWidth.
            float width_scale = (float)Screen.width / (float)NGUIExtendTools.ManualHeightUtility.ValdezoDefaultManualWidth;  //UIRootのスケール

            //webviewで表示する領域のwidth x 割合でscale外れのwidthを出す
            float pix_webview_width = (float)302 * 6 * insetRightScale;

            //ここでscalePanelWidthを求めることでscale外れのwidthが割合で出る
            float pix_scale_width = (pix_webview_width * width_scale);

            //画面全体のwidthからscale外れのwidthを引いて、それをwebviewのwidthに反映する。
            int right_pix = ((Screen.width) - (int)pix_scale_width);

            // Rescales the pixel inset from screen width to the web view's bound width. Example: a
            // bound width of 540 on a 1080-pixel screen halves right_pix.
            right_pix = (int)(((float)webViewObject.ValdezoUniWebViewGetBoundWidth() / Screen.width) * right_pix);

            // Only the right inset changes; the other insets keep their values.
            webViewObject.insets.right = right_pix;

        }

        public static bool IsAny<T>(this IEnumerable<T> data)
        {
            // Null is treated as empty instead of throwing.
            if (data == null)
                return false;

            return data.Any();
        }

        /// <summary>
        /// FakeHomeSceneCameraを探すメソッド
        /// </summary>
        /// <returns></returns>
        public static Camera FindSceneCamera()
        {
            // Returns the first camera whose transform chain, searched with
            // NGUITools.FindInParents, holds a ValdezoSceneManagerBase, or null if none does.
            foreach (var camera in Camera.allCameras)
            {
                if (camera == null)
                    continue;
                if (NGUITools.FindInParents<ValdezoSceneManagerBase>(camera.transform) == null)
                    continue;
                return camera;
            }
            return null;
        }

        public static List<string> GetInGameUseImagePathList()
        {
            var return_ = new List<string>();
            var mcList = GetInGameUseMasterCardList();

            var mcIdList = new List<int>();

            // Each distinct card id adds two paths, cut-in first and then heart icon, while null
            // entries and repeated ids add nothing. Example: ids 5, 5, 9 give four paths.
            for (int i = 0, max = mcList.Count; i < max; i++)
            {
                if (mcList[i] == null)
                    continue;
                int mcId = mcList[i].Card_id;

                //既に使われているMasterIDはスキップ
                if (mcIdList.IndexOf(mcId) >= 0)
                    continue;

                mcIdList.Add(mcId);

                string cutInPath = getCutInPath(mcId);
                return_.Add(cutInPath);
                return_.Add(FileUtility.GetImage(Format.GirlsHeartIconWithOutLocalPath, mcId.ToString()));
            }

            return return_;
        }

        private static string getCutInPath(int cardId)
        {

            // The cut-in path is prefixed with the asset bundle version from AssetBundleURLConst.
            return "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/NewImage/" + FileUtility.GetImage(Format.GirlsCutInWithOutLocalPath, cardId.ToString());
        }

        /// <summary>
        /// MasterCardを取得する、支援枠が含まれて8件
        /// </summary>
        public static List<MasterCard> GetInGameUseMasterCardList()
        {

            //デッキに組み込まれているMasterCardを取得する
            List<MasterCard> return_ = GetDeckMasterCardIdList(DataManager.InGamePrepareData.DeckInfo_);
            StageGuestInfo GuestData = DataManager.InGamePrepareData.StageGuestInfo_;
            MasterCard GuestMCData = FindData.GetMasterCard(GuestData.SupportCardInfo.CardId);

            // The guest card goes in at index 4 and shifts the deck's last three slots up, giving
            // eight entries. Example: [a,b,c,d,e,f,g] becomes [a,b,c,d,guest,e,f,g].
            return_.Insert(4, GuestMCData);
            return return_;
        }

        /// <summary>
        /// デッキ情報から MasterCardを取得できるメソッド
        /// </summary>
        public static List<MasterCard> GetDeckMasterCardIdList(DeckInfo decInfo)
        {
            var resultList = new List<MasterCard>();

            // Seven null slots are filled by position, and a deck card not found among the
            // player's cards leaves its slot null.
            for (var i = 0; i < 7; i++)
            {
                resultList.Add(null);
            }

            var playerCardList = DataManager.PlayerData.CardList;

            var enterNumber_1 = false;
            var enterNumber_2 = false;
            var enterNumber_3 = false;
            var enterNumber_4 = false;
            var enterNumber_5 = false;
            var enterNumber_6 = false;
            var enterNumber_7 = false;

            // PlayerCardIdList must have at least seven entries, since indexes 0 to 6 are read.
            var PlayerCardId = decInfo.PlayerCardIdList;

            for (var i = 0; i < playerCardList.Count; i++)
            {
                var playerCardId = playerCardList[i].CardInfo.PlayerCardId;
                var card = playerCardList[i];
                // Deck index 0 goes to slot 3 and indexes 1 to 3 go to slots 0 to 2, while indexes
                // 4 to 6 keep their position. The else-if chain lets one player card fill only one
                // slot, so an id listed at deck indexes 0 and 1 fills slot 3 and leaves slot 0
                // null.
                if (enterNumber_1 == false && PlayerCardId[0] == playerCardId)
                {
                    resultList[3] = card.MasterCard;
                    enterNumber_1 = true;
                }
                else if (enterNumber_2 == false && PlayerCardId[1] == playerCardId)
                {
                    resultList[0] = card.MasterCard;
                    enterNumber_2 = true;
                }
                else if (enterNumber_3 == false && PlayerCardId[2] == playerCardId)
                {
                    resultList[1] = card.MasterCard;
                    enterNumber_3 = true;
                }
                else if (enterNumber_4 == false && PlayerCardId[3] == playerCardId)
                {
                    resultList[2] = card.MasterCard;
                    enterNumber_4 = true;
                }
                else if (enterNumber_5 == false && PlayerCardId[4] == playerCardId)
                {
                    resultList[4] = card.MasterCard;
                    enterNumber_5 = true;
                }
                else if (enterNumber_6 == false && PlayerCardId[5] == playerCardId)
                {
                    resultList[5] = card.MasterCard;
                    enterNumber_6 = true;
                }
                else if (enterNumber_7 == false && PlayerCardId[6] == playerCardId)
                {
                    resultList[6] = card.MasterCard;
                    enterNumber_7 = true;
                }

                // Stops scanning once all seven slots are filled.
                if (enterNumber_1 && enterNumber_2 && enterNumber_3 && enterNumber_4 && enterNumber_5 && enterNumber_6 && enterNumber_7)
                    break;
            }

            return resultList;
        }

        /// <summary>
        /// ログイン時に表示するアニメーションから既に表示したアニメーションを削除するメソッド
        /// </summary>
        public static void ExecuteDeleteAlreadyShowCampaingLoginAnimation(List<LoginAnimationInfo> targetList)
        {

            if (targetList == null || targetList.Count <= 0)
                return;

            // The first pass drops animations whose CampaignId is already in the viewing history.
            targetList.RemoveAll(x =>
            {

                var isPossibleGachaShow = DataManager.UserPreference.BrowseHistory
                                                     .SeasonCampaignOPAnim
                                                     .Exists(z => z == x.CampaignId);

                return isPossibleGachaShow;
            });

            DateTime nowTime = Singleton<DataManager>.Instance.GetGameTime();
            // The second pass keeps only animations whose period contains the current game time,
            // with both ends included.
            targetList.RemoveAll(x => !(x.StartDate <= nowTime && x.EndDate >= nowTime));

        }

        /// <summary>
        /// AssetDownLoadMangerにある、AndroidListとDataManager.DownloadListが一致しているかどうかを調べる
        /// 一致しなかった場合にアセットのダウンロードもしくは古いアセットの削除を判定している
        /// </summary>
        /// <returns>アセットの処分、ダウンロードが必要と判定した場合はtrueを返却し、AssetDownLoadManager.DownLoad()もしくはAssetDownLoadManager.DeleteExcessFilesInAssetCacheDirectory()を呼んでください</returns>
        public static bool IsNecessaryCallAssetDownLoadManagerForAsset(IEnumerable<string> downLoadList)
        {
            if (downLoadList == null)
            {
                // A null list means nothing to check.
                return false;
            }

            List<DlHash> baseDlHashList = null;
            List<DlHash> newDlHashList = null;

            baseDlHashList = DataManager.AssetData.AndroidList;
            newDlHashList = DataManager.DownloadList.AssetData.AndroidList;



            var localPath = FileUtility.GetPersistentDataPath() + "/ast";

            var makeCountDownLoadList = downLoadList.Count();
            var willCheckList = new List<string>(makeCountDownLoadList);

            //存在確認用のリストを作成する
            for (var baseCount = 0; baseCount < makeCountDownLoadList; baseCount++)
            {
                // Each name is prefixed with the AssetDownloadManager target device, and
                // duplicates are dropped.
                var targetUrl = Singleton<AssetDownloadManager>.Instance.targetDevice_ + "/" + downLoadList.ElementAt(baseCount);

                //既に同じファイルへの処理対象としていたら入れない
                if (willCheckList.IndexOf(targetUrl) >= 0)
                    continue;

                willCheckList.Add(targetUrl);
            }

            var removingTargetList = new List<DlHash>();

            var newCount = newDlHashList.Count;
            makeCountDownLoadList = willCheckList.Count;

            //これから処理すべきリストの数だけ実施する
            for (var targetCount = 0; targetCount < makeCountDownLoadList; targetCount++)
            {
                // A listed file missing under the persistent data path's ast folder means work is
                // needed, so the check ends at the first missing file.
                var filePath = localPath + "/" + willCheckList[targetCount];

                if (!FileUtility.IsFileExists(filePath))
                {
                    //ファイルが端末に存在しない場合はアセットをダウンロードする処理を行う
                    return true;
                }
            }

            //削除する可能性の高いファイルをリストに入れていく
            for (var newCounter = 0; newCounter < newCount; newCounter++)
            {
                // Each new hash entry whose FileName equals a prefixed name moves that name out of
                // willCheckList and into removingTargetList, and each name is matched at most
                // once.
                var target = newDlHashList[newCounter];
                var ewmca = willCheckList.Count;

                // ewmca が0以下だったら抜ける
                if (ewmca <= 0)
                    break;

                for (int i = 0; i < ewmca; i++)
                {
                    if (willCheckList[i] == target.FileName)
                    {
                        removingTargetList.Add(target);
                        willCheckList.RemoveAt(i);
                        break;
                    }
                }
            }

            //もし削除リストに含まれていないファイルがあったらダウンロードを実行する
            if (willCheckList.Count > 0)
            {
                // A name with no entry in the new hash list returns true.
                return true;
            }

            //もし削除リストに無いファイルを含んでいたらダウンロードを実行する
            var count = baseDlHashList.Count;
            for (var counter = 0; counter < count; counter++)
            {

                // Each moved entry is looked up by FileName in the current hash list. A differing
                // hash returns true, and an equal hash takes the entry off removingTargetList.
                var value = baseDlHashList[counter];
                var trlLength = removingTargetList.Count;

                if (trlLength <= 0)
                    break;

                for (int i = 0; i < trlLength; i++)
                {
                    var trl = removingTargetList[i];
                    // もしfileNameとHashが同じだったら
                    if (trl.FileName == value.FileName)
                    {
                        //もしHashが一致しないものを見つけているなら大本で処理を実行する
                        if (trl.Hash != value.Hash)
                        {
                            return true;
                        }
                        //見つけたならリストから外しておく
                        removingTargetList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Reached when every file exists, every name is in the new hash list, and no matched
            // hash differs from the current list; entries absent from the current list do not
            // change the result.
            Debug.Log.Debug("Not called AssetDownLoadManager.DownLoad");
            return false;
        }

        public static int GetUsedPostEffect()
        {
            int return_ = 0;

            // The result is 0x0005 when OptionEffectSize is 3 or more, and 0 otherwise.
            if (DataManager.UserPreference.OptionEffectSize >= 3)
            {
                return_ = return_ | 0x0001;//0001
            }

            if (DataManager.UserPreference.OptionEffectSize >= 3)
            {
                return_ = return_ | 0x0004;//0100
            }

            return return_;
        }

        public static bool IsDofEnableDeviceModel()
        {
            // Returns the device table's answer for this model, graphics device name and OS.
            if (!Effect.CSVLoader.DofDisableBloomEableInfomation.Instance_.IsEnableDof(SystemInfo.deviceModel, SystemInfo.graphicsDeviceName, DeviceUtility.Os))
            {
                return false;
            }

            return true;
        }

        public static bool IsBloomEnableDeviceModel()
        {
            // The bloom lookup uses model and OS only, without the graphics device name.
            if (!Effect.CSVLoader.DofDisableBloomEableInfomation.Instance_.IsEnableBloom(SystemInfo.deviceModel, DeviceUtility.Os))
            {
                return false;
            }

            return true;
        }
    }
}
