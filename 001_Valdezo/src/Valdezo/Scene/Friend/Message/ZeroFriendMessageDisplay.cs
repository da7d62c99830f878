/*
 * Shows a friend count of zero over the player's friend limit. The label is emptied on awake and
 * is rewritten from DataManager.PlayerData each time activation completes; the other activation
 * and deactivation hooks do nothing.
 */
namespace Valdezo.Scene.Friend.Message
{
    using Valdezo.Data;
    using DG.Tweening;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// <see cref="ZeroFriendMessageDisplay"/>.
    /// </summary>
    public class ZeroFriendMessageDisplay : DisplayBase
    {
        [SerializeField]
        private UILabel friendLabel_;

        /// <summary>
        /// <see cref="ZeroFriendMessageDisplay"/>.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.ZeroFriendMessage;
            }
        }

        #region private

        /// <summary>
        /// スタート関数.
        /// </summary>
        protected override void OnAwake()
        {
            // Emptied on awake so that nothing shows before the first activation sets the label.
            friendLabel_.text = string.Empty;
        }
        #endregion

        /// <summary>
        /// 非アクティブになるとき.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 非アクティブになったら.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// アクティブになる前.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        /// <summary>
        /// アクティブになったら.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateComplete()
        {
            // Built fresh on each activation; a FriendLimit of 30, for example, gives "0/30". The
            // leading 0 is fixed text, not a counted value.
            friendLabel_.text = "0/" + DataManager.PlayerData.PlayerInfo.FriendLimit.ToString();

            yield break;
        }
    }
}
