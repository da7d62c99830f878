/*
 * Passes each UI event it receives on to the NguiUIEventTriggerImpl held in EventTrigger, dropping
 * the event silently whenever that field is null. Because the class implements the same interface,
 * one forwarder can target another, so events can be relayed along a chain.
 */
using UnityEngine;

namespace Valdezo.Common
{
	[DisallowMultipleComponent]
	public class NguiUIEventFowarder : MonoBehaviour, NguiUIEventTriggerImpl
	{
		/// <summary>
		/// Every event is sent here unchanged. Null turns the component into a no-op. Pointing it
		/// at this same component would make each call recurse without end.
		/// </summary>
		public NguiUIEventTriggerImpl EventTrigger;

		public void OnHover(bool isOver)
		{
			// The same null guard opens every handler below, so an unassigned target never throws.
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnHover(isOver);
		}

		public void OnPress(bool pressed)
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnPress(pressed);
		}

		public void OnSelect(bool selected)
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnSelect(selected);
		}

		public void OnClick()
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnClick();
		}
		public void OnDoubleClick()
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDoubleClick();
		}
		/// <summary>
		/// The GameObject argument is passed through as received, without any check.
		/// </summary>
		public void OnDragOver(GameObject go)
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDragOver(go);
		}
		public void OnDragOut(GameObject go)
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDragOut(go);
		}
		public void OnDragStart()
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDragStart();
		}
		public void OnDrag(Vector2 delta)
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDrag(delta);
		}
		public void OnDragEnd()
		{
			if (EventTrigger == null)
			{
				return;
			}
			EventTrigger.OnDragEnd();
		}
	}
}
