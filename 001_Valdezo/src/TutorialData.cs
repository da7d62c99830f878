using UnityEngine;

/// <summary>
/// チュートリの進行状況とデータ転送の有無を管理するだけのデータ
/// </summary>
[System.Serializable]
public class TutorialData
{
    /// <summary>
    /// チュートリのタブチュートリアル進行状況挙動を主導で判断できるように
    /// 全体判定用のステータスとは別箇にセットしておく
    /// 
    /// タブチュートリアルの挙動の大雑把な分岐用
    /// タブチュートリの基本処理はチュートリの進行度合いに関わらず実行可能
    /// </summary>
    [SerializeField]
    public tutorialStatusType tutorialStatus  { set; get; }  // tutorial status

    /// <summary>
    /// Tutorial Data UAから取得を行ったかどうか
    /// </summary>
    [SerializeField]
    public bool dataTransfer { get; set; }  // tutorial data transfer

    /// <summary>
    /// チュートリアルの進行状況やスキップ状態等を保持するステータス
    /// 基本的にチュートリアル終了までは連番で状態管理を進行
    /// それぞれの状態によって挙動が異なるための変数
    /// ステータス進行は基本的にRead/Writeの都合上後から挿入できないことから番号が飛んでいる
    /// </summary>
    public enum TutorialState : int
    {
        /// <summary>
        /// Values are spaced apart because saved states are read back as numbers; inserting a step
        /// must use a free number between neighbours and never renumber existing ones.
        /// </summary>
        PreTitleMigration = 200,                   /// Display:MigrationTutorial

        PreTitleTerms                   = 300,      /// Tutorial_200 利用規約取得    
        TermsView                       = 500,      /// Tutorial_300 利用規約画面遷移前

        TermsNo                         = 600,      /// Tutorial_300 利用規約画面遷移前
        TermsOk                         = 700,      /// Tutorial_300 利用規約に同意
        OpeningMovieSkip                = 900,      /// Tutorial_700 オープニングムービースキップ
        OpeningMovieEnd                 = 1000,     /// Tutorial_800 オープニングムービー再生完了

        TitleStart                      = 1200,      /// 説明はなく　強制でタイトル画面へ遷移させる
        UserEntry                       = 2700,      /// Tutorial_600 ユーザー名登録
        UserEntrySubmit                 = 2900,     /// Tutorial_600 ユーザー名登録した

        CenterGirlChoise                = 3500,     /// Tutorial_1600 センター手持ち少女未選択
        CenterGirlSelfIntroduction      = 3900,     /// Tutorial_1800 展開先へ遷移可能
        CenterGirlInvitation            = 4000,     /// Tutorial_1900 センター手持ち少女決定

        GirlsGachaStart                 = 4500,     /// Display:GachaGirl Tutorial_2200 ガチャ召喚前
        GirlsGachaSubmit                = 4900,     /// Tutorial_2300 ガチャを召喚した
        GirlsGachaResultStart           = 5100,     /// Tutorial_2400 ガチャ結果表示タブ待ち
        GirlsGachaResultFinish          = 5500,     /// Tutorial_2500 ガチャの結果が表示された

        LessonBefore                    = 6300,     /// Tutorial_3000 LessonSelectメニュー前？
        LessonBeforeStart               = 6500,     /// Tutorial_3100 LessonSelectメニュー遷移前
        LessonSelectMusic               = 6800,     /// Tutorial_3300 Lessonメニュー時
        LessonSelectGuest               = 7000,     /// Tutorial_3500
        LessonSelectUnit                = 7200,     /// Display:レッスンゲームメニュー画面 Tutorial_3600 センター手持ち少女選択 難易度は初級のみ
        LessonReady                     = 7500,     /// レッスン開始準備

        SpecialLessonMovie1No           = 7700,     /// Display:Confirm Tutorial_3900 チュートリアル専用無料レッスン確認（初級ゲーム開始前）
        SpecialLessonMovie1Ok           = 7800,     /// Tutorial_3900 チュートリアル専用無料レッスン確認（初級ゲーム開始前）
        SpecialLesson1_1Skip            = 8000,     /// Tutorial_4000 チュートリアル専用初級無料レッスン1小節目説明終了
        SpecialLesson1_2Skip            = 8200,     /// Tutorial_4100 チュートリアル専用初級無料レッスン2小節目説明終了
        SpecialLesson1_3Skip            = 8400,     /// Tutorial_4200 チュートリアル専用初級無料レッスン3小節目説明終了
        SpecialLesson1Finish            = 8500,     /// Tutorial_4300 初級チュートリアル無料レッスン終了

        SpecialLessonMovie2No           = 8700,     /// Display:Confirm Tutorial_3900 チュートリアル専用無料レッスン確認（上級ゲーム開始前）
        SpecialLessonMovie2Ok           = 8800,     /// Tutorial_3900 チュートリアル専用無料レッスン確認（上級ゲーム開始前）
        SpecialLesson2_1Skip            = 9000,     /// Tutorial_4400 チュートリアル専用初級無料レッスン1小節目説明終了
        SpecialLesson2Finish            = 9100,     /// Tutorial_4500 上級チュートリアル無料レッスン終了

        PeformanceLessonDescriptionStart = 9200,    /// Tutorial_4600 本番レッスン説明開始（初級Lesson前）
        PeformanceLessonDescriptionFinish = 9500,   /// Tutorial_4900 本番Lesson説明終了（上級Lesson前）

        PerformanceLessonClear          = 10000,    /// Tutorial_5000 上級Lesson終了 

        TutorialCompleteScreen1         = 10400,    /// チュートリアル完了画面１
        TutorialCompleteScreen2         = 10600,    /// チュートリアル完了画面２
        TutorialFinish                  = 10800,    /// チュートリアル終了
    }

    /// <summary>
    /// チュートリの進行状況やスキップ状況に対する状態
    /// タブ毎に必ず始めるべきステートをリスト型で保持する事で、前の処理を記憶し更新ができる
    /// どのステータスの時にタブに対してリストへ挿入する値が変わったりが必要かを計算する必要があるため１対多
    /// </summary>
    public enum tutorialStatusType : int
    {
        /// <summary>
        /// 0 is the judging state that comes before TutorialInit (100), so an unset status sorts
        /// below every real step.
        /// </summary>
        TutorialJudgement = 0,                        /// タブ判定用の初期値

        TutorialInit = 100,                         /// チュートリアル初期状態

        PreTitleMigration = 200,                   /// Display:MigrationTutorial

        PreTitleTerms = 300,                        /// Tutorial_200 利用規約取得    
        TermsView = 500,                            /// Tutorial_300 利用規約画面遷移前

        TermsNo = 600,                              /// Tutorial_300 利用規約画面遷移前
        TermsOk = 700,                              /// Tutorial_300 利用規約に同意
        OpeningMovieSkip = 900,                     /// Tutorial_700 オープニングムービースキップ
        OpeningMovieEnd = 1000,                     /// Tutorial_800 オープニングムービー再生完了

        /// <summary>
        /// Shares 1200 with TitleStart in TutorialState, and most numbers match that enum, so the
        /// two can be cast into each other; a changed value must be changed in both.
        /// </summary>
        TutorialAfterDownload = 1200,               /// 説明はなくスタートボタンタップ後にタイトルを経由する場合は若干チュートリの進行と絡むため終了位置をずらす

        LeaderRegist = 2700,                        /// Tutorial_600 ユーザー名登録
        LeaderRegistSubmit = 2900,                  /// Tutorial_600 ユーザー名登録した
        /// <summary>
        /// These extra steps (3000, 4200, 5000, 6600, 6610, 7900, 8900, 9800) exist only in this
        /// enum and fall in gaps of the other, so they have no match when cast across.
        /// </summary>
        TutorialAfterRegistration = 3000,           /// ユーザー登録後展開開始位置周辺の処理

        CenterGirlChoise =  3500,                   /// Tutorial_1600 センター手持ち少女未選択
        CenterGirlSelfIntroduction = 3900,          /// 自己紹介完了からセンター候補画面遷移までのシーン読み込みを待機する事でセンターキャラ画面遷移直後を判定する
        CenterGirlInvitation = 4000,                /// Tutorial_1900 センター手持ち少女決定
        TutorialAftetCenterGirlSelect = 4200,       /// センター手持ち少女選択完了後毎度復帰時に通る部分

        GirlsGachaStart = 4500,                     /// Display:GachaGirl Tutorial_2200 ガチャ召喚前
        GirlsGachaSubmit = 4900,                    /// Tutorial_2300 ガチャを召喚した
        TutorialFreeGachaAnimation = 5000,          /// 無料カード演出瞬間
        GirlsGachaResultStart = 5100,               /// Tutorial_2400 ガチャ結果表示タブ待ち
        GirlsGachaResultFinish = 5500,              /// Tutorial_2500 ガチャの結果が表示された

        LessonBefore = 6300,                        /// Tutorial_3000 LessonSelectメニュー前
        LessonBeforeStart = 6500,                   /// Tutorial_3100 LessonSelectメニュー遷移前
        TutorialCenterGirl = 6600,                  /// センターキャラSS登場時間分
        TutorialMyPageTop = 6610,                   /// マイページトップ

        LessonSelectMusic = 6800,                   /// Tutorial_3300 Lessonメニュー時
        LessonSelectGuest = 7000,                   /// Tutorial_3500
        LessonSelectUnit = 7200,                    /// Display:レッスンゲームメニュー画面 Tutorial_3600 センター手持ち少女選択 難易度は初級のみ
        TutorialDemonstrationMovie = 7500,          /// デモンストレーションムービー分の時間経過

        SpecialLessonMovie1No = 7700,                /// Display:Confirm Tutorial_3900 チュートリアル専用無料レッスン確認（初級ゲーム開始前）
        SpecialLessonMovie1Ok = 7800,               /// Tutorial_3900 チュートリアル専用無料レッスン確認（初級ゲーム開始前）
        SpecialLesson1 = 7900,                      /// Tutorial_4000 開始可能
        SpecialLesson1_1Skip = 8000,                /// Tutorial_4000 チュートリアル専用初級無料レッスン1小節目説明終了
        SpecialLesson1_2Skip = 8200,                /// Tutorial_4100 チュートリアル専用初級無料レッスン2小節目説明終了
        SpecialLesson1_3Skip = 8400,                /// Tutorial_4200 チュートリアル専用初級無料レッスン3小節目説明終了
        SpecialLesson1Finish = 8500,                /// Tutorial_4300 初級チュートリアル無料レッスン終了

        SpecialLessonMovie2No = 8700,               /// Display:Confirm Tutorial_3900 チュートリアル専用無料レッスン確認（上級ゲーム開始前）
        SpecialLessonMovie2Ok = 8800,               /// Tutorial_3900 チュートリアル専用無料レッスン確認（上級ゲーム開始前）
        SpecialLesson2 = 8900,                      /// Tutorial_4400 開始可能
        SpecialLesson2_1Skip = 9000,                /// Tutorial_4400 チュートリアル専用初級無料レッスン1小節目説明終了
        TutorialDemonstrationMovieFin = 9100,       /// Tutorial_4500 上級チュートリアル無料レッスン終了

        PeformanceLessonDescriptionStart = 9200,    /// Tutorial_4600 本番レッスン説明開始（初級Lesson前）
        PeformanceLessonPractice = 9500,            /// Tutorial_4900 本番Lesson説明終了（上級Lesson前）

        TutorialLessonClearTemporary = 9800,        /// 練習レッスンクリア

        PerformanceLessonClear = 10000,             /// Tutorial_5000 上級Lesson終了 

        TutorialCompleteScreen1 = 10400,            /// チュートリアル完了画面１
        TutorialPresentEvent = 10600,               /// Tutorial_5500 チュートリアルプレゼント付与案内画面

        /// <summary>
        /// Ends at 11200, while TutorialState ends at 10800, so a check for "finished" has to use
        /// the enum it reads.
        /// </summary>
        TutorialFinished = 11200,                   /// チュートリアル終了（チュートリアル非表示は更に後ろで良い）
        TutorialFinishedAfter = 11300,              /// 空白 本来インストカード付与周り

        // Other names the screens use for the steps above.
        tutorialFailed = OpeningMovieEnd,
        tutorial = TutorialAfterDownload,
        FirstGachaStart = CenterGirlChoise,
        TutorialCenterGirlsStart = TutorialCenterGirl,
        TutorialMovieScene = TutorialDemonstrationMovie,
        TutorialLessonPart3 = PeformanceLessonDescriptionStart,
        ResultTemporaryEnd = TutorialLessonClearTemporary,
        TutorialEnd = TutorialFinished,
        TutorialClearScreen = TutorialCompleteScreen1,
        MainTutorialFinishedBefore = TutorialCompleteScreen1,
        TutorialHomeTop = TutorialPresentEvent,
        TutorialGetRenne = TutorialPresentEvent,
        CampaignActEvent = TutorialPresentEvent,
        TutorialEventAttention = TutorialFinished,
        CompleteTutorial = TutorialFinished,
        CompleteDailyProductsPremessage = TutorialFinished,
        PlayEvent_3 = TutorialFinished,
    }

}
