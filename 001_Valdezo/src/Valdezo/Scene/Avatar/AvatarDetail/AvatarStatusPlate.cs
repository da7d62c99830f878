/*
 * Fills the avatar's status plate from TargetAvatarData, keeps its panel one above a parent depth,
 * replays the talk-result effect objects, and passes favourite and profile clicks to Action fields
 * the caller assigns. Each effect reports its end at once, so callbacks chained through several
 * effects all run in the same frame.
 */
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

        /// @brief プレートのパネル(親パネルの一つ上に描く)
        [SerializeField] private UIPanel platePanel;

        /// @brief 会話結果の演出(光る、レベルアップ、ランクアップ、衣装ボーナスアップ)
        [SerializeField] private GameObject shineEffect;
        [SerializeField] private GameObject levelUpEffect;
        [SerializeField] private GameObject rankUpEffect;
        [SerializeField] private GameObject costumeBonusUpEffect;
        #endregion

        /// <summary>
        /// Set by the owning screen; while one is null its button click does nothing.
        /// </summary>
        public Action onClickFavorite;
        public Action onClickProfile;

        #region PublicMethod
        public void SetUpViews(TargetAvatarData targetAvatarData)
        {
            // Missing data is logged and the plate is left as it was, so the board and favourite
            // mark may still show the previous avatar.
            if (targetAvatarData == null || targetAvatarData.targetPlayerAvatarInfo == null)
            {
                Log.Error("targetAvatarData is null.");
                return;
            }
            boardPlate.SetUp(targetAvatarData.targetPlayerAvatarInfo);
            favoriteOnObject.SetActive(targetAvatarData.targetPlayerAvatarInfo.IsFavorite);
        }

        /// @brief 親パネルの深度に合わせる
        public void SetPanelDepth(int parentDepth)
        {
            // Given parent depth 10, the plate panel becomes 11.
            platePanel.depth = parentDepth + 1;
        }

        public void ShineEffectStart(Action callback)
        {
            PlayEffect(shineEffect, callback);
        }

        public void LevelUpEffect(Action callback)
        {
            PlayEffect(levelUpEffect, callback);
        }

        public void RankUpEffect(Action callback)
        {
            PlayEffect(rankUpEffect, callback);
        }

        public void CostumeBonusUpEffect(Action callback)
        {
            PlayEffect(costumeBonusUpEffect, callback);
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

        #region PrivateMethod
        /// @brief 演出を出し直して終了を通知する
        private void PlayEffect(GameObject effect, Action callback)
        {
            // Deactivating first makes the activation count again when the object is already on,
            // so its components get OnEnable anew and a repeated effect starts over.
            effect.SetActive(false);
            effect.SetActive(true);
            if (callback != null)
            {
                // The callback runs right after activation, not when the effect finishes.
                callback();
            }
        }
        #endregion
    }
}
