/*
 * Shows a grid of data entries through a fixed set of reused containers placed in the scene, and
 * moves a target so that the chosen cell reaches the base position. SetData stores the entries and
 * measures them, then does a full ReRender. Each move (OnSetPoint to jump, OnSlide to tween) calls
 * ReRender. ReRender works out the area of points around the target, reuses the containers that
 * fell outside it, places each one at its point times the measured step, and fills it through
 * SetUpRow. InitLayout reads the layout once from the containers' own positions. Data lookup
 * always wraps around the data grid, but with isRoop clear a container shows only where data
 * exists at its own raw point.
 */
using Valdezo.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.SlidePanel
{
    /// <summary>
    /// データレイアウトで行の計算をしない絶対的スライドパネルクラス
    /// 移動しても移動先にデータがなかったら表示しない
    /// </summary>
    /// <typeparam name="PanelContainer"></typeparam>
    /// <typeparam name="DataType"></typeparam>
    public abstract class SlidePanelDataLayout<PanelContainer, DataType> : SlidePanelBase<PanelContainer> where PanelContainer : SlidePanelContainer where DataType : SlidePanelData
    {
        /// <summary>
        /// Name given to the slide tween, so that TweenCancel can stop it by that name.
        /// </summary>
        private static readonly string TWEEN_NAME = "slideTween";

        /// <summary>
        /// When set, every point is movable, so sliding past the data's edge carries on and shows
        /// wrapped data; when clear, only points that hold data are movable and shown.
        /// </summary>
        [SerializeField]
        protected bool isRoop;

        /// <summary>
        /// Entries the panel shows; SetData replaces this with the caller's own list, which it then
        /// sorts in place.
        /// </summary>
        protected List<DataType> dataList = new List<DataType>();
        /// <summary>
        /// Largest x and largest y among the entries (they may come from different entries), used
        /// as the wrap limits; keeps its earlier value when SetData gets an empty list.
        /// </summary>
        private Valdezo.Common.Point dataMaxPointXY = Valdezo.Common.Point.zero;
        /// <summary>
        /// Zero until InitLayout runs; InitLayout treats a non-zero x as meaning the layout is
        /// already measured.
        /// </summary>
        private Valdezo.Common.Point showAreaLength = Valdezo.Common.Point.zero;//横と縦に何マス出すか
        /// <summary>
        /// Index of the middle column and middle row, rounded down when the count is even.
        /// </summary>
        private Valdezo.Common.Point showAreaCenter = Valdezo.Common.Point.zero;//表示される中心座標
        /// <summary>
        /// Local-space step between neighbouring columns (x) and rows (y); a container for point p
        /// sits at (step.x * p.x, step.y * p.y).
        /// </summary>
        private UnityEngine.Vector2 containerBaseVecter = Vector2.zero;

        protected SlidePanelDataLayout() : base()
        {
        }

        /// <summary>
        /// 行の表示内容設定
        /// </summary>
        /// <param name="row"></param>
        /// <param name="data"></param>
        protected abstract void SetUpRow(PanelContainer row, DataType data);

        /// <summary>
        /// 表示データ設定
        /// レイアウトを作り直す
        /// </summary>
        /// <param name="data"></param>
        protected void SetData(List<DataType> data, Valdezo.Common.Point targetPoint = null)
        {
            // The list is kept by reference, so the caller's list becomes the panel's data and is
            // reordered by the sorts below.
            dataList = data;

            if (targetPoint == null)
            {
                targetPoint = Valdezo.Common.Point.zero;
            }
            
            //指定座標位置に合わせたrenderをする
            if (0 < dataList.Count)
            {
                // Two sorts find the largest x and the largest y, and the list stays ordered by y
                // afterwards. Example: the sample's 10 × 10 grid gives (9, 9).
                dataList.Sort((a, b) => a.point.x - b.point.x);
                dataMaxPointXY.x = dataList[dataList.Count - 1].point.x;
                dataList.Sort((a, b) => a.point.y - b.point.y);
                dataMaxPointXY.y = dataList[dataList.Count - 1].point.y;
            }

            // A move only refreshes containers whose point changes, so the full re-render after it
            // refills every container with the new data.
            SetPoint(targetPoint);

            //再表示
            ReRender(targetPoint,true);
        }

        /// <summary>
        /// The containers as placed in the scene give the layout: how many columns and rows show,
        /// which of them is the centre, and the distance from one to the next.
        /// </summary>
        private void InitLayout()
        {
            // Measures only once: a non-zero column count means the layout is known, and with no
            // containers there is nothing to measure yet.
            if (showAreaLength.x > 0 || containerList.Count == 0)
            {
                return;
            }
            // Distinct local x and y positions stand for columns and rows; positions must match
            // exactly to count as the same column or row.
            List<float> xs = new List<float>();
            List<float> ys = new List<float>();
            foreach (var container in containerList)
            {
                Vector3 position = container.CachedTransform.localPosition;
                if (!xs.Contains(position.x)) xs.Add(position.x);
                if (!ys.Contains(position.y)) ys.Add(position.y);
            }
            xs.Sort();
            // Rows are sorted from top to bottom, so point y grows downwards and the row step
            // comes out negative.
            ys.Sort((a, b) => b.CompareTo(a));
            // Example: columns at -200, 0 and 200 with rows at 100, 0 and -100 give length (3, 3),
            // centre (1, 1) and step (200, -100); four columns would give a centre column of 1.
            showAreaLength = new Valdezo.Common.Point(xs.Count, ys.Count);
            showAreaCenter = new Valdezo.Common.Point((xs.Count - 1) / 2, (ys.Count - 1) / 2);
            // A single column or row gives a step of 0 on that axis, so every point on that axis
            // sits at position 0.
            containerBaseVecter = new Vector2(xs.Count > 1 ? xs[1] - xs[0] : 0f, ys.Count > 1 ? ys[1] - ys[0] : 0f);
        }

        /// <summary>
        /// 座標をデータ最大値から補正してデータ取得(無限する席時使用)
        /// ※カスタマイズしてください。座標はy→xの計算後
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected DataType getDataByPointFitData(Valdezo.Common.Point point)
        {
            //データに合わせて補正点計算する
            Valdezo.Common.Point fitPoint = Valdezo.Common.Point.zero;
            // Each axis wraps the point into 0..max so the data repeats without end; a max of 0
            // pins that axis to 0.
            if (dataMaxPointXY.x == 0)
            {
                fitPoint.x = 0;//regularType:SlidePanel.SlideTypeOneAxis
            }
            else if (point.x < 0)
            {
                // The C# remainder keeps the sign, so a negative point gives a value in -max..0,
                // which is then shifted up by max + 1. Example with max 9: -1 gives -1 + 10 = 9,
                // and -10 gives a remainder of 0, which is set to -10 and so ends at 0.
                int data = point.x % (dataMaxPointXY.x + 1);
                if (data == 0)
                {
                    data = -(dataMaxPointXY.x + 1);
                }
                fitPoint.x = data + (dataMaxPointXY.x + 1);
            }
            else if (dataMaxPointXY.x < point.x)
            {
                // Example with max 9: point 12 gives 12 % 10 = 2.
                fitPoint.x = point.x % (dataMaxPointXY.x + 1);
            }
            else
            {
                fitPoint.x = point.x;
            }

            // The y axis wraps the same way as x.
            if (dataMaxPointXY.y == 0)
            {
                fitPoint.y = 0;//regularType:SlidePanel.SlideTypeOneAxis
            }
            else if (point.y < 0)
            {
                int data = point.y % (dataMaxPointXY.y + 1);
                if (data == 0)
                {
                    data = -(dataMaxPointXY.y + 1);
                }
                fitPoint.y = data + (dataMaxPointXY.y + 1);
            }
            else if (dataMaxPointXY.y < point.y)
            {
                fitPoint.y = point.y % (dataMaxPointXY.y + 1);
            }
            else
            {
                fitPoint.y = point.y;
            }

            // Returns null when no entry has the wrapped point, as happens with gaps in the data.
            return getDataByPoint(fitPoint);
        }

        /// <summary>
        /// 座標でデータ取得
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected DataType getDataByPoint(Valdezo.Common.Point point)
        {
            // First entry whose point compares equal to the given one, or null when none does.
            DataType data = dataList.Find(row => row.point == point);

            return data;
        }

        /// <summary>
        /// 現在位置をもとに再表示
        /// </summary>
        protected void ReRender()
        {
            // Full re-render at the current point, for entries that were edited in place; every
            // container gets SetUpRow again.
            ReRender(currentPoint, true);
        }

        /// <summary>
        /// 指定の座標をもとに再表示
        /// </summary>
        /// <param name="targetPoint"></param>
        /// <param name="isAllRender">全件リレンダーを強制するか(初回時使用)</param>
        private void ReRender(Valdezo.Common.Point targetPoint, bool isAllRender = false)
        {
            // A point may be set before any data (a screen left before its panel was set up).
            InitLayout();

            //表示をするべきポイント情報
            var renderPoint = GetRenderAreaPoint(targetPoint);

            //出現行
            List<PanelContainer> appearRows = new List<PanelContainer>();
            //リレンダー対象の座標
            List<Valdezo.Common.Point> reRenderPoint = new List<Valdezo.Common.Point>();
            // A full render pairs containers and points by index, so container i gets the i-th
            // point of the area; this needs as many points as containers, as when the containers
            // fill a whole grid.
            if (isAllRender)
            {
                appearRows = containerList;
                reRenderPoint = renderPoint;
            }
            else
            {
                //まず現在の表示行一覧から、表示する行一覧になかった行を出現行として取得
                foreach (var container in containerList)
                {
                    // A container whose point has left the area is free to be reused.
                    var isAppear = false;
                    foreach (var point in renderPoint)
                    {
                        if (container.point == point)
                        {
                            isAppear = true;
                            break;
                        }
                    }
                    if (!isAppear)
                    {
                        appearRows.Add(container);
                    }
                }

                //次現在の表示行一覧にない表示する行一覧は、リレンダー対象( 行が一つもリサイクルされなかった場合は、行の数が少なくなる)
                foreach (var point in renderPoint)
                {
                    // Points that no container holds yet get the freed containers, paired by their
                    // order in both lists.
                    var existContainer = GetPanelContainerByPoint(point);
                    if (existContainer == null)
                    {
                        reRenderPoint.Add(point);
                    }
                }
            }

            var count = 0;
            foreach (var row in appearRows)
            {
                // Data is looked up at the wrapped point while the container keeps the raw point,
                // so container positions keep growing while their content repeats.
                DataType data = getDataByPointFitData(reRenderPoint[count]);

                //移動対象に動く場所と、該当するデータがあれば表示
                if (IsMovablePoint(reRenderPoint[count]) && data != null)
                {
                    // Shown only when the raw point is movable (always true with isRoop) and some
                    // entry exists at the wrapped point.
                    row.gameObject.SetActive(true);
                    row.CachedTransform.localPosition = new Vector2(containerBaseVecter.x * reRenderPoint[count].x, containerBaseVecter.y * reRenderPoint[count].y);
                    row.point = reRenderPoint[count];
                    SetUpRow(row, data);
                }
                else
                {//さもなくば非表示
                    // A hidden container is still moved to the point and tagged with it, so a
                    // later move sees that point as held and does not assign it again.
                    row.gameObject.SetActive(false);
                    row.CachedTransform.localPosition = new Vector2(containerBaseVecter.x * reRenderPoint[count].x, containerBaseVecter.y * reRenderPoint[count].y);
                    row.point = reRenderPoint[count];
                }

                count++;
            }
        }

        /// <summary>
        /// 移動するために表示させたい座標範囲取得
        /// </summary>
        /// <param name="movePoint"></param>
        /// <returns></returns>
        private List<Valdezo.Common.Point> GetRenderAreaPoint(Valdezo.Common.Point movePoint)
        {
            List<Valdezo.Common.Point> renderPoint = new List<Valdezo.Common.Point>();

            //表示座標位置計算
            int fromX = 0;
            int fromY = 0;

            // The area starts centre cells before the target, so that the target falls on the
            // centre index.
            fromX = movePoint.x - showAreaCenter.x;
            fromY = movePoint.y - showAreaCenter.y;
            // Points are listed column by column with y inner. Example: a 3 × 3 layout with centre
            // (1, 1) and target (5, 2) gives (4,1), (4,2), (4,3), (5,1) … (6,3).
            for (int x = 0; x < showAreaLength.x; x++)
            {
                for (int y = 0; y < showAreaLength.y; y++)
                {
                    renderPoint.Add(new Valdezo.Common.Point(fromX + x, fromY + y));
                }
            }

            return renderPoint;
        }

        //--------------------

        protected override Valdezo.Common.Point OnSetPoint(Valdezo.Common.Point movePoint, Transform moveTargetTransForm)
        {
            // Any running slide is stopped first, so it cannot keep moving the target after the
            // jump.
            TweenCancel();

            // Reassigns the containers around the new point before one is looked up there.
            ReRender(movePoint);

            //移動先のマスの表示
            PanelContainer panelContainer = GetPanelContainerByPoint(movePoint);
            // The target goes to the base position minus the container's local position; for point
            // (2, 0) with step (200, -100) that is base - (400, 0).
            Vector3 newPos = moveTargetBasePosition - panelContainer.transform.localPosition;
            moveTargetTransForm.localPosition = newPos;

            return movePoint;
        }

        protected override Valdezo.Common.Point OnSlide(SlideType type, Valdezo.Common.Point movePoint)
        {
            // Containers around the destination are placed before the tween starts, so the target
            // cell is already in place when the tween arrives.
            ReRender(movePoint);

            // Subclass hook, called after the re-render and before the tween starts.
            OnSlideStart();

            //移動先のマスの表示
            PanelContainer panelContainer = GetPanelContainerByPoint(movePoint);
            Vector3 newPos = moveTargetBasePosition - panelContainer.transform.localPosition;
            // The named 0.8 s local tween calls SlideTweenEnd on this GameObject when it finishes;
            // renaming that method breaks the end hook.
            Hashtable hash = iTween.Hash("name", TWEEN_NAME, "islocal", true, "position", newPos, "time", 0.8f, "oncomplete", "SlideTweenEnd", "oncompletetarget", gameObject);

            //FixLayoutがDataLayoutの上にあったら機能する（だから最初はFixLayoutより下に作成すれば良い）
            iTween.MoveTo(moveTarget, hash);

            return movePoint;
        }

        protected virtual void OnSlideStart()
        {
        }

        protected virtual void OnSlideEnd()
        {
        }

        //TweenEnd
        private void SlideTweenEnd()
        {
            // Reached through the tween's oncomplete message, which finds the method by its name.
            OnSlideEnd();
        }

        protected virtual void TweenCancel()
        {
            // Stops tweens by the shared name that OnSlide uses.
            iTween.StopByName(SlidePanelDataLayout<PanelContainer, DataType>.TWEEN_NAME);
        }

        /// <summary>
        /// 座標が動かしても良い場所が判断する
        /// 子クラスで、データがなかったらfalseみたいなカスタムできる
        /// </summary>
        /// <returns></returns>
        protected override bool IsMovablePoint(Valdezo.Common.Point targetPoint)
        {
            // Example without isRoop on the sample's 10 × 10 data: (9, 0) is movable and (10, 0)
            // is not, because the raw point is checked without wrapping.
            if (isRoop)
            {
                return true;
            }
            else
            {
                return !(getDataByPoint(targetPoint) == null);
            }
        }
    }
}
