using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// クライアント用の設定を保持するクラス
    /// マスターデータの設定と変更する可能性があり、パフォーマンスやサーバへの負荷がかかる場合にクライアントで行う設定値についてはこちら
    /// 変更する可能性が無い場合にはマスターデータを利用してください
    /// </summary>
    public class ValdezoConfig
    {
        ////////////////////////// カード強化 //////////////////////////

        /// <summary>
        /// カードのカテゴリ一致時の獲得経験値の倍率（＊10000）
        /// 例えば2の場合2倍になる
        /// </summary>
        public const int CardUpgradeCategoryExpRate = 2000;

        /// <summary>
        /// カードの成功時の獲得経験値のボーナス上昇率の成功分子
        /// 例えば1000の場合に成功時に1000件じゃなくてランダムで最大1000件分（BTDCW-3572より）
        /// </summary>
        public const int CardUpgradeBigSuccessNumerator = 3000;

        /// <summary>
        /// カードの大成功の獲得経験値倍率（＊10000)
        /// </summary>
        public const int CardUpgradeBigSuccessExpRate = 5000;

        ////////////////////////// 衣装強化 //////////////////////////

        /// <summary>
        /// 衣装のカテゴリ一致時の獲得経験値の倍率（＊10000）
        /// 例えば2の場合2倍になる
        /// </summary>
        public const int CostumeUpgradeCategoryExpRate = 2000;

        /// <summary>
        /// 衣装の成功時の獲得経験値のボーナス上昇率の成功分子
        /// 例えば1000の場合に成功時に1000件じゃなくてランダムで最大1000件分（BTDCW-3572より）
        /// </summary>
        public const int CostumeUpgradeBigSuccessNumerator = 3000;

        /// <summary>
        /// 衣装の大成功の獲得経験値倍率（＊10000)
        /// </summary>
        public const int CostumeUpgradeBigSuccessExpRate = 5000;

        /// <summary>
        /// 曲のカテゴリ一致時のスコア倍率（＊10000）
        /// 例えば2の場合2倍になる
        /// </summary>
        public const int InGameCardCategotyRate = 4000;

        /// <summary>
        /// 曲のカテゴリ一致時の衣装加算倍率（＊10000)
        /// 例えば2の場合2倍になる
        /// </summary>
        public const int InGameCostumeCategotyRate = 4000;

        /// <summary>
        /// 曲の得意属性一致時のスコア倍率（＊10000）
        /// 例えば2の場合2倍になる
        /// </summary>
        public const int InGameStrongPointSongRate = 1000;

        /// <summary>
        /// 10000の意味を持つ数値
        /// サーバープログラムと合わせるために、数値は10000固定で利用する
        /// </summary>
        public const int TenThousandRate = (int)10000;

        /// <summary>
        /// ゲーム内計算補正率
        /// BTDCW-4612~プロデュースステータス調整（移植）より
        /// </summary>
        public const int InGameLogicCoefficient = 103;

        /// <summary>
        /// 衣装の訴求属性の個数
        /// </summary>
        public const int CostumeAppealCount = 2;

        /// <summary>
        /// 衣装の訴求属性の訂正個数
        /// </summary>
        public const int CostumeAppealRestrictionCount = 1;

        /// <summary>
        /// パフォーマンス時のハートユニットの調整値
        /// BTDCW-7491より
        /// </summary>
        public const int PerformanceHeartUnitAjustment = 400;

        /// <summary>
        /// ガチャ時の知り合いプレイヤーのポイント
        /// </summary>
        public const int GachaPointByFriend = 10; // 知り合いプレイヤー

        /// <summary>
        /// ガチャ時の非知り合いプレイヤーのポイント
        /// </summary>
        public const int GachaPointByOther = 5; // 非知り合いのプレイヤー

        /// <summary>
        /// チュートリアルで利用するダミーのゲストプレイヤーのコード
        /// </summary>
        public const string TutorialDummyGuestPlayerCode = "999999999";

        /// <summary>
        /// チュートリアル時の初期頭衣装
        /// </summary>
        public const int TutorialHeadCostumeId = 200000101;

        /// <summary>
        /// チュートリアル時の初期上半身衣装
        /// </summary>
        public const int TutorialBodyCostumeId = 200000102;

        /// <summary>
        /// チュートリアル時の初期足衣装
        /// </summary>
        public const int TutorialFootCostumeId = 200000103;

        /// <summary>
        /// ライブ開始時に消費するLPのデフォルト値
        /// </summary>
        public const int DefaultNeedLpEasy = 5;

        /// <summary>
        /// ライブ開始時に消費するLPのデフォルト値
        /// </summary>
        public const int DefaultNeedLpNormal = 10;

        /// <summary>
        /// ライブ開始時に消費するLPのデフォルト値
        /// </summary>
        public const int DefaultNeedLpHard = 15;

        /// <summary>
        /// ライブ開始時に消費するLPのデフォルト値
        /// </summary>
        public const int DefaultNeedLpExpert = 20;

        /// <summary>
        /// CESAの表示/非表示条件時刻より前
        /// </summary>
        public const int BeforeCESA = 0;

        /// <summary>
        /// CESAの表示/非表示条件時刻より後
        /// </summary>
        public const int AfterCESA = 1;


        ////////////////////////// マスターコンフィグ //////////////////////////

        /// <summary>
        /// LP回復秒
        /// </summary>
        public const int MasterConfigId_LpRecoverySecond = 1;

        /// <summary>
        /// LP回復量
        /// </summary>
        public const int MasterConfigId_LpRecoveryAmount = 2;

        /// <summary>
        /// 初期状態での、カードの所持数限界値
        /// </summary>
        public const int MasterConfigId_CardOwnLimitBase = 3;

        /// <summary>
        /// 初期状態での、衣装の所持数限界値
        /// </summary>
        public const int MasterConfigId_CostumeOwnLimitBase = 4;

        /// <summary>
        /// ライブプレイ：コンティニュートークンの必須個数
        /// </summary>
        public const int MasterConfigId_NeedStoneCountForContinue = 100;

        /// <summary>
        /// ライブプレイ：ハイスコアリプレイを保存する限界数
        /// </summary>
        public const int MasterConfigId_ReplayDataOwnLimit = 101;

        /// <summary>
        /// LP全回復時に必要な課金石
        /// </summary>
        public const int MasterConfigId_LpFullRecoveryCost = 200;

        /// <summary>
        /// カード容量拡張：増加量
        /// </summary>
        public const int MasterConfigId_CardOwnLimitUnit = 201;

        /// <summary>
        /// カード容量拡張：課金石料金
        /// </summary>
        public const int MasterConfigId_CardOwnLimitUnitCost = 202;

        /// <summary>
        /// カード容量拡張：拡張限界
        /// </summary>
        public const int MasterConfigId_CardOwnLimitBuyLimit = 203;

        /// <summary>
        /// 衣装容量拡張：増加量
        /// </summary>
        public const int MasterConfigId_CostumeOwnLimitUnit = 204;

        /// <summary>
        /// 衣装容量拡張：課金石料金
        /// </summary>
        public const int MasterConfigId_CostumeOwnLimitUnitCost = 205;

        /// <summary>
        /// 衣装容量拡張：拡張限界
        /// </summary>
        public const int MasterConfigId_CostumeOwnLimitBuyLimit = 206;

        /// <summary>
        /// ガチャ単発必要コスト
        /// </summary>
        public const int MasterConfigId_OneGachaCost = 300;

        /// <summary>
        /// ガチャ11連必要コスト
        /// </summary>
        public const int MasterConfigId_ElevenGachaCost = 301;

        /// <summary>
        /// アプリ評価依頼ダイアログ ガチャホーム
        /// </summary>
        public const int MasterConfigId_ReviewHomeAfterGacha = 401;

        /// <summary>
        /// アプリ評価依頼ダイアログ ガチャカウンター
        /// </summary>
        public const int MasterConfigId_ReviewGachaTopAfterGacha = 402;

        /// <summary>
        /// アプリ評価依頼ダイアログ ガチャプレゼント
        /// </summary>
        public const int MasterConfigId_ReviewGiftAfterGacha = 403;

        /// <summary>
        /// アプリ評価依頼ダイアログ 選曲画面 MV消化時
        /// </summary>
        public const int MasterConfigId_ReviewMusicSelectAfterMV = 404;

        /// <summary>
        /// アプリ評価依頼ダイアログ 選曲画面 フルフルコンプリート時
        /// </summary>
        public const int MasterConfigId_ReviewMusicSelectAfterFullFull = 405;

        /// <summary>
        /// アプリ評価依頼ダイアログ 選曲画面 フルコンプリート時
        /// </summary>
        public const int MasterConfigId_ReviewMusicSelectAfterFullCombo = 406;

        /// <summary>
        /// アプリ評価依頼ダイアログ 選曲画面 スコアSS取得時
        /// </summary>
        public const int MasterConfigId_ReviewMusicSelectAfterSS = 407;

        /// <summary>
        /// アプリ評価依頼ダイアログ 選曲画面 スコアS取得時
        /// </summary>
        public const int MasterConfigId_ReviewMusicSelectAfterS = 408;

        /// <summary>
        /// アプリ評価依頼ダイアログ 初ログインのルーム遷移時
        /// </summary>
        public const int MasterConfigId_ReviewFirstRoom = 409;

        /// <summary>
        /// アプリ評価依頼ダイアログ ライブ曲演奏後
        /// ライブ結果画面から着せ替え画面に戻るとき
        /// </summary>
        public const int MasterConfigId_ReviewAfterDressUp = 410;

        /// <summary>
        /// インフォメーション画面を自動で開かない条件時刻
        /// </summary>
        public const int MasterConfigId_InfomationNotAutoOpen = 501;

        /// <summary>
        /// ミラーボーナス：チュートリアルプレイ可能最大回数
        /// </summary>
        public const int MirrorBonusTutorialPlayMaxCount = 3;
    }
}
