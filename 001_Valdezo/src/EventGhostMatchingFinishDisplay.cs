/*
 * Prepares the pre-battle matching screen that sets the player's deck against a recorded rival
 * ghost, then moves on to the play display. On activation, Initialize fills the two ViewContainer
 * panels and the music strip from the shared prepare data. SetAvatar then loads the player avatar
 * and the rival avatar one after the other, and only when both loads are done does the matching
 * animation start. After a 1.5 second delay, the panels appear, the start button is enabled and
 * the avatars tween into place. Pressing start downloads voice and end-of-game CSV data before the
 * display fades to play.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene;
using Valdezo.Scene.Common;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventGhostScene;
using Valdezo.Scene.InGame;
using Valdezo.Scene.InGame.Sound;
using Valdezo.Utility;
using Valdezo.Game.NoteData;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マッチング終了ガールズ対決画面のディスプレイクラス
/// </summary>
public class EventGhostMatchingFinishDisplay : DisplayBase
{
    /// <summary>
    /// 装備なし扱いになる装備ID
    /// </summary>
    private  const int DefaultCostumeId = 0;

    /// <summary>
    /// ユニークアバター用の定数
    /// </summary>
    private const int UniquAvatarKey = 1000;

    /// <summary>
    /// デッキカードのリーダー枠インデックス
    /// </summary>
    private const int DeckCardLeadGirlIndex = 0;

    /// <summary>
    /// 背景表示コンテナ
    /// </summary>
    [SerializeField] private ViewContainer playerViewContainer = null;

    /// <summary>
    /// 対戦相手表示コンテナ
    /// </summary>
    [SerializeField] private ViewContainer rivalViewContainer = null;

    /// <summary>
    /// 楽曲情報パーツ表示
    /// </summary>
    [SerializeField] private MusicInfoBottomParts musicInfoBottomParts = null;

    /// <summary>
    /// ガールズ対決開始ボタン
    /// </summary>
    [SerializeField] private NguiTweenButtonEx startButton = null;

    /// <summary>
    /// マッチング演出に使用するアニメーター
    /// </summary>
    [SerializeField] private Animator matchingAnime = null;

    /// <summary>
    /// サウンド管理用のアニメーション
    /// </summary>
    [SerializeField] private AnimationTrigger seTriggerAction = null;

    /// <summary>
    /// プレイヤーアバター
    /// </summary>
    private Transform playerAvatar;

    /// <summary>
    /// ゴーストアバター
    /// </summary>
    private Transform rivalAvatar;

    /// <summary>
    /// SE管理用アニメーショントリガー
    /// </summary>
    private AnimationTrigger seTrigger;

    /// <summary>
    /// ディスプレイID
    /// </summary> 
    protected override GameManager.Displays Displays_
    {
        get { return GameManager.Displays.EventGhostMatchingFinish; }
    }

    #region IDisplayInterface
    public override IEnumerator OnActivateStart()
    {
        // The button stays disabled and grey from activation until the delayed callback in
        // OnActivateComplete enables it again, so it cannot be pressed while avatars load or the
        // cut-in plays.
        startButton.enabled = false;
        startButton.defaultColor = Color.grey;

        yield break;
    }

    public override IEnumerator OnActivateComplete()
    {
        DeckInfo playerDeckInfo = DataManager.InGamePrepareData.DeckInfo_;
        EventGhostInfo eventInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;

        // Initialize runs first so the panels already hold their data when they are hidden here
        // and shown later.
        this.Initialize(playerDeckInfo, eventInfo);

        // Activateの順番が遅いと背景が先に表示され見栄えがわるいため、
        // 初期はInvisibleにしておき、SetupでActivateを呼び出す
        playerViewContainer.Deactivate();
        rivalViewContainer.Deactivate();

        // Called before SetAvatar loads new avatars into parent slots 0 and 1.
        AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);

        // The callbacks run in this order: both avatars finish loading, the matching animation
        // flag is set, and 1.5 seconds later the panels appear and the avatars start moving.
        // PlayAvatarAnimation depends on playerAvatar and rivalAvatar, which are assigned only
        // inside SetAvatar's callbacks.
        SetAvatar(playerDeckInfo, DataManager.InGamePrepareData.PlayerAvatarId_, eventInfo, () =>
        {
            // SetMatchingAnimation calls its end action right after setting the animator flag, so
            // the 1.5 second delay below is the only wait for the animation. The second action is
            // handed to the sound trigger and plays the cut-in SE when the animation fires it.
            SetMatchingAnimation(true, () =>
            {
                //アニメ再生が終わった後に進める
                StartCoroutine(DelayedExecute(1.5f, () =>
                {
                    startButton.enabled = true;
                    startButton.defaultColor = Color.white;
                    //マッチング画面アクティベート
                    playerViewContainer.Activate();
                    rivalViewContainer.Activate();

                    PlayAvatarAnimation();
                }));
            }, () =>
            {
                //サウンド制御用のアニメーションから呼ばれる
                MainSoundManager.Instance_.PlaySE(SeConst.GhostEventMatchingCutin);
            });
        });

        yield break;
    }

    public override IEnumerator OnDeactivateStart()
    {
        yield break;
    }

    public override IEnumerator OnDeactivateComplete()
    {
        yield break;
    }

    void OnDestroy()
    {
        // Both containers use the same cache key, so both calls clear the textures stored under
        // that one key.
        playerViewContainer.ClearTextureCache();
        rivalViewContainer.ClearTextureCache();
    }
    #endregion

    #region private
    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize(DeckInfo playerDeckInfo, EventGhostInfo rivalGhostInfo)
    {
        // Index 0 of the deck's card list is the lead girl, whose card, skill and icon fill the
        // player panel.
        var playerLeadCardId = playerDeckInfo.PlayerCardIdList.FindByOrder(DeckCardLeadGirlIndex);
        PlayerCardInfo playerCard = FindData.GetPlayerCardInfo(playerLeadCardId);
        var music = FindData.GetMasterMusic(DataManager.InGamePrepareData.MusicId_);

        // If the lead card or the music master is missing, setup stops here. In that case neither
        // panel, nor the music strip, nor the start button's click handler is set.
        if (playerCard == null || music == null)
        {
            return;
        }

        var resorceId = FindData.GetMasterMusic(DataManager.InGamePrepareData.MusicId_).Music_recouce_id;

        MainSoundManager.Instance_.PlayBGMByID(resorceId, 0f, "PreviewMusic_15s");

        // The music's integer category is converted to an attribute. The player's shown
        // performance is the deck's extra performance summed for that attribute, while the rival
        // panel shows the performance value stored in the ghost data.
        ValdezoAttribute bgmCategory = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(music.Category);

        int blowIconTotalPerformance =
            ExtensionDeckInfo.GetTotalExtraPerformanceByAttribute(playerDeckInfo, bgmCategory);

        // アピールアイコン用の装備情報作成
        CostumeInfo leftCostume = this.GetCostumeInfo(DataManager.InGamePrepareData.LeftPlayerCostumeId_);
        CostumeInfo rightCostume = this.GetCostumeInfo(DataManager.InGamePrepareData.RightPlayerCostumeId_);
        // The rival's left and right appeal costumes are stored as player costume IDs. They are
        // resolved by matching against the ghost's own head, body and foot costume records rather
        // than through FindData.
        CostumeInfo rivalLeftCostume = SearchUsedCostumeInfo(
            rivalGhostInfo.GhostData.leftPlayerCostumeId,
            rivalGhostInfo.GhostData);
        CostumeInfo rivalRightCostume = SearchUsedCostumeInfo(
            rivalGhostInfo.GhostData.rightPlayerCostumeId,
            rivalGhostInfo.GhostData); 

        // 表示データ作成
        playerViewContainer.SetUp(
            DataManager.PlayerData.NickName,
            DataManager.PlayerData.PlayerInfo.Level,
            playerCard.CardInfo,
            blowIconTotalPerformance,
            leftCostume,
            rightCostume);

        rivalViewContainer.SetUp(
            rivalGhostInfo.GhostData.userNickName,
            rivalGhostInfo.GhostData.userLevel,
            rivalGhostInfo.GhostData.girlLeaderCardInfo,
            rivalGhostInfo.GhostData.performance_,
            rivalLeftCostume,
            rivalRightCostume);

        // ChallengeId is 1-based: a ChallengeId of 3 selects element 2 of the challenge master
        // list, and that element's BonusRate is passed to the music strip.
        var challengeMaster = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster[rivalGhostInfo.ChallengeId - 1];
        int bonusRate  = challengeMaster.BonusRate;

        musicInfoBottomParts.CreateDisplay(DataManager.InGamePrepareData.MusicId_,DataManager.InGamePrepareData.Difficulty_,MusicInfoBottomParts.Mode.GhostPrepareInGameMode, bonusRate);

        // ガールズ対決開始ボタンコールバック設定
        EventDelegate.Set(startButton.onClick, OnClickStartButton);
    }

    /// <summary>
    /// アバターのセットアップ
    /// </summary>
    /// <param name="deckInfo"></param>
    /// <param name="playerAvatarIdStr"></param>
    /// <param name="ghostInfo"></param>
    /// <param name="complete"></param>
    private void SetAvatar(DeckInfo deckInfo, string playerAvatarIdStr, EventGhostInfo ghostInfo, Action complete)
    {
        // The spinner is turned on here and again at the start of the rival step. It is turned off
        // only after the rival avatar has loaded.
        CommonUIManager.Instance_.Spinner_.gameObject.SetActive(true);

        // プレイヤー
        int playerAvatarId = FindData.GetPlayerAvatarInfo(playerAvatarIdStr).AvatarInfo.AvatarId;
        // Slot index 0 holds the player avatar and index 1 the rival; the "avatarParent0" and
        // "avatarParent1" lookups below follow the same numbering.
        int playerAvatarIndex = 0;
        // A missing player costume resolves to a CostumeInfo built with null instead of null
        // itself, so reading CostumeId below needs no null check.
        CostumeInfo headPlayerCostumeInfo = GetCostumeInfo(deckInfo.HeadPlayerCostumeId);
        CostumeInfo bodyPlayerCostumeInfo = GetCostumeInfo(deckInfo.BodyPlayerCostumeId);
        CostumeInfo footPlayerCostumeInfo = GetCostumeInfo(deckInfo.FootPlayerCostumeId);

        ScriptExecute.SetRewriteAvatarId(playerAvatarIndex, playerAvatarId);

        // The rival avatar starts loading only inside this completion callback, so the two loads
        // never overlap.
        EventManager2.Instance.StartCoroutineShowAvatars(
            playerAvatarId,
            headPlayerCostumeInfo.CostumeId,
            bodyPlayerCostumeInfo.CostumeId,
            footPlayerCostumeInfo.CostumeId,
            false,
            () =>
            {
              
                CommonUIManager.Instance_.Spinner_.gameObject.SetActive(true);
                // ゴースト
                int rivalAvatarId = ghostInfo.GhostData.avatarMasterId;
                int rivalAvatarIndex = 1;
                // Ghost costume records may be null; GetAvatarCostumeId turns those into the
                // no-equipment ID 0.
                int rivalHeadCostumeId = GetAvatarCostumeId(ghostInfo.GhostData.headCostumeInfo);
                int rivalBodyCostumeId = GetAvatarCostumeId(ghostInfo.GhostData.bodyCostumeInfo);
                int rivalFootCostumeId = GetAvatarCostumeId(ghostInfo.GhostData.footCostumeInfo);

                // 同じアバターを使用した場合は別アバターとして判定するため
                // IDを書き換える
                if (playerAvatarId == rivalAvatarId)
                {
                    // If both sides use the same avatar ID, the rival's ID gets UniquAvatarKey
                    // added so the two load as separate avatars. For example, a player avatar 12
                    // and a rival avatar 12 load as 12 and 1012.
                    rivalAvatarId = rivalAvatarId + UniquAvatarKey;
                }

                // ロード前にポジション移動させ標準描画による歪みを防ぐ
                playerAvatar = AvatarRenderTextureManager.Instance.avatarParentManager_.
              transform.Find("avatarParent0");
                // The parent is moved to x = -100 before the next load, and PlayAvatarAnimation
                // later places it back in view.
                this.SetLoadAvatarPosition(playerAvatar);

                ScriptExecute.SetRewriteAvatarId(rivalAvatarIndex, rivalAvatarId);
                EventManager2.Instance.StartCoroutineShowAvatars(
                rivalAvatarId, rivalHeadCostumeId, rivalBodyCostumeId, rivalFootCostumeId, false,
                () =>
                {
                    // ロード前にポジション移動させ標準描画による歪みを防ぐ
                    rivalAvatar = AvatarRenderTextureManager.Instance.avatarParentManager_.
                  transform.Find("avatarParent1");
                    this.SetLoadAvatarPosition(rivalAvatar);

                    CommonUIManager.Instance_.Spinner_.gameObject.SetActive(false);
                    // This runs only after both avatars have loaded and both parents have been
                    // moved aside.
                    complete();
                });
        });
    }

    /// <summary>
    /// 対戦相手の使用装備情報を検索
    /// </summary>
    /// <param name="ghostPlayerCostumeId"></param>
    /// <param name="ghostData"></param>
    /// <returns></returns>
    private CostumeInfo SearchUsedCostumeInfo(
        string ghostPlayerCostumeId,
        GhostData ghostData)
    {
        // Head, body and foot are checked in that order, and the first non-null record whose
        // PlayerCostumeId equals the given ID is returned. An unmatched ID gets a CostumeInfo
        // built with null.
        if (ghostData.headCostumeInfo != null &&
            ghostPlayerCostumeId == ghostData.headCostumeInfo.PlayerCostumeId)
        {
            return ghostData.headCostumeInfo;
        }
        else if (ghostData.bodyCostumeInfo != null &&
                 ghostPlayerCostumeId == ghostData.bodyCostumeInfo.PlayerCostumeId)
        {
            return ghostData.bodyCostumeInfo;
        }
        else if (ghostData.footCostumeInfo != null &&
                 ghostPlayerCostumeId == ghostData.footCostumeInfo.PlayerCostumeId)
        {
            return ghostData.footCostumeInfo;
        }

        return new CostumeInfo(null);
    }

    /// <summary>
    /// 装備情報を取得
    /// </summary>
    /// <param name="playerCostumeId"></param>
    /// <returns></returns>
    private CostumeInfo GetCostumeInfo(string playerCostumeId)
    {
        // Looks up the player-owned costume by its ID string. An unknown ID yields a CostumeInfo
        // built with null, the same fallback SearchUsedCostumeInfo uses for the rival.
        PlayerCostumeInfo costumeInfo = FindData.GetPlayerCostumeInfo(playerCostumeId);

        if (costumeInfo == null)
        {
            return new CostumeInfo(null);
        }

        return costumeInfo.CostumeInfo;
    }

    /// <summary>
    /// 装備Idを取得（装備ない場合は装備なし扱い）
    /// </summary>
    /// <param name="costume"></param>
    /// <returns></returns>
    private int GetAvatarCostumeId(CostumeInfo costume)
    {
        // A null costume maps to DefaultCostumeId 0, which the avatar loader receives as no
        // equipment.
        return costume == null ? DefaultCostumeId : costume.CostumeId;
    }

    /// <summary>
    /// Waits delayTime seconds of scaled game time and then invokes complete once; it runs as a
    /// coroutine started on this display.
    /// </summary>
    private IEnumerator DelayedExecute(float delayTime, Action complete)
    {
        yield return new WaitForSeconds(delayTime);

        complete();
    }
    #region AvatarAnimation
    /// <summary>
    /// アバターアニメーションの再生
    /// </summary>
    private void PlayAvatarAnimation()
    {
        //アバターポジションIDの設定
        int avatarIndex = 0;
        int avatarPostionId = 1;
        int avatarMessageIndex = 9;

        //アバターのポジション設定
        Vector3 playerAvatarPosition = playerAvatar.transform.localPosition;
        // The start positions keep each avatar's current y and z and set x to 0.4 for the player
        // and -0.4 for the rival. They are read now because GetAvatarAngle moves the transform.
        playerAvatarPosition.x = 0.4f;
        Vector3 rivalAvatarPosition = rivalAvatar.transform.localPosition;
        rivalAvatarPosition.x = -0.4f;

        //アバター移動先の設定
        Vector3 playerDOMove = new Vector3(0.8f, 0.53f, -2f);
        // The tween targets mirror each other: the player ends at x 0.8 and the rival at x -0.8,
        // both at y 0.53 and z -2.
        Vector3 rivalDOMove = new Vector3(-0.8f, 0.53f, -2f);

        //アバターの回転角度設定【変数を仲介して測定する必要があるため】
        float playerAvatarAngle = GetAvatarAngle(playerAvatar, playerDOMove);
        // GetAvatarAngle sets each avatar's local position to its target, measures the yaw toward
        // the render camera from there, and leaves the avatar at that spot. The next two
        // assignments move the avatars back to their start positions.
        float rivalAvatarAngle = GetAvatarAngle(rivalAvatar, rivalDOMove);

        //Dotweeningの実行にかかる時間
        float doTweeningTime = 2.0f;

        //アバターのポジション設定
        playerAvatar.transform.localPosition = playerAvatarPosition;
        rivalAvatar.transform.localPosition = rivalAvatarPosition;

        // Turns each avatar to face the render camera from its start position before the tweens
        // begin.
        SetAvatarRotate(playerAvatar);
        SetAvatarRotate(rivalAvatar);

        //アニメーションの設定
        Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.EventMenu, avatarIndex, avatarPostionId, avatarMessageIndex, null, GameManager.Displays.None);
        // The move and rotation tweens both last 2 seconds, so each avatar finishes its turn as it
        // reaches its target.
        playerAvatar.DOMove(playerDOMove, doTweeningTime);
        rivalAvatar.DOMove(rivalDOMove, doTweeningTime);
        playerAvatar.DORotate(new Vector3(0, playerAvatarAngle, 0), doTweeningTime, RotateMode.Fast);
        rivalAvatar.DORotate(new Vector3(0, rivalAvatarAngle, 0), doTweeningTime, RotateMode.Fast);
    }

    /// <summary>
    /// 対戦前における表示を外に出す
    /// </summary>
    /// <param name="Avatar"></param>
    private void SetLoadAvatarPosition(Transform Avatar)
    {
        Vector3 avatarLocalPosition = Avatar.transform.localPosition;
        avatarLocalPosition.x = -100f;
        Avatar.transform.localPosition = avatarLocalPosition;
    }

    /// <summary>
    /// アバターの回転(カメラ方向に向かせる)
    /// </summary>
    /// <param name="avatar"></param>
    private void SetAvatarRotate(Transform avatar)
    {
        Vector3 renderCameraPosition = AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition;
        // The camera's local position is converted into the avatar's own space, and atan2(x, z)
        // gives the yaw needed to face it. For example, a point at x 1, z 1 gives 45 degrees, and
        // a point straight ahead gives 0.
        Vector3 avatarLocalPosition = avatar.InverseTransformPoint(renderCameraPosition);

        float angleRad = Mathf.Atan2(avatarLocalPosition.x, avatarLocalPosition.z);
        float angleDeg = angleRad * Mathf.Rad2Deg;

        // Rotate adds this angle to the current rotation around the y axis.
        avatar.Rotate(0, angleDeg, 0);
    }

    /// <summary>
    /// アバターの角度取得
    /// </summary>
    /// <param name="avatar"></param>
    /// <param name="lastPostion"></param>
    /// <returns></returns>
    private float GetAvatarAngle(Transform avatar, Vector3 lastPostion)
    {
        //一時的な移動した位置に動かし角度を取得後、元に戻す
        Transform tempAvatar = avatar;
        // tempAvatar is the same Transform, not a copy, so this line moves the real avatar; the
        // caller sets its position again afterwards.
        tempAvatar.transform.localPosition = lastPostion;

        Vector3 renderCameraPosition = AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition;
        Vector3 tempAvatarLocalPosition = tempAvatar.InverseTransformPoint(renderCameraPosition);

        float angleRad = Mathf.Atan2(tempAvatarLocalPosition.x, tempAvatarLocalPosition.z);
        float angleDeg = angleRad * Mathf.Rad2Deg;

        // The yaw is measured relative to the avatar's rotation at call time. The caller uses it
        // as the y value for DORotate.
        return angleDeg;
    }
    #endregion
    #region Matching
    /// <summary>
    /// マッチングアニメーションの設定
    /// </summary>
    /// <param name="isMatching"></param>
    /// <param name="endAction"></param>
    /// <param name="seAction"></param>
    private void SetMatchingAnimation(bool isMatching, Action endAction = null, Action seAction = null)
    {       
        // true sets the animator's "isMatching" flag and false sets "isResult"; neither flag is
        // cleared here.
        if (isMatching)
        {
            matchingAnime.SetBool("isMatching", true);
        }
        else
        {
            matchingAnime.SetBool("isResult", true);
        }

        //SEアクションの設定
        if (seAction != null)
        {
            // The action is stored on the trigger and runs later, when the animation fires the
            // trigger, not during this call.
            seTrigger = seTriggerAction;
            seTrigger.onSeTrigger_ = seAction;
        }

        //終了アクションの呼び出し
        if (endAction != null)
        {
            // This runs immediately within this call, before the animation has played.
            endAction();
        }
    }
    #endregion
    #endregion
    #region UIの有効化・無効化
    /// <summary>
    /// 対決開始ボタンが押された時の処理
    /// </summary>
    private void OnClickStartButton()
    {
        // The button is disabled first so a second tap cannot start another transition.
        startButton.enabled = false;
        MainSoundManager.Instance_.PlaySE(SeConst.Ok);

        //楽曲チャレンジパターンセット
        int musicId = DataManager.InGamePrepareData.MusicId_;
        int difficulty = DataManager.InGamePrepareData.Difficulty_;
        // Stores the score file path for the chosen music ID and difficulty on NoteDataFileManager
        // before the display changes.
        NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath(musicId, difficulty);

        StartCoroutine(PlayRandomVoiceAndSceneMove());
    }

    //ゴーストチャレンジモード用
    private IEnumerator PlayRandomVoiceAndSceneMove()
    {
        // 表彰番号 0：準備中 1：決定済み
        DataManager.PlayerData.EventInfo.IsDecided = 0;

        // Either CSV callback sets this flag, and the loop below checks it once per frame.
        bool isCSVLoadEnd = false;

        // The downloader is added as a component on this object, and its download coroutine is
        // awaited before the CSV request starts.
        InGameVoiceDownLoader voiceDownLoader = gameObject.AddComponent<InGameVoiceDownLoader>();
        yield return StartCoroutine(voiceDownLoader.DownLoadVoice());

        // This avatar info is used both for PlayVoiceDirector and for the CSV key, where the
        // master avatar ID is zero-padded to three digits (7 becomes "007").
        PlayerAvatarInfo tempAvatarInfo = FindData.GetPlayerAvatarInfo(DataManager.InGamePrepareData.PlayerAvatarId_);

        //マスタから終了音声テーブルを取得
        //UISpriteによるタッチ判定対策による処理の遅れに対応するため、呼び出し時点で読み込み終えておく
        AssetDownloadManager.Instance.GetCSVFile
            (
                //ゲーム終了のデータ
                (byte[] x) =>
                {
                    // Decodes the CSV bytes and parses the end-of-game entries. PlayVoiceDirector
                    // is then released and reinitialised with the avatar, the difficulty, those
                    // entries and the deck card list.
                    string dataString = ConvertUtility.ConvertByteToStringEncode(x);
                    List<string[]> csvData = CsvUtility.CsvToList(dataString);
                    List<InGameEndInfomation> inGameEndInfomationList = InGameEndInfomation.GetAllGameEndInfomationTypeList(csvData);

                    PlayVoiceDirector.Instatnce.ReleaseData();
                    List<string> deckCardList = DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList;

                    PlayVoiceDirector.Instatnce.Initialize(tempAvatarInfo, DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_), inGameEndInfomationList, deckCardList);

                    //終了処理
                    isCSVLoadEnd = true;
                },
                () =>
                {
                    // A failed load still ends the wait, so the display change goes ahead without
                    // reinitialising PlayVoiceDirector.
                    isCSVLoadEnd = true;
                },

                CSVFormat.InGameEndInfomation, tempAvatarInfo.MasterAvatar.Avatar_id.ToString("000")
                );

        while (!isCSVLoadEnd)
        {
            yield return null;
        }

        //ガールズ対決実行へ
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black);
    }
    #endregion
    #region ViewContainer
    /// <summary>
    /// プレイヤー、ゴースト表示コンテナ
    /// </summary>
    [Serializable]
    private class ViewContainer
    {
        /// <summary>
        /// テクスチャキャッシュキー
        /// </summary>
        private const string TEXTURE_CACHE_KEY = "EventGhostMatchingFinishViewContainer";

        /// <summary>
        /// ローカライズキー スキル未装備
        /// </summary>
        private const string LOCALIZATION_KEY_SKILL_NOTHING = "LeadSkill_Have_Nothing";

        /// <summary>
        /// ローカライズキー キャプションスキル
        /// </summary>
        private const string LOCALIZATION_KEY_CAPTION_SKILL = "Caption_Skill_Effect";

        /// <summary>
        /// 表示コンテナ
        /// </summary>
        [SerializeField] private GameObject parentGameObject = null;
        
        /// <summary>
        /// ユーザー名
        /// </summary>
        [SerializeField] private UILabel userNameLabel = null;
        
        /// <summary>
        /// ユーザーレベル
        /// </summary>
        [SerializeField] private UILabel userLvLabel = null;

        /// <summary>
        /// リードガールアイコン
        /// </summary>
        [SerializeField] private UISprite leadGirlIconSprite = null;

        /// <summary>
        /// リードガールアイコンテクスチャ
        /// </summary>
        [SerializeField] private UITextureCacher leadGirlIconTexture = null;

        /// <summary>
        /// リードガールスキル名
        /// </summary>
        [SerializeField] private UILabel leadSkillNameLabel = null;

        /// <summary>
        /// リードガールスキル効果説明
        /// </summary>
        [SerializeField] private UILabel leadSkillExplainationLabel = null;
        
        /// <summary>
        /// パフォーマンス値
        /// </summary>
        [SerializeField] private UILabel performanceValueLabel = null;

        /// <summary>
        /// アピールアイコン表示コンテナ
        /// </summary>
        [SerializeField] private AppealView[] appealViewList = new AppealView[2];

        /// <summary>
        /// Fills one panel: the name, the "Caption_Level" text followed by the level number, the
        /// lead-girl icon and skill, the performance value, and two appeal slots (left at index 0,
        /// right at index 1).
        /// </summary>
        public void SetUp(
            string userName,
            int level,
            CardInfo leadGirlCardInfo,
            int totalPerformanceValue,
            CostumeInfo leftCostumeInfo,
            CostumeInfo rightCostumeInfo)
        {
            userNameLabel.text = userName;
            userLvLabel.text = Localization.Get("Caption_Level") + level;

            // マスタから情報を取得
            MasterCard masterCard = FindData.GetMasterCard(leadGirlCardInfo.CardId);
            MasterCardSkill masterCardSkill = FindData.GetMasterCardSkill(leadGirlCardInfo.CardId);

            // アイコン表示
            leadGirlIconSprite.color = masterCard.Category.GetFaintColorByValdezoAttribute();
            // The icon sprite is tinted by the card's attribute category.
            leadGirlIconTexture.format = Format.GirlsRoundIcon;
            leadGirlIconTexture.ContainerKey_ = TEXTURE_CACHE_KEY;
            // The icon is loaded by card ID under TEXTURE_CACHE_KEY, the key that
            // ClearTextureCache clears.
            leadGirlIconTexture.LoadTexture(leadGirlCardInfo.CardId.ToString());

            // スキル設定
            if (masterCardSkill != null && masterCardSkill.Leader_skill_id != 0)
            {
                // This branch needs a skill row with a nonzero leader skill ID. Otherwise,
                // including when no row is found, both labels show the localized no-skill text,
                // with the explanation still prefixed by the skill caption.
                leadSkillNameLabel.text = masterCardSkill.Leader_name;
                leadSkillExplainationLabel.text = Localization.Get(LOCALIZATION_KEY_CAPTION_SKILL) + masterCardSkill.Leader_detail;
            }
            else
            {
                string skillNotSetting = Localization.Get(LOCALIZATION_KEY_SKILL_NOTHING);
                leadSkillNameLabel.text = skillNotSetting;
                leadSkillExplainationLabel.text = Localization.Get(LOCALIZATION_KEY_CAPTION_SKILL) + skillNotSetting;
            }

            // パフォーマンス設定
            performanceValueLabel.text = totalPerformanceValue.ToString();

            // アピール指定
            appealViewList[0].SetUp(leftCostumeInfo);
            appealViewList[1].SetUp(rightCostumeInfo);
        }

        public void Activate()
        {
            parentGameObject.SetActive(true);
        }

        public void Deactivate()
        {
            parentGameObject.SetActive(false);
        }
        
        public void ClearTextureCache()
        {
            TextureCacher.ClearByKey(TEXTURE_CACHE_KEY);
            // The cacher reference is dropped after the textures under its key are cleared.
            leadGirlIconTexture = null;
        }

        /// <summary>
        /// アピールアイコン表示セット
        /// </summary>
        [Serializable]
        private struct AppealView
        {
            /// <summary>
            /// スプライト名 装備ヘッド
            /// </summary>
            private const string COSTUME_IMAGE_NAME_HEAD = "GachaTop_HatIcon";

            /// <summary>
            /// スプライト名 装備ボディ
            /// </summary>
            private const string COSTUME_IMAGE_NAME_BODY = "GachaTop_BodyIcon";

            /// <summary>
            /// スプライト名 装備レッグ
            /// </summary>
            private const string COSTUME_IMAGE_NAME_LEG = "GachaTop_legIcon";

            /// <summary>
            /// アピール名アイコン
            /// </summary>            
            [SerializeField] private UISprite appealIconSprite;
        
            /// <summary>
            /// アピール名
            /// </summary>            
            [SerializeField] private UILabel appealNameLabel;
        
            /// <summary>
            /// アピール説明
            /// </summary>            
            [SerializeField] private UILabel appealExplainationLabel;

            /// <summary>
            /// Both the costume master and its skill master must exist for the slot to be filled.
            /// Otherwise the slot shows a dimmed dash with no icon and an empty explanation.
            /// </summary>
            public void SetUp(CostumeInfo costumeInfo)
            {
                MasterCostume masterCostume = FindData.GetMasterCostume(costumeInfo.CostumeId);
                MasterCostumeSkill masterCostumeSkill = FindData.GetMasterCostumeSkill(costumeInfo.CostumeId);

                if (masterCostume != null && masterCostumeSkill != null)
                {
                    this.SetCostumeIcon(masterCostume.Position);
                    appealNameLabel.text = masterCostume.Name;

                    // Lvに対応する装備スキルを取得
                    MasterBlowSkill masterBlowSkill = FindData.GetMasterBlowSkill(
                        masterCostumeSkill.Blow_skill_id,
                        costumeInfo.BlowSkillLevel);

                    // The effect text comes from the blow skill that matches the costume's skill
                    // ID and its BlowSkillLevel. If no blow skill matches, the explanation label
                    // keeps whatever text it had.
                    if (masterBlowSkill != null)
                    {
                        appealExplainationLabel.text = masterBlowSkill.GetEffectText();
                    }
                }
                else
                {
                    appealIconSprite.enabled = false;
                    appealNameLabel.text = "－";
                    appealNameLabel.alpha = 0.5f;
                    appealExplainationLabel.text = string.Empty;
                }
            }

            /// <summary>
            /// Positionに対応するアイコンを設定
            /// </summary>
            private void SetCostumeIcon(int positionId)
            {
                // Positions 1, 2 and 3 select the head, body and leg sprites; any other value
                // hides the icon.
                switch (positionId)
                {
                    case 1: //Head
                        appealIconSprite.spriteName = COSTUME_IMAGE_NAME_HEAD;
                        break;
                    case 2: //Body
                        appealIconSprite.spriteName = COSTUME_IMAGE_NAME_BODY;
                        break;
                    case 3: //Leg
                        appealIconSprite.spriteName = COSTUME_IMAGE_NAME_LEG;
                        break;
                    default:

                        // 表示をしない
                        appealIconSprite.enabled = false;

                        break;
                }
            }
        }
    }
    #endregion
}
