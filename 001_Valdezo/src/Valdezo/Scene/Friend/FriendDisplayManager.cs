using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Scene.Friend
{
	/// <summary>
	/// Scene manager for the friend screens; all behaviour comes from the base class.
	/// </summary>
	public class FriendDisplayManager : ValdezoSceneManagerBase
	{
		public FriendDisplayManager()
		{

		}

		protected override void OnAwake()
		{
			base.OnAwake();
		}
	}
}
