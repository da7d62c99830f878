using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame.Event.Marathon
{
	// ソウルイベント用のアタッチ用クラス
	// マラソンなどとの違いは特に無し
	public class SoulEventManager : InGameEventManager
	{
	}
}
