using System;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;

namespace Valdezo.Utility
{
	/// <summary>
	/// Moves to the screen a link names (a banner's or a web page's link): "event" is the open
	/// event's top (of its kind, once its top answer is in), any other link the GameManager.Displays of that name.
	/// </summary>
	public class TransitionUtility
	{
		/// <summary> The prefix of a link from a web page. </summary>
		public const string CommonPrefixTag = "unity:";

		/// <summary>
		/// Starts the move; false when the link names no screen (or no event is open).
		/// </summary>
		public bool TransitionDisplay(string link)
		{
			if (string.IsNullOrEmpty(link))
			{
				return false;
			}
			if (link.StartsWith(CommonPrefixTag))
			{
				link = link.Substring(CommonPrefixTag.Length);
			}

			GameManager.Displays display;
			if (link == "event")
			{
				var openEvent = DataManager.ResponseEventGetopenevent.ValdezoEvent;
				if (openEvent == null || openEvent.Id < 1)
				{
					return false;
				}
				// Each kind of event has its own top, which reads its kind's top answer: it is fetched first.
				switch ((Valdezo.Scene.EventScene.EventUtility.EventType)openEvent.Type)
				{
				case Valdezo.Scene.EventScene.EventUtility.EventType.Ghost:
					ApiManager.Instance.EventGhostGeteventtop(() => GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostTop, Color.black, true));
					break;
				case Valdezo.Scene.EventScene.EventUtility.EventType.Soul:
					ApiManager.Instance.EventSoulGeteventtop(() => GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventSoulTop, Color.black, true));
					break;
				default:
					ApiManager.Instance.EventGeteventtop(() => GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop, Color.black, true));
					break;
				}
				return true;
			}
			else if (!Enum.TryParse(link, true, out display) || !Enum.IsDefined(typeof(GameManager.Displays), display))
			{
				Valdezo.Debug.Log.Warning("TransitionDisplay: unknown link " + link);
				return false;
			}

			GameManager.Instance_.FadeTransitionDisplay(display, Color.black, true);
			return true;
		}
	}
}
