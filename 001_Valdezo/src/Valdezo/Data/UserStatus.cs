/*
 * Holds the current player's status: identity, level and experience, stamina with its last update
 * time, the two currency counts, friend counts, card and costume lists, and the player token. The
 * copy constructor copies each property across from another instance. UpdateStamina rewrites the
 * stamina pair together.
 */
namespace Valdezo.Data
{
    /// <summary>
    /// 現在のプレイヤーのステータスを確認できるクラス
    /// </summary>
    public class UserStatus
    {
        public UserStatus()
        {

        }
        public UserStatus( UserStatus userStatus )
        {
            // A null source is logged as an error and leaves the new instance at its defaults
            // (nulls and zeros) instead of throwing.
            if(userStatus == null)
            {
                Debug.Log.Error( "Error. userStatus is null" );
                return;
            }
            //パラメータの引数が Nullでなければ 同じ内容のインスタンスを返す人
            userId_ = userStatus.userId_;
            userFirstName_ = userStatus.userFirstName_;
            userLastName_ = userStatus.userLastName_;
            level_ = userStatus.level_;
            exp_ = userStatus.exp_;
            expMax_ = userStatus.expMax_;
            stamina_ = userStatus.stamina_;
            staminaMax_ = userStatus.staminaMax_;
            lastStaminaUpdateTime_ = userStatus.lastStaminaUpdateTime_;
            crystal_ = userStatus.crystal_;
            gal_ = userStatus.gal_;
            friend_ = userStatus.friend_;
            friendMax_ = userStatus.friendMax_;
            // The card and costume lists are assigned by reference, so the copy and the source
            // share the same list objects, and adding to one shows in the other. Reassigning a
            // number or string property on one instance does not change the other.
            playerCardInfoList_ = userStatus.playerCardInfoList_;
            costumeStatusList_ = userStatus.costumeStatusList_;
            playerToken_ = userStatus.playerToken_;
        }
        /// <summary>
        /// ユーザーの名前のID
        /// </summary>
        public string userId_ { get; set; }
        /// <summary>
        /// ユーザーの名前
        /// </summary>
        public string userFirstName_ { get; set; }
        /// <summary>
        /// ユーザー苗字
        /// </summary>
        public string userLastName_ { get; set; }
        /// <summary>
        /// 現在プレイヤーのレベル
        /// </summary>
        public int level_ { get; set; }
        /// <summary>
        /// EXPの量
        /// </summary>
        public int exp_ { get; set; }
        /// <summary>
        /// 最大のEXP
        /// </summary>
        public int expMax_ { get; set; }
        /// <summary>
        /// 現在のスタミナ
        /// </summary>
        public int stamina_ { get; set; }
        /// <summary>
        /// スタミナ最大値
        /// </summary>
        public int staminaMax_ { get; set; }
        /// <summary>
        /// 最終スタミナ更新時間
        /// </summary>
        public uint lastStaminaUpdateTime_ { get; set; }
        /// <summary>
        /// クリスタルの数
        /// </summary>
        public int crystal_ { get; set; }
        /// <summary>
        /// スーパークリスタルの数
        /// </summary>
        public int gal_ { get; set; }
        /// <summary>
        /// friend_ and friendMax_ are plain counts with no check that friend_ stays within
        /// friendMax_. The same holds for stamina_ against staminaMax_ and exp_ against expMax_.
        /// </summary>
        public int friend_ { get; set; }
        public int friendMax_ { get; set; }
        public System.Collections.Generic.List<PlayerCardInfo> playerCardInfoList_ { get; set; }
        public System.Collections.Generic.List<CostumeStatus> costumeStatusList_ { get; set; }
        /// <summary>
        /// プレイヤートークン
        /// </summary>
        public string playerToken_ { get; set; }

        /// <summary>
        /// ステータスを更新します
        /// </summary>
        /// <param name="stamina"> 更新後の値 </param>
        /// <param name="lastStaminaUpdateTime"> 更新後の値 </param>
        public void UpdateStamina( int stamina, uint lastStaminaUpdateTime )
        {
            // Both values are set in one call so the stamina count and its update time stay
            // paired. Neither value is checked against staminaMax_.
            stamina_ = stamina;
            lastStaminaUpdateTime_ = lastStaminaUpdateTime;
        }

    }
}
