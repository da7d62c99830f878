/*
 * Builds dialog parts of one parameter type T from prefabs and hands them to a Dialog as NGUI
 * widgets. Subclasses supply the prefab path and configure each new object. AddDialogParts loads,
 * instantiates and registers one part. AddMultiDialogParts loads every part, measures them, puts
 * them under a new "PartsParent" widget sized to their total width, and chains their anchors left
 * to right before registering only that parent. Both methods are coroutines: they yield each frame
 * while a prefab is still loading.
 */
using Valdezo.Debug;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.DialogOld.DialogParts
{
    public abstract class AbstractDialogPartsBuilder<T>
    {
        /// <summary>
        /// ダイアログパーツに各パラメータを設定する
        /// 
        /// ダイアログパーツ：ボタンやテキスト、画像などのダイアログに設置する
        /// インスペクタから独自に設定できていた各パラメータをコードで設定できる
        /// </summary>
        /// <param name="param"></param>
        /// <param name="targetObj"></param>
        protected abstract void SetPartsParameter(T param, GameObject targetObj);

        /// <summary>
        /// ダイアログパーツのプレハブパスのゲッター
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public abstract string GetPartsPrefabPath(T param);

        /// <summary>
        /// ダイアログにボタンを一つ追加させる
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="dialog"></param>
        /// <param name="absolute"></param>
        /// <returns></returns>
        public virtual IEnumerator AddDialogParts(T parameter, Dialog dialog, int absolute)
        {
            // A missing dialog ends the coroutine before any resource load starts.
            if (dialog == null)
            {
                Log.Error("ボタンを追加するダイアログがnullです");
                yield break;
            }

            // リソースのロード
            var rRequest = Resources.LoadAsync(GetPartsPrefabPath(parameter), typeof(GameObject));
            // Yields one frame at a time until the asynchronous load finishes, so the caller must
            // run this as a coroutine.
            while (!rRequest.isDone)
            {
                yield return null;
            }

            // The cast yields null when the loaded asset is not a GameObject; the next check then
            // stops the coroutine.
            GameObject buttonObject = Object.Instantiate(rRequest.asset) as GameObject;

            if (buttonObject == null)
            {
                Log.Error("ダイアログのボタンオブジェクトロードに失敗しました");
                yield break;
            }

            // ボタンに各パラメーターを設定
            SetPartsParameter(parameter, buttonObject);
            // ボタンウィジェットを取得してダイアログにボタンとして登録
            var uiWidget = buttonObject.GetComponent<UIWidget>();
            // Unlike the multi-part path, this path does not copy the dialog's layer onto the new
            // object.
            dialog.AddWidget(uiWidget, absolute);
        }

        /// <summary>
        /// 配列でダイアログにボタンを複数追加させる
        /// </summary>
        /// <param name="parameters">パーツビルドに必要な配列</param>
        /// <param name="dialog">追加する対象のダイアログ</param>
        /// <param name="absolute">ダイアログ中央からのＸ方向の絶対値</param>
        /// <param name="betweenButtonAbsolute">パーツ同士の間のスペース</param>
        /// <returns></returns>
        public virtual IEnumerator AddMultiDialogParts(T[] parameters, Dialog dialog, int absolute, int betweenButtonAbsolute)
        {
            // Only parts that have a UIWidget are collected here; they set the total width and the
            // tallest height.
            var createdWidgetList = new List<UIWidget>();
            float widgetWidthSum = 0;
            float widgetMaxHeight = 0;
            //登録されたパラメータ全部にボタンを作成して、情報を配列に格納する
            foreach (var param in parameters)
            {
                // リソースのロード
                var rRequest = Resources.LoadAsync(GetPartsPrefabPath(param), typeof(GameObject));
                while (!rRequest.isDone)
                {
                    yield return null;
                }

                GameObject createdObject = Object.Instantiate(rRequest.asset) as GameObject;

                if (createdObject == null)
                {
                    Log.Error("ダイアログのボタンオブジェクトロードに失敗しました");
                    yield break;
                }

                // The root and all its children take the dialog's layer.
                createdObject.layer = dialog.gameObject.layer;
                NGUITools.SetChildLayer(createdObject.transform, dialog.gameObject.layer);

                // ボタンに各パラメーターを設定
                SetPartsParameter(param, createdObject);
                var createdWidget = createdObject.GetComponent<UIWidget>();
                if (createdWidget == null)
                {
                    Log.Error("作られたボタンにUIWidgetが設定されていません、UIWidgetを設定して下さい。");
                }
                else
                {
                    createdWidgetList.Add(createdWidget);
                    // Each width is added together with one spacing. Example: widths 100 and 80
                    // with spacing 10 give 110 + 90 = 200 here.
                    widgetWidthSum += createdWidget.localSize.x + betweenButtonAbsolute;
                    if (widgetMaxHeight <= createdWidget.localSize.y)
                    {
                        widgetMaxHeight = createdWidget.localSize.y;
                    }

                    // The part stays hidden until SetPartsWidgetStatus reparents it and turns it
                    // back on.
                    createdObject.SetActive(false);
                    createdWidget.UpdateAnchors();
                }
            }

            // This removes the spacing after the last part, so the example above ends at 190.
            widgetWidthSum -= betweenButtonAbsolute;

            //ここで親を作成して、ダイアログの上下左右から中式にウィジェットの長さを計算して、親ウィジェットの長さを出す
            GameObject parent = new GameObject("PartsParent");
            var parentWidget = parent.AddComponent<UIWidget>();
            // The container is as wide as the parts plus their gaps and as tall as the tallest
            // part. Example: width 190, x 95.
            parentWidget.SetRect(widgetWidthSum * 0.5f, 0, widgetWidthSum, widgetMaxHeight);

            int buttonWidgetIndex = 0;
            //算出した情報からそれぞれのボタンに位置計算から親子関係の作成を行う。
            while (buttonWidgetIndex < createdWidgetList.Count)
            {
                // Each part after the first is anchored to the part before it, which forms a
                // left-to-right chain. The first part anchors to the container.
                var targetParent = buttonWidgetIndex == 0 ? null : createdWidgetList[buttonWidgetIndex - 1];
                SetPartsWidgetStatus(createdWidgetList[buttonWidgetIndex], targetParent, parentWidget, betweenButtonAbsolute, buttonWidgetIndex == 0);

                buttonWidgetIndex++;
            }

            //そのあとにダイアログにボタンを登録
            dialog.AddWidget(parentWidget, absolute);
        }

        /// <summary>
        /// ボタンの位置情報と親子関係を作る
        /// </summary>
        /// <param name= "targetWidget">子供にするウィジェット</param>
        /// <param name= "targetParent">子供の一つ手前に挙げた兄弟ウィジェット</param>
        /// <param name= "allParent">全部の親ウィジェット</param>
        /// <param name= "betweenButtonAbsolute">子供と兄弟の広さ</param>
        /// <param name= "isFirst">最初に置くパーツかどうか</param>
        protected virtual void SetPartsWidgetStatus(UIWidget targetWidget, UIWidget targetParent, UIWidget allParent, int betweenButtonAbsolute, bool isFirst)
        {
            // The part is reset under the container, so placement comes only from the anchors set
            // below.
            targetWidget.transform.parent = allParent.transform;
            targetWidget.transform.localPosition = Vector3.zero;
            targetWidget.transform.localScale = Vector3.one;
            targetWidget.transform.localRotation = Quaternion.identity;

            targetWidget.gameObject.SetActive(true);

            // Offsets are taken from the target's center (relative 0.5). Example with container
            // width 190: the first part of width 100 spans -95 to 5.
            if (isFirst)
            {
                targetWidget.leftAnchor.target = allParent.transform;
                targetWidget.leftAnchor.relative = 0.5f;
                targetWidget.leftAnchor.SetHorizontal(allParent.transform, -allParent.localSize.x * 0.5f);

                targetWidget.rightAnchor.target = allParent.transform;
                targetWidget.rightAnchor.relative = 0.5f;
                targetWidget.rightAnchor.SetHorizontal(allParent.transform, -allParent.localSize.x * 0.5f + targetWidget.localSize.x);
            }
            else
            {
                // For the second part of the example, the first part's center sits at -45. A left
                // offset of 50 + 10 = 60 puts its left edge at 15, and a right offset of 50 + 80 +
                // 10 = 140 puts its right edge at 95. That fills the container exactly.
                targetWidget.leftAnchor.target = targetParent.transform;
                targetWidget.leftAnchor.relative = 0.5f;
                targetWidget.leftAnchor.SetHorizontal(targetParent.transform, targetParent.localSize.x * 0.5f + betweenButtonAbsolute);

                targetWidget.rightAnchor.target = targetParent.transform;
                targetWidget.rightAnchor.relative = 0.5f;
                targetWidget.rightAnchor.SetHorizontal(targetParent.transform, targetParent.localSize.x * 0.5f + targetWidget.localSize.x + betweenButtonAbsolute);
            }
        }
    }
}
