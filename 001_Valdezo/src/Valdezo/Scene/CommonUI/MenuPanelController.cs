/*
 * Handles the menu's panels and badges beneath Menu. SetActive shows or hides the menu by alpha.
 * The private Start, End, SetOpen and SetClose methods, none called within this class, set
 * IsAnimation_, the background, the modal layer and the avatar touch flag, and Menu polls
 * IsAnimation_ to wait for an animation. SetIconBadge and SetGiftBadge read counts from
 * BrowseUtility and DataManager, update each badge, and shift count badges sideways when a
 * neighbouring badge is visible, using positions saved in Start. Start also places the menu button
 * from the common UI panel's corners.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.Data;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// 共通UIメニューのアニメーション部分を扱うクラス.
    /// </summary>
    public class MenuPanelController : MonoBehaviour
    {
        #region SerializeField

        /// <summary>
        /// 共通UIメニュー本体のPanel.
        /// </summary>
        [SerializeField]
        private UIPanel menuPanel_;

        /// <summary>
        /// 共通UIメニュー背景.
        /// </summary>
        [SerializeField]
        private UISprite menuBG_;

        /// <summary>
        /// 共通UIメニュー時のモーダルレイヤー.
        /// </summary>
        [SerializeField]
        private UIPanel menuModalLayer_;

        /// <summary>
        /// 共通UIメニューボタン.
        /// </summary>
        [SerializeField]
        private GameObject menuButton_;

        /// <summary>
        /// プレイボタン通知数字バッジ.
        /// </summary>
        [SerializeField]
        private MenuCountBadge playMusicCountBadge_;

        /// <summary>
        /// ガチャボタンバッジ.
        /// </summary>
        [SerializeField]
        private UISprite gachaBadge_;

        /// <summary>
        /// 招待ボタンバッジ.
        /// </summary>
        [SerializeField]
        private UISprite invitationBadge_;

        /// <summary>
        /// ストーリーアクセスバッジ.
        /// </summary>
        [SerializeField]
        private UISprite storyAccessBadge_;

        /// <summary>
        /// エピソードボタン通知バッジ数字.
        /// </summary>
        [SerializeField]
        private MenuCountBadge storyCountBadge_;

        /// <summary>
        /// ショップボタンバッジ.
        /// </summary>
        [SerializeField]
        private UISprite saleBadge_;

        /// <summary>
        /// フレンドボタンバッジ.
        /// </summary>
        [SerializeField]
        private UISprite friendBadge_;

        /// <summary>
        /// メッセージボタン通知数字バッジ.
        /// </summary>
        [SerializeField]
        private MenuCountBadge messageCountBadge_;

        /// <summary>
        /// プレゼントボタン通知バッジ数字.
        /// </summary>
        [SerializeField]
        private MenuCountBadge giftCountBadge_;

        /// <summary>
        /// 招待バッジの親オブジェクト.
        /// </summary>
        [SerializeField]
        private GameObject invitationBadgeRoot_;
        #endregion
#region Private Field

        /// <summary>
        /// バッジを並べる際の間隔.
        /// </summary>
        private const int BadgeDistance = 80;

        /// <summary>
        /// ボタンの位置から横幅を求めるための傾き.
        /// </summary>
        private readonly float ButtonPositionTangent_ = 18.1f;

        /// <summary>
        /// エピソード通知バッジ数字の元の相対位置情報保存用.
        /// </summary>
        private Vector3 storyCountBadgePos_;

        /// <summary>
        /// メッセージボタン通知バッジ数字の元の相対位置情報保存用.
        /// </summary>
        private Vector3 messageCountBadgePos_;
        #endregion

        #region Properties

        /// <summary>
        /// メニュー本体のPanelを返す.
        /// </summary>
        public UIPanel CachedPanel_ { get { return menuPanel_; } }

        /// <summary>
        /// アニメーション中かどうかを返す.
        /// </summary>
        public bool IsAnimation_ { get; private set; }
        #endregion

        #region Method

        /// <summary>
        /// 初期処理.
        /// </summary>
        private void Start()
        {
            // バッジの表示順序を操作する都合上事前取得.
            storyCountBadgePos_ = storyCountBadge_.ParentTransform_.localPosition;
            // Original positions of the two count badges are saved here, and SetStoryBadge and
            // SetFriendBadge restore them when no neighbour badge pushes them aside, so those
            // methods rely on Start having run.
            messageCountBadgePos_ = messageCountBadge_.ParentTransform_.localPosition;

            // The menu starts closed: modal layer hidden and avatar touch allowed.
            menuModalLayer_.cachedGameObject.SetActive(false);
            AvatarRenderTextureManager.Instance.isEnableTouch_ = true;

            // 解像度が違う場合、メニューの紐（Sprite）の位置が間違うので、動的に変更.
            Transform menuButtonTransform = menuButton_.transform;
            // Corner coordinates of the common UI panel in its local space; only the first
            // corner's y is used below.
            Vector3[] localHeightHalfByWidth = CommonUIManager.Instance_.Panel_.localCorners;
            Vector3 menuButtonPosition = menuButtonTransform.localPosition;
            UIWidget uiWidget = menuButton_.GetComponent<UIWidget>();
            // The button centre is placed half its height above the first corner's y, moved into
            // the parent's space by subtracting the parent's local y; with corner y -540, parent y
            // 0 and height 100, y = -540 + 50 = -490.
            menuButtonPosition.y = localHeightHalfByWidth[0].y - menuButtonTransform.parent.localPosition.y + (uiWidget.localSize.y * 0.5f);
            // x follows from y along the slope 18.1 with offset -135; for y = -490, x = -490 /
            // 18.1 - 135 ≈ -162.1.
            menuButtonPosition.x = menuButtonPosition.y / ButtonPositionTangent_ - 135;
            menuButton_.transform.localPosition = menuButtonPosition;
        }

        /// <summary>
        /// メニューを開くアニメーション開始時のメソッド.
        /// </summary>
        private void StartOpenAnimation()
        {
            // Setting IsAnimation_ true is what Menu.WaitUntilEndAnimation waits on.
            IsAnimation_ = true;
            menuBG_.cachedGameObject.SetActive(true);
            // The modal layer stays on from the start of opening until closing starts.
            menuModalLayer_.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// メニューを開くアニメーション終了時のメソッド.
        /// </summary>
        private void EndOpenAnimation()
        {
            // The open end keeps touch off, the same as SetOpen.
            AvatarRenderTextureManager.Instance.isEnableTouch_ = false;
            // Clearing the flag here ends Menu.WaitUntilEndAnimation's loop.
            IsAnimation_ = false;
            menuBG_.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// メニューを閉じるアニメーション開始時のメソッド.
        /// メニューバーの座標を元に戻すため、隠して開始する.
        /// </summary>
        private void StartCloseAnimation()
        {
            IsAnimation_ = true;
            menuBG_.cachedGameObject.SetActive(true);
            // The modal layer is hidden as soon as closing starts, while the background stays
            // until the close ends.
            menuModalLayer_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// メニューを閉じるアニメーション終了時のメソッド.
        /// </summary>
        private void EndCloseAnimation()
        {
            // Restores the touch that Menu.PlayMenuAnimation turned off.
            AvatarRenderTextureManager.Instance.isEnableTouch_ = true;
            IsAnimation_ = false;
            menuBG_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// メニューを完全に開くアニメーションにするメソッド.
        /// animatorのフレームでしていした場所にステートが存在しないときにおそらくなるアニメーションイベントから呼ばれる.
        /// </summary>
        private void SetOpen()
        {
            // Leaves the same end state as EndOpenAnimation, so either path clears IsAnimation_
            // and keeps touch off.
            IsAnimation_ = false;
            menuBG_.cachedGameObject.SetActive(true);
            AvatarRenderTextureManager.Instance.isEnableTouch_ = false;
        }

        /// <summary>
        /// メニューを完全に閉じるアニメーションにするメソッド.
        /// animatorのフレームでしていした場所にステートが存在しないときにおそらくなるアニメーションイベントから呼ばれる.
        /// </summary>
        private void SetClose()
        {
            // Leaves the same end state as EndCloseAnimation, with the background hidden and touch
            // back on.
            IsAnimation_ = false;
            menuBG_.cachedGameObject.SetActive(false);
            AvatarRenderTextureManager.Instance.isEnableTouch_ = true;
        }

        /// <summary>
        /// 共通UIメニューをアクティブ状態にするメソッド.
        /// </summary>
        /// <param name="isActive">visibleフラグ.</param>
        public void SetActive(bool isActive)
        {
            // Only alpha changes, so the GameObjects stay active, and the modal layer's alpha
            // always follows the panel's.
            if (isActive)
            {
                CachedPanel_.alpha = 1f;
                menuModalLayer_.alpha = 1f;
            }
            else
            {
                CachedPanel_.alpha = 0f;
                menuModalLayer_.alpha = 0f;
            }
        }

        /// <summary>
        /// メニューアイコンバッジの表示非表示を切り替えるメソッド.
        /// </summary>
        /// <returns>true:いずれかのボタンのバッジ表示中, false:全ボタンのバッジ非表示中.</returns>
        public bool SetIconBadge()
        {
            // いずれかのボタンのバッジ表示中かどうか
            bool result = false;

            // プレイ
            if (SetPlayBadge())
            {
                result = true;
            }

            // 招待
            if (SetInviteBadge())
            {
                result = true;
            }

            // ストーリー
            if (SetStoryBadge())
            {
                result = true;
            }

            // ショップ
            if (SetShopBadge())
            {
                result = true;
            }

            // フレンド
            if (SetFriendBadge())
            {
                result = true;
            }

            // result is true if any badge is shown; each Set* method is called in turn regardless
            // of earlier results, because each one also updates its own badge visuals.
            return result;
        }

        /// <summary>
        /// プレゼントバッジの表示非表示を切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示中, false:バッジ非表示中.</returns>
        public bool SetGiftBadge()
        {
            // プレゼントのカウント情報取得
            int itemNo = DataManager.PlayerData.PlayerInfo.GiftCount;

            // 指定したバッジインスタンスのカウント数更新
            giftCountBadge_.UpdateCount(itemNo);

            // プレゼントのカウントが0より大きい場合はバッジ表示フラグをtrueでリターン
            return itemNo > 0;
        }

        /// <summary>
        /// プレイバッジのカウント表示とON,OFFを切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示, false:バッジ非表示.</returns>
        private bool SetPlayBadge()
        {
            // プレイバッジ表示判定用のカウント情報取得
            int badgeIndex = BrowseUtility.IsShowBadge(BadgeCategory.PlayMusic);

            // バッジインスタンスのカウント数更新
            playMusicCountBadge_.UpdateCount(badgeIndex);

            // バッジ表示フラグ判定
            return (badgeIndex > 0);
        }

        /// <summary>
        /// 招待バッジのカウント表示とON,OFFを切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示, false:バッジ非表示.</returns>
        private bool SetInviteBadge()
        {
            // バッジ表示フラグ格納用
            bool isShowBadge = false;

            // 無料ガチャバッジ
            if (BrowseUtility.IsShowBadge(BadgeCategory.FreeGacha) == 0)
            {
                // The free-gacha badge shows only when IsShowBadge returns exactly 0, and that
                // also sets isShowBadge, which the invitation placement below reads.
                gachaBadge_.gameObject.SetActive(true);
                isShowBadge = true;
            }
            else
            {
                gachaBadge_.gameObject.SetActive(false);
            }

            // 招待バッジ
            // ガチャバッジと招待バッジが両方表示される場合は招待バッジをずらす
            if (BrowseUtility.IsShowBadge(BadgeCategory.CenterGirlInvite) != 0)
            {
                if (isShowBadge)
                {
                    // When both are shown, the invitation root is moved 80 to the right, to (80,
                    // 0, 0), so the two do not overlap; shown alone, it returns to the local
                    // origin.
                    invitationBadgeRoot_.transform.localPosition = Vector3.right * BadgeDistance;
                }
                else
                {
                    invitationBadgeRoot_.transform.localPosition = Vector3.zero;
                }

                invitationBadge_.gameObject.SetActive(true);
                isShowBadge = true;
            }
            else
            {
                invitationBadge_.gameObject.SetActive(false);
            }

            // True if either the gacha or the invitation badge is visible.
            return isShowBadge;
        }

        /// <summary>
        /// ストーリーバッジのカウント表示とON,OFFを切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示, false:バッジ非表示.</returns>
        private bool SetStoryBadge()
        {
            // エピソードのひとつ目（アクセスバッジ）（新着バッジ）
            bool accessBadge = BrowseUtility.IsShowBadge(BadgeCategory.StoryView) > 0;
            // The access badge shows for any positive StoryView count.
            storyAccessBadge_.gameObject.SetActive(accessBadge);

            // エピソードのふたつ目（未読バッジ）（通知数バッジ）
            int storyBadgeNum = BrowseUtility.IsShowBadge(BadgeCategory.Story);
            if (storyBadgeNum > 0)
            {
                if (accessBadge)
                {
                    // With both story badges shown, the count badge goes 80 to the right of the
                    // access badge, otherwise back to its position saved in Start; the position
                    // only changes for a positive count.
                    storyCountBadge_.ParentTransform_.localPosition = storyAccessBadge_.cachedTransform.localPosition + (Vector3.right * BadgeDistance);
                }
                else
                {
                    storyCountBadge_.ParentTransform_.localPosition = storyCountBadgePos_;
                }
            }

            // Called even for 0 or less, and UpdateCount then hides the count badge.
            storyCountBadge_.UpdateCount(storyBadgeNum);

            return accessBadge || storyBadgeNum > 0;
        }

        /// <summary>
        /// ショップバッジのカウント表示とON,OFFを切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示, false:バッジ非表示.</returns>
        private bool SetShopBadge()
        {
            // バッジ表示フラグ格納用
            bool isShowBadge = false;

            // セールバッジ
            if (BrowseUtility.IsShowBadge(BadgeCategory.Sale) != 0)
            {
                // Any nonzero Sale value, negative included, shows the sale badge.
                isShowBadge = true;
            }

            saleBadge_.gameObject.SetActive(isShowBadge);

            // バッジ表示フラグ判定
            return isShowBadge;
        }

        /// <summary>
        /// フレンドバッジのカウント表示とON,OFFを切り替えるメソッド.
        /// </summary>
        /// <returns>true:バッジ表示, false:バッジ非表示.</returns>
        private bool SetFriendBadge()
        {
            // New and unapproved friend counts are summed, and the badge shows for a positive sum;
            // for example 2 new and 0 unapproved give 2, so it is shown.
            int friendBadgeNum = BrowseUtility.IsShowBadge(BadgeCategory.FriendNew);
            friendBadgeNum += BrowseUtility.IsShowBadge(BadgeCategory.FriendUnapprove);

            friendBadge_.gameObject.SetActive(friendBadgeNum > 0);

            // 未承認確認、申請中フレンド情報ありか、もしくは
            // 新着情報フレンド名あり
            if (friendBadgeNum > 0)
            {
                // The message count badge is moved 80 right of the friend badge before its
                // visibility is decided, and UpdateCount below hides it for a count of 0 or less.
                messageCountBadge_.ParentTransform_.localPosition = friendBadge_.cachedTransform.localPosition + (Vector3.right * BadgeDistance);
            }
            else
            {
                messageCountBadge_.ParentTransform_.localPosition = messageCountBadgePos_;
            }

            int messageBadgeNum = BrowseUtility.IsShowBadge(BadgeCategory.FriendMessage);

            messageCountBadge_.UpdateCount(messageBadgeNum);

            // True if either the friend badge or the message count is positive.
            return (friendBadgeNum > 0) || (messageBadgeNum > 0);
        }
        #endregion
    }
}
