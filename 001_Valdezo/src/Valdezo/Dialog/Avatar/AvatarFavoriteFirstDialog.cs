/*
 * Dialog with no setup of its own; when destroyed, it clears the TextureCacher entries stored
 * under its class-named key.
 */
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Utility;
using Valdezo.NGUIExtendTools;
using Valdezo.Common;

namespace Valdezo.Dialog.Avatar
{
    [DisallowMultipleComponent]
    public class AvatarFavoriteFirstDialog : DialogBase
    {
        /// <summary>
        /// プレハブ格納場所
        /// </summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarFavoriteFirstDialog";

        private static readonly string CACHE_KEY = "AvatarFavoriteFirstDialog";

        public override void OnCreate()
        {
        }

        void OnDestroy()
        {
            TextureCacher.ClearByKey(CACHE_KEY);
        }
    }
}
