/*
 * Holds one shared table from each GameManager.Displays value to the DisplayStatus for that
 * display. Each entry names the scene it belongs to, the states for the user status header,
 * header, menu and avatar texture, an AvatarSetting with camera type, a flag and an offset, then
 * an int, a flag and two optional strings such as "bgm_002_home" or "leave_music". Header settings
 * that are shown carry a BackTransitionData naming another display key, so back navigation is
 * chained through entries here. For example, GirlsLessonMaterialSelect goes back to
 * GirlsLessonInfo, then GirlsLessonBaseSelect, then GirlsTop, then MyPageTop.
 */
using Valdezo.EventScript;
using System.Collections.Generic;
using Valdezo.Scene.CommonUI;
using UnityEngine;

namespace Valdezo.Scene
{
    //使いまわし前提
    public class DisplayStatusConst
    {
        /// <summary>
        /// The collection initializer calls Add for every entry, so listing the same Displays key
        /// twice throws when the class is first touched, and every later use of the class then
        /// fails. Back targets are plain enum values, not lookups, so an entry may name a display
        /// that appears further down, as Avatar_Episode does with Avatar_EpisodeList. A display
        /// with no entry here makes the dictionary indexer throw KeyNotFoundException. The field is
        /// public, static and writable, so any change to it or its contents is seen by every
        /// reader.
        /// </summary>
        public static Dictionary<GameManager.Displays, DisplayStatus> displayStatucDic_ = new Dictionary<GameManager.Displays, DisplayStatus>()
        {
            // FirstDownload
            { GameManager.Displays.FirstDownload, new DisplayStatus(GameManager.Scenes.FirstDownload, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, null) },

            // ロゴディスプレイ
            { GameManager.Displays.LanrorioLogoDisplay, new DisplayStatus(GameManager.Scenes.PreTitleScene, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), -1, false, null, null) },
            
            // PRE-タイトルシーンディスプレイ
            { GameManager.Displays.PreTitleSceneDisplay, new DisplayStatus(
                GameManager.Scenes.PreTitleScene, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), -1, false, null, null) },

            // タイトルシーンディスプレイ
            { GameManager.Displays.TitleTop, new DisplayStatus(
                GameManager.Scenes.Title, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), -1, false, "leave_music", null) },

            // マイページディスプレイ
            { GameManager.Displays.MyPageTop, new DisplayStatus(
                GameManager.Scenes.Home, UserStatusHeader.State.Show, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.ShowOnlyMenu, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_002_home", "bgm_011_home2") },

            // ガール：top
            { GameManager.Displays.GirlsTop, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ガールズTOP" , null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：レッスン：レッスン種類選択
            { GameManager.Displays.GirlsLessonBaseSelect, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "レッスン", null, new BackTransitionData(GameManager.Displays.GirlsTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：レッスン：レッスンインフォ：レッスン情報
            { GameManager.Displays.GirlsLessonInfo, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "レッスン", null, new BackTransitionData(GameManager.Displays.GirlsLessonBaseSelect, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：レッスン：レッスンインフォ：ワンダーモジュール選択
            { GameManager.Displays.GirlsLessonMaterialSelect, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "レッスン", null, new BackTransitionData(GameManager.Displays.GirlsLessonInfo, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：レッスン：レッスンアニメーション
            { GameManager.Displays.GirlsLessonAnimation, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 72, false, "bgm_002_home", "bgm_011_home2") },

            // ガール：レッスン：レッスン結果
            { GameManager.Displays.GirlsLessonResult, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：進展：進展種類選択
            { GameManager.Displays.GirlsAdvanceBaseSelect, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "進展", null, new BackTransitionData(GameManager.Displays.GirlsTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：進展：進展情報　フォーカス未獲得
            { GameManager.Displays.GirlsAdvanceInfo, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "進展", null, new BackTransitionData(GameManager.Displays.GirlsAdvanceBaseSelect, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：進展：進展情報　フォーカス獲得済
            { GameManager.Displays.GirlsAdvanceMaterialSelect, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "進展", null, new BackTransitionData(GameManager.Displays.GirlsAdvanceBaseSelect, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：進展：進展アニメーション
            { GameManager.Displays.GirlsAdvanceAnimation, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 13, false, "bgm_002_home", "bgm_011_home2") },

            // ガール：進展：進展結果
            { GameManager.Displays.GirlsAdvanceResult, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：卒業：ガール一覧
            { GameManager.Displays.GirlsGraduationSelect, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "卒業", null, new BackTransitionData(GameManager.Displays.GirlsTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：卒業：ガール情報
            { GameManager.Displays.GirlsGirlList, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ガールズリスト", null, new BackTransitionData(GameManager.Displays.GirlsTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // ガール：卒業：ガール詳細
            { GameManager.Displays.GirlsGirlDetail, new DisplayStatus(GameManager.Scenes.Girls, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 35, true, "bgm_002_home", "bgm_011_home2") },

            // アバター：アバター：top
            { GameManager.Displays.Avatar_List, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "センターガール", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_005_center_girl", null) },

            // アバター：アバター：アバター詳細
            { GameManager.Displays.Avatar_Detail, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "センターガール", null, new BackTransitionData(GameManager.Displays.Avatar_List, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.WaistUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：メンズハートリスト
            { GameManager.Displays.Avatar_MensHeart, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "メンズハートリスト", null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：着せ替え
            { GameManager.Displays.Avatar_DressUp, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "着せ替え", null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -720), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：エピソード
            { GameManager.Displays.Avatar_Episode, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "エピソード", null, new BackTransitionData(GameManager.Displays.Avatar_EpisodeList, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：エピソードリスト
            { GameManager.Displays.Avatar_EpisodeList, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "エピソード", 94, -3, null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_005_center_girl", null) },

            // アバター：アバター：20のヒミツ
            { GameManager.Displays.Avatar_Secret, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "20のヒミツ", 94, -3, null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：20のヒミツ　チャレンジ：Live2Dチャレンジ
            { GameManager.Displays.Avatar_SecretChallenge, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, false, new DisplayHeaderSetting(DisplayHeader.State.Show, "センターガール" , null, new BackTransitionData(GameManager.Displays.Avatar_Secret, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：ボイス図鑑
            { GameManager.Displays.Avatar_VoiceLibrary, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ボイス図鑑" , null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：リプレイ
            { GameManager.Displays.Avatar_Replay, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "リプレイ", null, new BackTransitionData(GameManager.Displays.Avatar_Detail, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：リプレイ-楽曲選択
            { GameManager.Displays.Avatar_Replay_MusicSelect, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "リプレイ", null, new BackTransitionData(GameManager.Displays.Avatar_Replay, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：メイクオーバー
            { GameManager.Displays.Avatar_Makeover, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Hide, "着せ替え", null, new BackTransitionData(GameManager.Displays.Avatar_DressUp, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            // アバター：アバター：メイクオーバー：ちょっと変えてみた
            { GameManager.Displays.Avatar_DressUpAfter, new DisplayStatus(GameManager.Scenes.Avatar, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "着せ替え", null, new BackTransitionData(GameManager.Displays.Avatar_DressUp, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, 0), 0, false, "bgm_005_center_girl", null) },

            // インゲーム：準備：楽曲選択
            { GameManager.Displays.MusicSelect, new DisplayStatus(GameManager.Scenes.InGamePrepare, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // インゲーム：準備：設定
            { GameManager.Displays.InGameSetting, new DisplayStatus(GameManager.Scenes.InGamePrepare, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // 購買部：TOP
            { GameManager.Displays.ShopTop, new DisplayStatus(GameManager.Scenes.Shop, UserStatusHeader.State.Show, false, new DisplayHeaderSetting(DisplayHeader.State.Show, "購買部", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 121, true, "bgm_002_home", "bgm_011_home2") },

            // ミュージックスター購入
            { GameManager.Displays.ShopStoneList, new DisplayStatus(GameManager.Scenes.Shop, UserStatusHeader.State.Show, false, new DisplayHeaderSetting(DisplayHeader.State.Show, "購買部", null, new BackTransitionData(GameManager.Displays.ShopTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 121, true, "bgm_002_home", "bgm_011_home2") },

            // プロフィール：自分
            { GameManager.Displays.ProfileSelf, new DisplayStatus(GameManager.Scenes.Profile, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "プロフィール", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, true, -465), 55, true, "bgm_002_home", "bgm_011_home2") },

            // プロフィール：フレンド
            { GameManager.Displays.ProfileOther, new DisplayStatus(GameManager.Scenes.Profile, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "プロフィール", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, false, -465), 55, true, "bgm_002_home", "bgm_011_home2") },

            // 勧誘（有償）TOP
            { GameManager.Displays.PayGachaTop, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "勧誘", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, false, 350), 0, true, "bgm_006_kanyuu_gacha", null) },

            // 勧誘（チケット）TOP
            { GameManager.Displays.TicketGachaTop, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "勧誘", null, new BackTransitionData(GameManager.Displays.PayGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, false, -350), 0, true, "bgm_006_kanyuu_gacha", null) },

            // 勧誘（フリー）TOP
            { GameManager.Displays.FreeGachaTop, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "勧誘", null, new BackTransitionData(GameManager.Displays.PayGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 57, true, "bgm_006_kanyuu_gacha", null) },

            // センター勧誘TOP
            { GameManager.Displays.InvitationCenter, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "センター勧誘", null, new BackTransitionData(GameManager.Displays.PayGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, false, -350), 57, true, "bgm_006_kanyuu_gacha", null) },

            // ガチャ演出
            { GameManager.Displays.GachaAnimation, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 161, false, "bgm_006_kanyuu_gacha", null) },

            // 勧誘（有償）結果
            { GameManager.Displays.PayGachaResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "結果", null, new BackTransitionData(GameManager.Displays.PayGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 161, false, "bgm_006_kanyuu_gacha", null) },

            // 勧誘（チケット）結果
            { GameManager.Displays.TicketGachaResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "結果", null, new BackTransitionData(GameManager.Displays.TicketGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 161, false, "bgm_006_kanyuu_gacha", null) },

            // 勧誘（フリー）結果
            { GameManager.Displays.FreeGachaResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "結果", null, new BackTransitionData(GameManager.Displays.FreeGachaTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 161, false, "bgm_006_kanyuu_gacha", null) },

            // センター勧誘完了
            { GameManager.Displays.InvitationCenterResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "勧誘完了", null, new BackTransitionData(GameManager.Displays.InvitationCenter, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 57, false, "bgm_006_kanyuu_gacha", null) },

            // チュートリアル中勧誘センター選択
            { GameManager.Displays.TutorialInvitationCenter, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 57, true, "leave_music", "bgm_011_home2") },

            // チュートリアル中勧誘センター完了
            { GameManager.Displays.TutorialInvitationCenterResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, 0), 57, false, "leave_music", "bgm_011_home2") },

            // チュートリアル中ガチャ演出
            { GameManager.Displays.TutorialGachaAnimation, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "leave_music", "bgm_011_home2") },

            // チュートリアル中ガチャ結果
            { GameManager.Displays.TutorialGachaResult, new DisplayStatus(GameManager.Scenes.Gacha, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 161, false, "leave_music", "bgm_011_home2") },


            // フレンド：top
            { GameManager.Displays.FriendTop, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "フレンド", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：一覧
            { GameManager.Displays.FriendList, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "フレンドリスト", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：一覧のみ、０件
            { GameManager.Displays.ZeroFriendList, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "フレンドリスト", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：承認待ちリスト
            { GameManager.Displays.WaitOfApprovalList, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "承認待ちリスト", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：申請中リスト
            { GameManager.Displays.FriendRequestList, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "申請中リスト", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：検索top
            { GameManager.Displays.FriendSearchTop, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "フレンド検索", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：ニックネーム検索結果
            { GameManager.Displays.FriendNameSearchResultList, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ニックネーム検索結果", null, new BackTransitionData(GameManager.Displays.FriendSearchTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：メッセージ
            { GameManager.Displays.MessageTop, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "メッセージ", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：メッセージ（ゼロ件）
            { GameManager.Displays.ZeroFriendMessage, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "メッセージ", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // フレンド：ともだち招待
            { GameManager.Displays.FriendInvite, new DisplayStatus(GameManager.Scenes.Friend, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ともだち招待", null, new BackTransitionData(GameManager.Displays.FriendTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 20, true, "bgm_002_home", "bgm_011_home2") },

            // インゲーム(プレイ)
            { GameManager.Displays.InGamePlay, new DisplayStatus(GameManager.Scenes.InGamePlay, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // インゲーム(リプレイ)
            { GameManager.Displays.InGameReplay, new DisplayStatus(GameManager.Scenes.InGameReplay, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // 衣装デバッグプレイ
            { GameManager.Displays.InGameDebugPlay, new DisplayStatus(GameManager.Scenes.InGameDebugPlay, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // 衣装デバッグオート
            { GameManager.Displays.InGameDebugAuto, new DisplayStatus(GameManager.Scenes.InGameDebugAuto, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // ギフト：top
            { GameManager.Displays.GiftTop, new DisplayStatus(GameManager.Scenes.Gift, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ギフト", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 59, true, "bgm_002_home", "bgm_011_home2") },

            // ギフト：受け取り履歴
            { GameManager.Displays.GiftLog, new DisplayStatus(GameManager.Scenes.Gift, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "受け取り履歴", null, new BackTransitionData(GameManager.Displays.GiftTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 59, true, "bgm_002_home", "bgm_011_home2") },
            
            // ミッション
            { GameManager.Displays.MissionTop, new DisplayStatus(GameManager.Scenes.Mission, UserStatusHeader.State.Show, false, new DisplayHeaderSetting(DisplayHeader.State.Show, "ミッション", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 55, true, "bgm_002_home", "bgm_011_home2") },

            // ストーリー：top
            { GameManager.Displays.TheaterTop, new DisplayStatus(GameManager.Scenes.Theater, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, true, -350), 0, false, null, "bgm_011_home2") },

            // ストーリー：メインパート
            { GameManager.Displays.TheaterMain, new DisplayStatus(GameManager.Scenes.Theater, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, false, -350), 0, false, "leave_music", "bgm_011_home2") },

            // デバック用キャラ一覧表示
            { GameManager.Displays.TheaterDebug, new DisplayStatus(GameManager.Scenes.Theater, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -500), 0, false, null, "bgm_011_home2") },

            // ストーリー：一覧
            { GameManager.Displays.TheaterList, new DisplayStatus(GameManager.Scenes.TheaterUIScene, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ストーリー", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 2, true, "bgm_004_story_top", null) },
            
            // 編成:TOP
            { GameManager.Displays.FormUnitTop, new DisplayStatus(GameManager.Scenes.FormUnit, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ユニット編成", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -780), 72, true, "bgm_002_home", "bgm_011_home2") },
            
            // 編成:ガール選択
            { GameManager.Displays.FormUnitSelectGirl, new DisplayStatus(GameManager.Scenes.FormUnit, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ガール選択", null, new BackTransitionData(GameManager.Displays.FormUnitTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 72, true, "bgm_002_home", "bgm_011_home2") },

            // 編成:衣装変更
            { GameManager.Displays.FormUnitChangeCostume, new DisplayStatus(GameManager.Scenes.FormUnit, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "衣装選択", null, new BackTransitionData(GameManager.Displays.FormUnitTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, -620), 72, true, "bgm_002_home", "bgm_011_home2") },

            // 編成:配置変更
            { GameManager.Displays.FormUnitChangeOrder, new DisplayStatus(GameManager.Scenes.FormUnit, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "配置変更", null, new BackTransitionData(GameManager.Displays.FormUnitTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 72, true, "bgm_002_home", "bgm_011_home2") },
            
            //プレイ衣装変更:TOP
            { GameManager.Displays.CostumeTop, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "衣装部屋", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.WaistUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:パワーアップ基礎アイテム選択
            { GameManager.Displays.CostumePowerUpBaseSelect, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "パワーアップ", 110, -5, null, new BackTransitionData(GameManager.Displays.CostumeTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:パワーアップ基礎アイテム情報
            { GameManager.Displays.CostumePowerUpInfo, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "パワーアップ", 110, -5, null, new BackTransitionData(GameManager.Displays.CostumePowerUpBaseSelect, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:パワーアップ素材際選択
            { GameManager.Displays.CostumePowerUpMaterialSelect, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "パワーアップ", 110, -5, null, new BackTransitionData(GameManager.Displays.CostumePowerUpInfo, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:パワーアップアニメーション
            { GameManager.Displays.CostumePowerUpAnimation, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 58, false, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:パワーアップ結果
            { GameManager.Displays.CostumePowerUpResult, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },
            
            //プレイ衣装変更:衣装売却
            { GameManager.Displays.CostumeSellSelect, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "衣装売却", null, new BackTransitionData(GameManager.Displays.CostumeTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },
            
            //プレイ衣装変更:衣装リスト
            { GameManager.Displays.CostumeCostumeList, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "衣装リスト", null, new BackTransitionData(GameManager.Displays.CostumeTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },
            //プレイ衣装変更:衣装リスト　詳細
            { GameManager.Displays.CostumeDetailList, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:おしゃれ革命基礎アイテム選択
            { GameManager.Displays.CostumeExceedLimitBaseSelect, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "おしゃれ革命", 110, -5, null, new BackTransitionData(GameManager.Displays.CostumeTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:おしゃれ革命基礎アイテム情報
            { GameManager.Displays.CostumeExceedLimitInfo, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "おしゃれ革命", 110, -5, null, new BackTransitionData(GameManager.Displays.CostumeExceedLimitBaseSelect, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:限界突破アニメーション
            { GameManager.Displays.CostumeExceedLimitAnimation, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 58, false, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更:限界突破結果
            { GameManager.Displays.CostumeExceedLimitResult, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 60, true, "bgm_002_home", "bgm_011_home2") },

            //プレイ衣装変更: ミラクルセンスリスト
            { GameManager.Displays.CostumeMiracleSenceList, new DisplayStatus(GameManager.Scenes.Costume, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ミラクルセンスリスト", null, new BackTransitionData(GameManager.Displays.CostumeTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_005_center_girl", null) },

            //編成:3dモデル取り込み反映テスト
            { GameManager.Displays.ModelPreview, new DisplayStatus(GameManager.Scenes.ModelDebug, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // インゲームプレイ準備フレンドキャラ選択
            { GameManager.Displays.PrepareInGameSelectGuest, new DisplayStatus(GameManager.Scenes.PrepareInGame, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "サポートメンバー選択", 86, -4, null, new BackTransitionData(GameManager.Displays.MusicSelectRotate, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "leave_music", "bgm_011_home2") },

            // インゲームプレイ準備センターキャラ選択
            { GameManager.Displays.PrepareInGameSelectCenterGirl, new DisplayStatus(GameManager.Scenes.PrepareInGame, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "センターガール選択", 94, -3, null, new BackTransitionData(GameManager.Displays.PrepareInGameSelectGuest, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "leave_music", "bgm_011_home2") },

            // インゲームプレイ準備ユニット編成
            { GameManager.Displays.PrepareInGameSelectUnit, new DisplayStatus(GameManager.Scenes.PrepareInGame, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ユニット選択", null, new BackTransitionData(GameManager.Displays.PrepareInGameSelectCenterGirl, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, -680), 0, false, "leave_music", "bgm_011_home2") },

            // インゲーム結果
            // GF_アイドル告白
            { GameManager.Displays.GameResult1, new DisplayStatus(GameManager.Scenes.GameResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -700), 0, false, "bgm_003_gakkyoku_play", null) },

            // GF_ノーフォーカスセンター登録解除
            { GameManager.Displays.GameResult2, new DisplayStatus(GameManager.Scenes.GameResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -700), 0, false, "bgm_003_gakkyoku_play", null) },

            // GF_ハイスコア更新
            { GameManager.Displays.NewRecord, new DisplayStatus(GameManager.Scenes.GameResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -700), 0, false, "bgm_003_gakkyoku_play", null) },

            

            // インゲーム結果_ミュージック
            { GameManager.Displays.Favorability, new DisplayStatus(GameManager.Scenes.InGameResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_003_gakkyoku_play", null) },

            // インゲーム結果_ボイス
            { GameManager.Displays.FavorabilityVoice, new DisplayStatus(GameManager.Scenes.InGameResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_003_gakkyoku_play", null) },

            // 総合ランキング楽曲ごと
            { GameManager.Displays.TotalRankingEachMusic, new DisplayStatus(GameManager.Scenes.InGameResult, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "総合ランキング", null, new BackTransitionData(GameManager.Displays.MusicSelectRotate, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 53, true, "bgm_002_home", "bgm_011_home2") },

            // ライブ一覧
            { GameManager.Displays.MusicList, new DisplayStatus(GameManager.Scenes.InGameResult, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "楽曲一覧", null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 53, true, "bgm_002_home", "bgm_011_home2") },

            // ログインボーナス
            { GameManager.Displays.LoginBonus, new DisplayStatus(GameManager.Scenes.LoginBonus, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, false, -350), 0, false, "leave_music", "leave_music") },

            // 導入アニメーション：トップ
            { GameManager.Displays.IntroduceAnimationTop, new DisplayStatus(GameManager.Scenes.IntroduceAnimation, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_002_home", "bgm_011_home2") },
            
            // 導入アニメーション：カード
            { GameManager.Displays.IntroduceAnimationCard, new DisplayStatus(GameManager.Scenes.IntroduceAnimation, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_002_home", "bgm_011_home2") },

            // 導入アニメーション：衣装
            { GameManager.Displays.IntroduceAnimationCostume, new DisplayStatus(GameManager.Scenes.IntroduceAnimation, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.KneeUp, false, 0), 0, false, "bgm_002_home", "bgm_011_home2") },

            // 導入アニメーション：アバター
            { GameManager.Displays.IntroduceAnimationAvatar, new DisplayStatus(GameManager.Scenes.IntroduceAnimation, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 68, false, "bgm_002_home", "bgm_011_home2") },

            // 地方大会予選演出
            { GameManager.Displays.RegionalTounamentPreview, new DisplayStatus(GameManager.Scenes.TounamentPreview, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },
            
            // GF_イベントトップ
            { GameManager.Displays.EventTop, new DisplayStatus(GameManager.Scenes.GF_Event, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, string.Empty, null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_010_event_001", null) },

            // GF_イベントルーレット
            { GameManager.Displays.EventRoulette, new DisplayStatus(GameManager.Scenes.GF_Event, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.Default, true, -550), 0, false, "bgm_010_event_001", null) },

            // GF_イベント獲得賞品リスト
            { GameManager.Displays.EventPrize, new DisplayStatus(GameManager.Scenes.GF_Event, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ごほうび", null, new BackTransitionData(GameManager.Displays.EventTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -350), 0, false, "bgm_010_event_001", null) },

            // GF_イベント獲得演出
            { GameManager.Displays.EventAddGetting, new DisplayStatus(GameManager.Scenes.GF_EventResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -650), 0, true, "bgm_003_gakkyoku_play", null) },

            // GF_イベントストーリー
            { GameManager.Displays.EventStory, new DisplayStatus(GameManager.Scenes.GF_Event, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "限定ストーリー", null, new BackTransitionData(GameManager.Displays.EventTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_010_event_001", null) },

            // GF_イベントマラソンランキング
            { GameManager.Displays.EventMarathonRanking, new DisplayStatus(GameManager.Scenes.GF_EventMarathonRanking, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ランキング", null, new BackTransitionData(GameManager.Displays.EventTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_010_event_001", null) },

             // GF_イベント幽霊退治TOP
            { GameManager.Displays.EventGhostTop, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, string.Empty, null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_014_event_ghost_001", null) },

            // GF_イベント幽霊退治 チャレンジステージ表示
            { GameManager.Displays.EventGhostShowChallengeStage, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.NearWaistUp, false, -600), 0, true, "bgm_014_event_ghost_001", null) },

            // GF_イベント幽霊退治 ルーレット
            { GameManager.Displays.EventGhostRoulette, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.Default, true, -550), 0, false, "bgm_014_event_ghost_001", null) },

             // GF_イベント幽霊退治 マッチング終了
            { GameManager.Displays.EventGhostMatchingFinish, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.WaistUp, false, 0), 0, false, null, null) },

            // GF_イベント幽霊退治 ごほうび
            { GameManager.Displays.EventGhostPrize, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ごほうび", null, new BackTransitionData(GameManager.Displays.EventGhostTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -350), 0, false, "bgm_014_event_ghost_001", null) },

            // GF_イベント幽霊退治 限定ストーリー
            { GameManager.Displays.EventGhostStory, new DisplayStatus(GameManager.Scenes.GF_EventGhost, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "限定ストーリー", null, new BackTransitionData(GameManager.Displays.EventGhostTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_014_event_ghost_001", null) },

            // GF_イベント幽霊退治 ランキング
            { GameManager.Displays.EventGhostRanking, new DisplayStatus(GameManager.Scenes.GF_EventGhostRanking, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ランキング", null, new BackTransitionData(GameManager.Displays.EventGhostTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_014_event_ghost_001", null) },

            // GF_イベント幽霊退治 チャレンジリザルト
            { GameManager.Displays.EventGhostChallengeResult, new DisplayStatus(GameManager.Scenes.GF_EventGhostResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 0), 0, true, "bgm_003_gakkyoku_play", null) },

            // GF_イベント幽霊退治 チャレンジリザルトエンド演出
            { GameManager.Displays.EventGhostChallengeResultEnd, new DisplayStatus(GameManager.Scenes.GF_EventGhostResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -700), 0, true, "bgm_003_gakkyoku_play", null) },

            // GF_イベント幽霊退治 目標地点獲得演出
            { GameManager.Displays.EventGhostHoldPoint, new DisplayStatus(GameManager.Scenes.GF_EventGhostResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -700), 0, true, "bgm_003_gakkyoku_play", null) },

            // GF_イベント幽霊退治 ダブルアップ選択演出
            { GameManager.Displays.EventGhostDoubleUpSelect, new DisplayStatus(GameManager.Scenes.GF_EventGhostResult, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, 0), 0, true, "bgm_003_gakkyoku_play", null) },
            

            // GF_イベントで使用
            // GF_イベントノーツソールTOP
            { GameManager.Displays.EventSoulTop, new DisplayStatus(GameManager.Scenes.GF_EventSoul, UserStatusHeader.State.Show, true, new DisplayHeaderSetting(DisplayHeader.State.Show, string.Empty, null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_015_event_notesoul_001", null) },

            // GF_イベントノーツソール ごほうび
            { GameManager.Displays.EventSoulPrize, new DisplayStatus(GameManager.Scenes.GF_EventSoul, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ごほうび", null, new BackTransitionData(GameManager.Displays.EventSoulTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.AllBody, true, -350), 0, false, "bgm_015_event_notesoul_001", null) },

            // GF_イベントノーツソール 限定ストーリー
            { GameManager.Displays.EventSoulStory, new DisplayStatus(GameManager.Scenes.GF_EventSoul, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "限定ストーリー", null, new BackTransitionData(GameManager.Displays.EventSoulTop, GameManager.TransitionType.Slide)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "bgm_015_event_notesoul_001", null) },

            // GF_イベントノーツソール ランキング
            { GameManager.Displays.EventSoulRanking, new DisplayStatus(GameManager.Scenes.GF_EventSoulRanking, UserStatusHeader.State.Hide, true, new DisplayHeaderSetting(DisplayHeader.State.Show, "ランキング", null, new BackTransitionData(GameManager.Displays.EventSoulTop, GameManager.TransitionType.Fade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, 780), 0, true, "bgm_015_event_notesoul_001", null) },

            // タップタイミング調整説明(デモ楽曲)
            { GameManager.Displays.TapTimingSettingDemo, new DisplayStatus(GameManager.Scenes.TapTimingSetting, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 162, false, null, null) },

            // タップタイミング調整設定選択
            { GameManager.Displays.TapTimingSettingSelecter, new DisplayStatus(GameManager.Scenes.TapTimingSetting, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 162, false, null, null) },

            // タップタイミング調整(メイン楽曲)
            { GameManager.Displays.TapTimingSettingMain, new DisplayStatus(GameManager.Scenes.TapTimingSetting, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 162, false, null, null) },

            // チュートリアル用ムービーデバッグシーン
            { GameManager.Displays.TutorialMovieSceneDisplay, new DisplayStatus(GameManager.Scenes.TutorialMovieScene, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 165, true, null, null) },

            // 定番曲
            { GameManager.Displays.MusicSelectRotate, new DisplayStatus(GameManager.Scenes.MusicSelectRotate, UserStatusHeader.State.Show, false, new DisplayHeaderSetting(DisplayHeader.State.Show, "定番曲" , null, new BackTransitionData(GameManager.Displays.MyPageTop, GameManager.TransitionType.SlideFade, Color.black)), CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // キャンペーン：活動
            { GameManager.Displays.CampaignAct, new DisplayStatus(GameManager.Scenes.CampaignActScene, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },

            // ミュージックビデオ準備：センターガール選択
            { GameManager.Displays.MVCenterGirlSelect, new DisplayStatus(GameManager.Scenes.PrepareMusicVideo, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, "leave_music", "bgm_011_home2") },

            // ミュージックビデオ準備：衣装選択
            { GameManager.Displays.MVCostumeSelect, new DisplayStatus(GameManager.Scenes.PrepareMusicVideo, UserStatusHeader.State.Hide, true, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Show, AvatarTexture.State.Show, new AvatarSetting(ScriptCharacter.CameraType.AllBody, false, -620), 0, false, "leave_music", "bgm_011_home2") },

            // ミュージックビデオ
            { GameManager.Displays.MusicVideo, new DisplayStatus(GameManager.Scenes.MusicVideo, UserStatusHeader.State.Hide, false, DisplayHeaderSetting.Hide_, CommonUI.Menu.State.Hide, AvatarTexture.State.Hide, new AvatarSetting(ScriptCharacter.CameraType.BustUp, true, -350), 0, false, null, "bgm_011_home2") },
            };
    }
}
