using UnityEngine;
/// <summary>
/// シーン
/// </summary>
public class ProjectScene : PartialEnum<ProjectScene>{
	/// <summary>
	/// 起動時の確認処理
	/// </summary>
	public static ProjectScene PreTitleScene{get{return GetValue("PreTitleScene");}}
	/// <summary>
	/// データダウンロード
	/// </summary>
	public static ProjectScene FirstDownLoadScene{get{return GetValue("FirstDownLoadScene");}}
	/// <summary>
	/// タイトル
	/// </summary>
	public static ProjectScene TitleScene{get{return GetValue("TitleScene");}}
	/// <summary>
	/// ダンス
	/// </summary>
	public static ProjectScene DanceScene{get{return GetValue("DanceScene");}}
	/// <summary>
	/// ホーム
	/// </summary>
	public static ProjectScene HomeScene{get{return GetValue("HomeScene");}}
	/// <summary>
	/// グループ管理
	/// </summary>
	public static ProjectScene MenuScene{get{return GetValue("MenuScene");}}
	/// <summary>
	/// リザルト
	/// </summary>
	public static ProjectScene ResultScene{get{return GetValue("ResultScene");}}
	/// <summary>
	/// シーンテスト
	/// </summary>
	public static ProjectScene TestScene{get{return GetValue("TestScene");}}
	/// <summary>
	/// インゲーム
	/// </summary>
	public static ProjectScene InGameScene{get{return GetValue("InGameScene");}}
	/// <summary>
	/// 衣装
	/// </summary>
	public static ProjectScene CostumeScene{get{return GetValue("CostumeScene");}}
	/// <summary>
	/// アバター
	/// </summary>
	public static ProjectScene AvatarScene{get{return GetValue("AvatarScene");}}
	/// <summary>
	/// ショップ
	/// </summary>
	public static ProjectScene ShopScene{get{return GetValue("ShopScene");}}
	/// <summary>
	/// 友達
	/// </summary>
	public static ProjectScene FriendScene{get{return GetValue("FriendScene");}}
	/// <summary>
	/// おくりもの
	/// </summary>
	public static ProjectScene GachaScene{get{return GetValue("GachaScene");}}
	/// <summary>
	/// 情報
	/// </summary>
	public static ProjectScene ProfileScene{get{return GetValue("ProfileScene");}}	
	/// <summary>
	/// プレゼント
	/// </summary>
	public static ProjectScene GiftScene{get{return GetValue("GiftScene");}}	
	/// <summary>
	/// シアター
	/// </summary>
	public static ProjectScene TheaterScene{get{return GetValue("TheaterScene");}}
	/// <summary>
	/// メンバー編集
	/// </summary>
	public static ProjectScene FormUnitScene{get{return GetValue("FormUnitScene");}}
	/// <summary>
	/// インゲーム
	/// </summary>
	public static ProjectScene PrepareInGameScene{get{return GetValue("PrepareInGameScene");}}
	/// <summary>
	/// インゲーム結果
	/// </summary>
	public static ProjectScene ResultInGameScene{get{return GetValue("ResultInGameScene");}}
    /// <summary>
    /// 曲選択
    /// </summary>
    public static ProjectScene MusicSelectScene { get { return GetValue("MusicSelectScene"); } }
	/// <summary>
	/// ミッション
	/// </summary>
	public static ProjectScene MissionScene{get{return GetValue("MissionScene");}}
    /// <summary>
    /// シアターUIシーン
    /// </summary>
    public static ProjectScene TheaterUIScene { get { return GetValue("TheaterUIScene"); } }
	/// <summary>
	/// ログインボーナスシーン
	/// </summary>
	public static ProjectScene LoginBonusScene{get{return GetValue("LoginBonusScene");}}
	/// <summary>
	/// イベントシーン
	/// </summary>
	public static ProjectScene EventScene{get{return GetValue("EventScene");}}
	/// <summary>
	/// アイドル紹介シーン
	/// </summary>
	public static ProjectScene IntroduceAnimationScene{get{return GetValue("IntroduceAnimationScene");}}

	/// <summary>
	/// イベントリザルトシーン
	/// </summary>
	public static ProjectScene EventResultScene{get{return GetValue("EventResultScene");}}

	/// <summary>
	/// タップタイミング調整シーン
	/// </summary>
	public static ProjectScene TapTimingSettingScene{get{return GetValue("TapTimingSettingScene");}}

    /// <summary>
    /// チュートリアル専用入出力シーン
    /// </summary>
    public static ProjectScene TutorialMovieScene { get { return GetValue("TutorialMovieScene"); } }

    /// <summary>
    /// GirlsShop
    /// </summary>
    public static ProjectScene GirlsScene { get { return GetValue("GirlsScene"); } }
}
