using UnityEngine;

using Valdezo.Common;
using Valdezo.Scene;
using Valdezo.Utility;

namespace Valdezo.Data
{
    /// <summary>
    /// Filled when leaving the game scene for the music video and read on the way back, so every
    /// field here must be set before the scene change.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// PrepareGameScene -> MusicVideoScene (-> ResultScene) - GameScene 復帰時に渡すデータ
    /// </summary>
    public class PrepareMusicVideoData
    {
        /// <summary>
        /// シーンに戻る時に表示する画面
        /// </summary>
        [UnityEngine.SerializeField]
        [ReadOnly]
        private GameManager.Displays beforeDisplay_;
        /// <summary>
        /// GameScene から ResultScene に 渡す用 識別ID
        /// </summary>
        [UnityEngine.SerializeField]
        [ReadOnly]
        private int musicId_;

        /// <summary>
        /// GameScene から ResultScene に 渡す用 難易度
        /// </summary>
        [UnityEngine.SerializeField]
        [ReadOnly]
        private int difficulty_;

        /// <summary>
        /// ゲーム画面でのプレイタイプを覚えておく
        /// </summary>
        [UnityEngine.SerializeField]
        [ReadOnly]
        private PlayType playType_;

        /// <summary>
        /// リプレイのプレイID。
        /// </summary>
        [ReadOnly]
        [UnityEngine.SerializeField]
        private int playId_;

        /// <summary>
        /// ユーザーのアバターユニークId
        /// </summary>
        [ReadOnly]
        [UnityEngine.SerializeField]
        private string playerAvatarId_;
        /// <summary>
        /// デッキの情報
        /// </summary>
        [UnityEngine.SerializeField]
        [ReadOnly]
        private DeckInfo deckInfo_;

        /// <summary>
        /// シーンに戻る時に表示する画面
        /// </summary>
        public GameManager.Displays BeforeDisplay_
        {
            get
            {
                return beforeDisplay_;
            }

            set
            {
                beforeDisplay_ = value;
            }
        }

        /// <summary>
        /// GameScene から ResultScene に 渡す用 識別ID
        /// </summary>
        public int MusicId_
        {
            get
            {
                return musicId_;
            }

            set
            {
                musicId_ = value;
            }
        }

        /// <summary>
        /// GameScene から ResultScene に渡す用 難易度
        /// </summary>
        public int Difficulty_
        {
            get
            {
                return difficulty_;
            }
            set
            {
                difficulty_ = value;
            }
        }

        /// <summary>
        /// ゲーム画面でのプレイタイプ
        /// </summary>
        public PlayType PlayType_
        {
            get
            {
                return playType_;
            }

            set
            {
                playType_ = value;
            }
        }

        /// <summary>
        /// リプレイのプレイID。
        /// </summary>
        public int PlayId_
        {
            get
            {
                return playId_;
            }

            set
            {
                playId_ = value;
            }
        }

        /// <summary>
        /// ユーザーのアバターユニークId
        /// </summary>
        public string PlayerAvatarId_
        {
            get
            {
                return playerAvatarId_;
            }

            set
            {
                playerAvatarId_ = value;
            }
        }

        /// <summary>
        /// デッキの情報
        /// </summary>
        public DeckInfo DeckInfo_
        {
            get
            {
                return deckInfo_;
            }
            set
            {
                deckInfo_ = value;
            }
        }

        /// <summary>
        /// データのリセット
        /// </summary>
        public void ResetAllData()
        {
            // Restores the "nothing pending" state so a later return does not reuse the previous
            // song, deck or display.
            BeforeDisplay_ = GameManager.Displays.None;
            MusicId_ = 0;
            Difficulty_ = 0;
            PlayType_ = Valdezo.Utility.PlayType.None;
            // PlayId_ is not cleared here, so a replay ID survives a reset until it is
            // overwritten.
            PlayerAvatarId_ = null;
            DeckInfo_ = null;
            //ここにデータ増えたらリセット
        }
    }
}
