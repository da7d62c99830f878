/*
 * Dialog that shows an avatar's name. Its serialized view references sit in the nested
 * ViewContainer, which can check that they are assigned. In the editor, OnValidate runs that check
 * when the game is not playing and the component is active, logging an error for a missing label.
 * SetUp takes a PlayerAvatarInfo and hands its master avatar's name to the container. Debug here
 * is an alias for Valdezo.Debug.Log, not UnityEngine.Debug.
 */
using System;

using UnityEngine;

using Valdezo.NGUIExtendTools;

namespace Valdezo.Dialog.Avatar
{
    using Debug = Valdezo.Debug.Log;
    /// <summary>
    /// アバターのお気に入りを表示するためのダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class AvatarFavoriteDialog : DialogBase
    {
        /// <summary>
        /// プレハブ格納場所
        /// </summary>
        public static readonly string PREFAB_PATH = DIALOG_PREFAB_BASE_FOLDER_PATH + "Avatar/AvatarFavoriteDialog";

        /// <summary>
        /// ビューを保持しておくクラス
        /// </summary>
        [SerializeField]
        ViewContainer viewContainer;


        /// <summary>
        /// 有効かどうかを返す
        /// </summary>
        /// <returns></returns>
        bool Valid()
        {
            // Valid only logs and reports the result; nothing in this class stops use of the
            // dialog when it returns false.
            if (!viewContainer.Valid())
            {
                Debug.Error("viewContainer is not valid.");
                return false;
            }
            return true;
        }

        void OnValidate()
        {
            if (Application.isPlaying == false)
            {
                if (NGUITools.GetActive(this) == true)
                    Valid();
            }
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// セットアップ
        /// </summary>
        /// <param name="playerAvatarInfo">プレイヤーアバター情報.</param>
        public void SetUp(PlayerAvatarInfo playerAvatarInfo)
        {
            // A null info is logged and ignored; MasterAvatar itself is not checked here.
            if (playerAvatarInfo == null)
            {
                Debug.Error("playerAvatarInfo is null.");
                return;
            }
            viewContainer.SetNameLabel(playerAvatarInfo.MasterAvatar.Name);
        }

        [Serializable]
        class ViewContainer
        {
            [SerializeField]
            UILabel nameLable;

            /// <summary>
            /// 有効かどうかを返す
            /// </summary>
            /// <returns></returns>
            public bool Valid()
            {
                if (nameLable == null)
                {
                    Debug.Error("nameLable is not set.");
                    return false;
                }
                return true;
            }

            /// <summary>
            /// 名前ラベルのセット
            /// </summary>
            public void SetNameLabel(string nameText)
            {
                // The name goes through LocalizeTextByFormat instead of being assigned to the
                // label text directly.
                nameLable.LocalizeTextByFormat(nameText);
            }
        }
    }
}
