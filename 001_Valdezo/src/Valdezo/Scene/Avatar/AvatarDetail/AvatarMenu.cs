/*
 * Records the depths the episode and Secret Twenty panels start with, so each can be lifted over
 * another panel and later put back, and forwards each menu click to AvatarMenuCallback after its
 * shared handler. SetUp must run before a reset can restore anything, since the recorded depths
 * stay -1 until then.
 */
using System;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarDetail
{
    /// <summary>
    /// The menu of the avatar detail screen (men's hearts, episodes, appreciation, secrets,
    /// memories); its buttons call AvatarMenuCallback. After a talk, the episode or Secret Twenty
    /// button can be brought above the result dialog and put back.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class AvatarMenu : MonoBehaviour
    {
        #region SerializeField
        /// @brief エピソードボタンのパネル
        [SerializeField] private UIPanel episodeButtonPanel;

        /// @brief シークレットトゥエンティボタンのパネル
        [SerializeField] private UIPanel secretTwentyButtonPanel;
        #endregion

        public AvatarMenuImpl AvatarMenuCallback { get; set; }

        /// <summary>
        /// -1 marks a depth not recorded yet; SetUp records only while it is negative, so a second
        /// call keeps the first depth even if the panel was lifted in between.
        /// </summary>
        private int episodeButtonDefaultDepth = -1;
        private int secretTwentyButtonDefaultDepth = -1;

        #region PublicMethod
        /// @brief 初期化(ボタンの元の深度を記憶)
        public void SetUp()
        {
            if (episodeButtonDefaultDepth < 0)
            {
                episodeButtonDefaultDepth = episodeButtonPanel.depth;
            }
            if (secretTwentyButtonDefaultDepth < 0)
            {
                secretTwentyButtonDefaultDepth = secretTwentyButtonPanel.depth;
            }
        }

        /// @brief エピソードボタンを指定の深度より上に出す
        public void EpisodeButtonIn(Action onEnd, int depth)
        {
            ButtonIn(episodeButtonPanel, depth, onEnd);
        }

        public void SecretTwentyButtonIn(Action onEnd, int depth)
        {
            ButtonIn(secretTwentyButtonPanel, depth, onEnd);
        }

        public void EpisodeButtonReset()
        {
            ButtonReset(episodeButtonPanel, episodeButtonDefaultDepth);
        }

        public void SecretTwentyButtonReset()
        {
            ButtonReset(secretTwentyButtonPanel, secretTwentyButtonDefaultDepth);
        }

        public void NGUICallbackOnClickMensHeart()
        {
            if (OnClickCommon()) AvatarMenuCallback.OnClickMensHeart();
        }

        public void NGUICallbackOnClickEpisode()
        {
            if (OnClickCommon()) AvatarMenuCallback.OnClickEpisode();
        }

        public void NGUICallbackOnClickAppreciation()
        {
            if (OnClickCommon()) AvatarMenuCallback.OnClickAppreciation();
        }

        public void NGUICallbackOnClickSecret()
        {
            if (OnClickCommon()) AvatarMenuCallback.OnClickSecret();
        }

        public void NGUICallbackOnClickMemories()
        {
            if (OnClickCommon()) AvatarMenuCallback.OnClickMemories();
        }
        #endregion

        #region PrivateMethod
        /// <summary>
        /// With no callback set a click does nothing; otherwise the shared handler runs first and
        /// the caller then invokes the button's own handler.
        /// </summary>
        private bool OnClickCommon()
        {
            if (AvatarMenuCallback == null)
            {
                return false;
            }
            AvatarMenuCallback.OnClickMenuButtonCommon();
            return true;
        }

        private void ButtonIn(UIPanel buttonPanel, int depth, Action onEnd)
        {
            // One above the given depth draws the button over a panel at that depth: given 20, the
            // button panel gets 21.
            buttonPanel.depth = depth + 1;
            buttonPanel.gameObject.SetActive(true);
            if (onEnd != null)
            {
                // onEnd runs at once within this call, as nothing here waits.
                onEnd();
            }
        }

        private void ButtonReset(UIPanel buttonPanel, int defaultDepth)
        {
            // Before SetUp the default is still -1, so the reset is skipped rather than writing -1
            // as a depth.
            if (defaultDepth >= 0)
            {
                buttonPanel.depth = defaultDepth;
            }
        }
        #endregion
    }
}
