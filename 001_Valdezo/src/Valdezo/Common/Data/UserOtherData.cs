namespace Valdezo.Common.Data
{
    /// <summary>
    /// ユーザーのその他の情報を管理するクラス
    /// </summary>
    public class UserOtherData
    {
        /// <summary>
        /// 自己紹介文<br/>
        /// </summary>
        /// <value>The self introduction.</value>
        public static string selfIntroduction_
        {
            // Static, so one introduction text is shared by the whole app and not kept per user
            // object.
            get;
            set;
        }
    }

    /// <summary>
    /// プロフィールで見れる他ユーザーのメッセージ情報
    /// </summary>
    public struct MessageStruct
    {
        /// <summary>
        /// メッセージ送信者のユニークID
        /// </summary>
        public string fromUserId_ { get; set; }
        /// <summary>
        /// メッセージ内容
        /// </summary>
        public string message_ { get; set; }
        /// <summary>
        /// 送られた日付
        /// メッセージ編集の際はここから
        /// 四年表記 [yyyy-MM-dd]
        /// 四年表記 [HH:mm]
        /// hogehoge年hoge月hoge日 のように編集
        /// (11時33分も同様)
        /// </summary>
        public ulong dateTime_ { get; set; }
    }

    /// <summary>
    /// 他ユーザー情報
    /// </summary>
    public struct OtherPlayerData
    {
        /// <summary>
        /// ユーザーID
        /// </summary>
        public string id_ { get; set; }
        /// <summary>
        /// ユーザー名称
        /// </summary>
        public string nickName_ { get; set; }
        /// <summary>
        /// プレイヤーのレベル
        /// </summary>
        public int lv_ { get; set; }
        /// <summary>
        /// リーダーカードのシリアルID
        /// </summary>
        public string leaderCardSerialId_ { get; set; }
        /// <summary>
        /// プロフィール説明文（自己紹介）
        /// </summary>
        public string introductionStr_ { get; set; }
        /// <summary>
        /// リーダースキルのレベル
        /// </summary>
        public int leaderLv_ { get; set; }
        /// <summary>
        /// リーダースキルによって上昇したスキルのレベル
        /// </summary>
        public int skillLv_ { get; set; }
        /// <summary>
        /// 全体アタックの上昇分
        /// </summary>
        public int attack_ { get; set; }
        /// <summary>
        /// 全体ライフの上昇分
        /// </summary>
        public int vitality_ { get; set; }
        /// <summary>
        /// Kept as a raw number like the message date, with no conversion here.
        /// </summary>
        public ulong listInDate_ { get; set; }
    }
    /// <summary>
    /// アバター情報構造体
    /// </summary>
    public struct OtherPlayerAvatarData
    {
        /// <summary>
        /// アイテムシリアルID
        /// </summary>
        public string serialId_ { get; set; }
        /// <summary>
        /// 装備中の頭の衣装シリアルID
        /// </summary>
        public string useHeadClothSerialId_ { get; set; }
        /// <summary>
        /// 装備中の服の衣装シリアルID
        /// </summary>
        public string useBodyClothSerialId_ { get; set; }
        /// <summary>
        /// 装備中のアンダー服の衣装シリアルID
        /// </summary>
        public string useUnderBodySerialId_ { get; set; }
        /// <summary>
        /// アバターレベル
        /// </summary>
        public int lv_ { get; set; }
        /// <summary>
        /// リーダースキルによって上昇したスキルのレベル
        /// </summary>
        public int skillLv_ { get; set; }
        /// <summary>
        /// 全体アタックの上昇分
        /// </summary>
        public int attack_ { get; set; }
        /// <summary>
        /// 全体ライフの上昇分
        /// </summary>
        public int vitality_ { get; set; }

        /// <summary>
        /// Lists every field in declared order for logging; a new field has to be added both to the
        /// format string and to the argument list.
        /// </summary>
        public override string ToString()
        {
            return string.Format( "[OtherPlayerAvatarData: serialId_={0}, useHeadClothSerialId_={1}, useBodyClothSerialId_={2}, useUnderBodySerialId_={3}, lv_={4}, skillLv_={5}, attack_={6}, vitality_={7}]"
                                   , serialId_
                                   , useHeadClothSerialId_
                                   , useBodyClothSerialId_
                                   , useUnderBodySerialId_
                                   , lv_
                                   , skillLv_
                                   , attack_
                                   , vitality_ );
        }
    }
}
