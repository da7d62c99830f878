using System;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Scene.Avatar.Parts;

namespace Valdezo.Scene.Avatar.AvatarDetail
{
    /// <summary>
    /// The avatar's status plate on the detail screen: her board (name, level, CV, grade, club),
    /// whether she is the favourite, and the favourite and profile buttons.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class AvatarStatusPlate : MonoBehaviour
    {
        #region SerializeField
        [SerializeField] private AvatarBoardPlate boardPlate;

        /// @brief お気に入り中の表示
        [SerializeField] private GameObject favoriteOnObject;
        #endregion

        public Action onClickFavorite;
        public Action onClickProfile;

        #region PublicMethod
        public void SetUpViews(TargetAvatarData targetAvatarData)
        {
            if (targetAvatarData == null || targetAvatarData.targetPlayerAvatarInfo == null)
            {
                Log.Error("targetAvatarData is null.");
                return;
            }
            boardPlate.SetUp(targetAvatarData.targetPlayerAvatarInfo);
            favoriteOnObject.SetActive(targetAvatarData.targetPlayerAvatarInfo.IsFavorite);
        }

        public void NGUICallbackOnClickFavorite()
        {
            if (onClickFavorite != null)
            {
                onClickFavorite();
            }
        }

        public void NGUICallbackOnClickProfile()
        {
            if (onClickProfile != null)
            {
                onClickProfile();
            }
        }
        #endregion
    }
}
