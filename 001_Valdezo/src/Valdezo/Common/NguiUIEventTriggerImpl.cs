/*
 * Handlers for NGUI input events, covering hover, press, select, single and double click, and drag
 * start, move, over, out and end.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Common
{
    public interface NguiUIEventTriggerImpl
    {
        void OnHover(bool isOver);
        void OnPress(bool pressed);
        void OnSelect(bool selected);
        void OnClick();
        void OnDoubleClick();
        void OnDragOver(GameObject go);
        void OnDragOut(GameObject go);
        void OnDragStart();
        void OnDrag(Vector2 delta);
        void OnDragEnd();
    }
}
