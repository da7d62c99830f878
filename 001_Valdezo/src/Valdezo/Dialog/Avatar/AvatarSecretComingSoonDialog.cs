/*
 * Dialog with no setup of its own that clears its texture cache entries under its cache key when
 * it is destroyed.
 */
using Valdezo.Common;

namespace Valdezo.Dialog.Avatar
{
	public class AvatarSecretComingSoonDialog : DialogBase
	{
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarSecretComingSoonDialog";

		private static readonly string CACHE_KEY = "AvatarSecretComingSoonDialog";

		public override void OnCreate()
		{
		}

		private void OnDestroy()
		{
			TextureCacher.ClearByKey(CACHE_KEY);
		}
	}
}
