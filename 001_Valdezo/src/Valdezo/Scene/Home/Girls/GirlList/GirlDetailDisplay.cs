/*
 * Runs the detail screen for one girl card chosen from a sorted list. Every handler reads the
 * current card as GirlDetailData_.girlSortList_[characterCardNumber_], which is shared static
 * state that the list screen fills in before sliding here, so that index must be valid whenever
 * these methods run. On activation the display registers SetCardInformation as the slide panel's
 * row action, and that method refreshes the name, buttons, protection switch, heart gauge, voice
 * actor name and spoken line for the card in view. Support and protection changes are sent through
 * ApiManager with completion callbacks; isApiCall_ is raised before a request and cleared in the
 * callback or on early exit, and taps on the support, lesson, advance and graduate buttons are
 * ignored while it is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.Card;



namespace Valdezo.Scene.Home.Girls.GirlList
{
    /// <summary>
    /// The fade container starts transparent in OnAwake and becomes visible only after activation
    /// completes, so the contents never show before the boards are filled in.
    /// </summary>
    public class GirlDetailDisplay : DisplayBase
    {
        //-------------------------------------
        // メンバ変数
        //-------------------------------------
        //ディスプレイマネージャ
        private GirlsScene displayManager_;

        //キャッシュ用
        private GameObject CachedGameObject_ = null;

        /// <summary>
        /// 女の子詳細スライドボード
        /// </summary>
        [SerializeField]
        private List<DetailSlideBoard> detailSlideBoard_ = null;

        /// <summary>
        /// 女の子詳細スライドパネル
        /// </summary>
        [SerializeField]
        private GirlsDetailSlidePanel girlsDetailSlidePanel_ = null;

        /// <summary>
        /// 自分が指定した女の子の名前を表示させるパーツ
        /// </summary>
        [SerializeField]
        private GirlsCharacterName girlCharacterName_ = null;

        /// <summary>
        /// 支援女の子設定ボタン
        /// </summary>
        [SerializeField]
        private UIButton supportButton_ = null;

        /// <summary>
        /// 保護設定パーツ
        /// </summary>
        [SerializeField]
        private ProtectionSwitch protectionSwitch_ = null;

        /// <summary>
        /// 特訓ボタン
        /// </summary>
        [SerializeField]
        private UIButton lessonButton_ = null;

        /// <summary>
        /// UpdateButtons tints this label white when the lesson button is enabled and gray when it
        /// is disabled, so the label always matches the button state.
        /// </summary>
        [SerializeField]
        private UILabel lessonLabel_ = null;

        /// <summary>
        /// 進化ボタン
        /// </summary>
        [SerializeField]
        private UIButton advanceButton_ = null;

        /// <summary>
        /// UpdateButtons tints this label white or gray together with advanceButton_.
        /// </summary>
        [SerializeField]
        private UILabel advanceLabel_ = null;

        /// <summary>
        /// 卒業ボタン
        /// </summary>
        [SerializeField]
        private UIButton graduateButton_ = null;

        /// <summary>
        /// UpdateButtons tints this label white or gray together with graduateButton_.
        /// </summary>
        [SerializeField]
        private UILabel graduateLabel_ = null;

        /// <summary>
        /// Its alpha is set to 0 in OnAwake and again in OnDeactivateComplete, and
        /// ShowFadeContainer raises it to 1 shortly after each activation.
        /// </summary>
        [SerializeField]
        private UIWidget fadeContainer_ = null;


        //通信待ち用フラグ
        private bool isApiCall_ = false;

        //-------------------------------------
        // ゲッタ
        //-------------------------------------
        /// <summary>
        /// ディスプレイ種別取得
        /// </summary>
        /// <value>ディスプレイ種別</value>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.GirlsGirlDetail; }
        }


        //-------------------------------------
        // 初期化処理
        //-------------------------------------
        protected override void OnAwake()
        {
            //透明状態で開始
            fadeContainer_.alpha = 0f;

            //キャッシュ
            CachedGameObject_ = base.gameObject;

            //マネージャの取得
            displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);
        }

        /// <summary>
        /// Stops any line that SetGirlMessage started, so the voice does not carry over into the
        /// next display.
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            //スピーチを止める
            MainSoundManager.Instance_.StopVoice(true);

            yield break;
        }
        /// <summary>
        /// Resetting alpha here makes the next activation fade in again from transparent instead of
        /// appearing at once.
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            //透明状態にしておく
            fadeContainer_.alpha = 0f;

            //プレイヤー情報表示の非アクティブ化
            displayManager_.GirlsPlayerInfo_.Deactivate();

            yield break;
        }
        /// <summary>
        /// The row action is set on every activation, so SetCardInformation runs each time a flick
        /// settles on a board.
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            //フリック完了後のアクションを設定
            girlsDetailSlidePanel_.SetRowAction(SetCardInformation);
            
            //キャラ名初期化フラグリセット
            girlCharacterName_.clearInitFlag();

            //女の子パネルにこのカードのアイコンがない場合は作る
            if (girlsDetailSlidePanel_.CheckContainerList() == true)
            {
                // SetUp runs only when CheckContainerList returns true; otherwise the panel's
                // existing boards are reused unchanged.
                girlsDetailSlidePanel_.SetUp();
            }

            yield break;
        }
        /// <summary>
        /// Invoke looks the method up by its name string, so renaming ShowFadeContainer would
        /// silently stop the fade-in without a compile error.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            //ハート挿入
            SetHeart();

            //ちょっと後でフェードイン
            Invoke("ShowFadeContainer", 0.1f);

            yield break;
        }


        /// <summary>
        /// 端末の「戻る」ボタンを押したときの動作
        /// </summary>
        /// <param name="Display">引数はGameManager.Displays_</param>
        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            //没入メッセージ表示中ではないなら
            if (girlsDetailSlidePanel_.CheckBackButton() == false)
            {
                // The name part is notified before the base handler runs, and only when
                // CheckBackButton returns false; otherwise this override does nothing with the
                // press.
                girlCharacterName_.OnBackButtonToGirlList();
                base.TouchBackButtonOnHard(Display);
            }
        }


        /// <summary>
        /// 情報表示コンテナをフェードインさせる
        /// </summary>
        private void ShowFadeContainer()
        {
            // Fades the container to alpha 1 through the scene's shared GirlsUtility_ instance.
            displayManager_.GirlsUtility_.FadeContainerAnimation(fadeContainer_, 1f, 0.05f);
        }


        /// <summary>
        /// スライドスクロール後コールバック
        /// </summary>
        private void SetCardInformation()
        {
            //詳細データ取得
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;

            //決まったカードをカードリストから持ってくる
            PlayerCardInfo detailPlayerCard = detailData.girlSortList_[detailData.characterCardNumber_];

            //女の子の名前を設定
            girlCharacterName_.SetGirlName(detailPlayerCard, false, true);

            //各ボタンに反映
            UpdateButtons(detailPlayerCard);

            //保護設定
            protectionSwitch_.SetUp(detailPlayerCard.CardInfo.ProtectFlg, StartProtect, false);

            //情報ボードを持ってくる
            DetailSlideBoard title = girlsDetailSlidePanel_.GetCurrentSlideBoard(detailData.characterCardNumber_);

            // When the panel has no board for this index, only the name, buttons and protection
            // switch are refreshed; the heart, voice actor name and line are skipped.
            if (title != null)
            {
                //ハート挿入
                SetHeart();

                //右下CV人名前挿入
                SetCVName(detailPlayerCard, title);

                //女の子が話す処理
                SetGirlMessage(detailPlayerCard, title);
            }
        }

        /// <summary>
        /// Looks up the card and board itself instead of taking arguments, so OnActivateComplete
        /// can call it as well as SetCardInformation.
        /// </summary>
        private void SetHeart()
        {
            // ディティールデータ、プレイヤーカードを取得
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            PlayerCardInfo detailPlayerCard = detailData.girlSortList_[detailData.characterCardNumber_];

            //情報ボードを持ってくる
            DetailSlideBoard title = girlsDetailSlidePanel_.GetCurrentSlideBoard(detailData.characterCardNumber_);

            //ハート挿入
            if (title != null)
            {
                // The gauge is built from the player's current Friendly value, the master card's
                // Friendly_max and the card's Evolve_level.
                title.GirlsFavoriteHeart_.SetFavoriteParameter(detailPlayerCard.CardInfo.Friendly, detailPlayerCard.MasterCard.Friendly_max, detailPlayerCard.MasterCard.Evolve_level);
                // Moves the favorite label's parent to the heart gauge's right end, so the label
                // follows the gauge's width.
                title.FavoriteLabel_.transform.parent.localPosition = title.GirlsFavoriteHeart_.GetRightEndPosition(10f);
            }
        }

        /// <summary>
        /// 声優名表示処理
        /// </summary>
        /// <param name="card"></param>
        /// <param name="board"></param>
        private void SetCVName(PlayerCardInfo card, DetailSlideBoard board)
        {
            // A fresh GirlsUtility is created here, not the scene's GirlsUtility_, and is used
            // only for master data lookups.
            GirlsUtility utility = new GirlsUtility();

            // キャラクター、声優情報取得
            MasterCharacterCv characterCV = null;
            // Two lookups in a row: card to character through Character_id, then character to
            // voice actor through Character_cv_id; a miss at either step leaves characterCV null.
            MasterCharacter character = utility.GetMasterCharacter(card.MasterCard.Character_id);
            if (character != null)
            {
                characterCV = utility.GetMasterCharacterCv(character.Character_cv_id);
            }

            // マスターデータを元に声優名を表示
            if (characterCV != null)
            {
                // The localized caption and the actor name are joined with no separator; when no
                // actor is found the label is cleared rather than left showing the previous card's
                // name.
                board.CvNameLabel_.text = Localization.Get("Caption_CharacterVoice") + characterCV.Character_cv;
            }
            else
            {
                board.CvNameLabel_.text = string.Empty;
            }
        }

        /// <summary>
        /// 女の子が話す処理
        /// </summary>
        /// <param name="card"></param>
        /// <param name="board"></param>
        private void SetGirlMessage(PlayerCardInfo card, DetailSlideBoard board)
        {
            // Chooses the line scene id from the evolve level: 4 by default, 5 at level 2 and 6 at
            // level 3, so a level 1 card or any other level gets 4.
            GirlsUtility utility = new GirlsUtility();

            //「話しかける」台詞を再生
            int sceneId = 4;
            if (card.MasterCard.Evolve_level == 2)
            {
                sceneId = 5;
            }
            else if (card.MasterCard.Evolve_level == 3)
            {
                sceneId = 6;
            }

            //台詞取得
            MainSoundManager.SpeechSound currentSpeech = utility.GetSpeechSound(card.MasterCard.Group_id, sceneId);

            // The current voice is stopped before the open-date check, so swiping to a card whose
            // line is still locked also silences the previous card.
            MainSoundManager.Instance_.StopVoice(true);     //おはなし停止
            //開放されていれば音声を再生
            if(currentSpeech.OpenDate <= DataManager.Instance.GetGameTime())
            { 
                // The line plays only when its OpenDate is at or before the game time; an equal
                // time counts as open.
                MainSoundManager.Instance_.PlayVoice(currentSpeech.CueName); //おはなし
            }

            // 閲覧回数送信
            CardVoiceLibraryManager.Instance.ApiSendServer(card, currentSpeech);

            // セリフ情報取得
            MasterLinesCard messageCard = utility.GetMasterLinesCard(currentSpeech);

            // 情報が無ければエラーを出す
            if(messageCard != null)
            {
                // The voice button is refreshed only when subtitle data exists for the line.
                SwitchVoiceButton(board, card);
                
                //テロップ設定
                string[] marqueeMessage_ = new string[1];
                // The marquee takes an array of messages; here it holds a single entry, the line's
                // subtitle.
                marqueeMessage_[0] = messageCard.Subtitle;

                //マーキー開始
                board.Marquee_.setMarqueeText(marqueeMessage_, new Vector4(636f, 721f, 930f, 106f),
                    new Vector3(0.75f, 0f, 0.6f), 75f, 672f,
                    Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non,
                    1, 10, 34);

                // マーキー表示位置を左右の端に合わせて大きさ調節
                board.Marquee_.setAnchorParams(board.MaterialGirlCard.GirlTexture_.transform, new float[] { 0f, 0f, 1f, 1f }, new int[] { 150, 0, 0, 930 }, -1);
                // Activation comes last, after the text and the anchors to the girl texture have
                // been set.
                board.Marquee_.setActivate(true);
            }
            else
            {
                // With no lines card, the marquee and voice button keep whatever state they had
                // from an earlier card.
                Valdezo.Debug.Log.Error("MasterLinesCard is empty.");
            }
        }

        /// <summary>
        /// 「声」ボタンのオンオフ制御
        /// </summary>
        /// <param name="board"></param>
        private void SwitchVoiceButton(DetailSlideBoard board, PlayerCardInfo card)
        {
            // セリフカードマスターデータから台詞カード取得
            List<MasterLinesCard> lineCards = DataManager.MasterData.MasterLinesCard.FindAll(
                obj => (obj.Card_group_id == card.MasterCard.Group_id) && (obj.Has_voice != 0) && (obj.Book_repeat == 1));

            // 開放済みのセリフカードがあるかどうか
            bool isSame = false;

            // 現在日時
            DateTime currentTime = DataManager.Instance.GetGameTime();

            // セリフカード数プレス
            foreach (MasterLinesCard item in lineCards)
            {
                // A strict comparison: a line whose Open_date equals the current game time does
                // not count as open yet; the loop stops at the first open line.
                if (item.Open_date < currentTime)
                {
                    isSame = true;
                    break;
                }
            }

            // Three outcomes: no voiced, repeatable lines for the group hides the button; lines
            // that are all still locked show it disabled with the unready message; at least one
            // open line shows it enabled with the message hidden.
            if (lineCards.Count != 0)
            {
                // ボタンオンオフ制御
                if (isSame)
                {
                    board.VoiceButton_.gameObject.SetActive(true);
                    board.VoiceButton_.isEnabled = true;
                    board.UnreadyMessage_.gameObject.SetActive(false);
                }
                else
                {
                    board.VoiceButton_.gameObject.SetActive(true);
                    board.VoiceButton_.isEnabled = false;
                    board.UnreadyMessage_.gameObject.SetActive(true);
                }
            }
            else
            {
                board.VoiceButton_.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 特訓ボタンと進化ボタンの表示切り替え
        /// </summary>
        /// <param name="card">現在女の子リストの中央にいる女の子</param>
        private void UpdateButtons(PlayerCardInfo card)
        {
            // 強化出来るかチェック
            if( GirlsScene.girlsData.GirlLessonData_.CheckUpgrade(card) == true )
            {
                // Each capability check sets both the button and its label color, so enabled
                // buttons read white and disabled ones gray.
                lessonButton_.isEnabled = true;
                lessonLabel_.color = Color.white;
            }
            else
            {
                lessonButton_.isEnabled = false;
                lessonLabel_.color = Color.gray;
            }

            // 進化出来るかチェック
            if( GirlsScene.girlsData.GirlAdvanceData_.CheckEvolve(card) == true )
            {
                advanceButton_.isEnabled = true;
                advanceLabel_.color = Color.white;
            }
            else
            {
                advanceButton_.isEnabled = false;
                advanceLabel_.color = Color.gray;
            }

            // 売却（卒業）出来るか
            if( CheckSellCard(card) == true)
            {
                graduateButton_.isEnabled = true;
                graduateLabel_.color = Color.white;
            }
            else
            {
                graduateButton_.isEnabled = false;
                graduateLabel_.color = Color.gray;
            }

            //支援設定可能かどうかで無効化
            if(card.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId||
               card.MasterCard.Support_permit == 0)
            {
                // Support can't be set on the card that is already the lead card, or on a card
                // whose master data has Support_permit 0.
                supportButton_.isEnabled = false;
            }
            else
            {
                supportButton_.isEnabled = true;
            }
        }

        /// <summary>
        /// 戦闘に使用女の子アイコンを更新
        /// </summary>
        private void UpdateSupportGirlIcon()
        {
            // 女の子詳細情報更新
            for (int i = 0; i < detailSlideBoard_.Count; i++)
            {
                // Refreshes the support icon on every board in detailSlideBoard_, not only on the
                // board currently in view.
                detailSlideBoard_[i].MaterialGirlCard.UpdateSupportIcon();
            }
        }

        /// <summary>
        /// 売却可能かどうかの判定
        /// </summary>
        /// <param name="card">現在女の子リストの中央にいる女の子</param>
        private bool CheckSellCard(PlayerCardInfo card)
        {
            // Any one condition blocks graduation: a protected card (ProtectFlg 1), a card used in
            // a deck, or the current lead card.
            if(card.CardInfo.ProtectFlg == 1 || card.UseDeck==true ||
               card.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Given to the support popup as its confirm action. The flag is raised first and cleared
        /// on both early exits; otherwise CompleteSupportSetting clears it after the server
        /// replies.
        /// </summary>
        private void StartSupportSetting()
        {
            //通信（スパム対策）
            isApiCall_ = true;

            //女の子情報
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            PlayerCardInfo card = detailData.girlSortList_[detailData.characterCardNumber_];

            //支援可能かどうか確認
            if (card.MasterCard.Support_permit == 0)
            {
                isApiCall_ = false;
                return;
            }

            //サーバーに送信
            RequestHomeSetleadcard setLeadCard = new RequestHomeSetleadcard();
            // The request is sent only when this card differs from the current lead card, so
            // confirming the same card again makes no call.
            setLeadCard.PlayerCardId = card.CardInfo.PlayerCardId;

            //すでに支援女子だったらなにもしない
            if(card.CardInfo.PlayerCardId != DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
                ApiManager.Instance.HomeSetleadcard(setLeadCard,CompleteSupportSetting);
            else
                isApiCall_ = false;
        }

        /// <summary>
        /// Runs as the HomeSetleadcard completion callback and re-reads the current card from the
        /// shared detail data instead of using a captured value.
        /// </summary>
        private void CompleteSupportSetting()
        {
            //ボタン更新
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            PlayerCardInfo card = detailData.girlSortList_[detailData.characterCardNumber_];
            // Recomputes every button from the current player data; the support button's state
            // depends on LeadPlayerCardId.
            UpdateButtons(card);

            //すべての画像を更新
            UpdateSupportGirlIcon();

            //通知
            CommonNotification_.SendNotification(Localization.Get("Common_Notification_SupportGirl"), Notifier.NotifyIconType.Info);

            // The flag is cleared last, after buttons, icons and the notification have been
            // updated.
            isApiCall_ = false;
        }

        /// <summary>
        /// 保護設定開始
        /// </summary>
        private void StartProtect()
        {
            //通信（スパム対策）
            isApiCall_ = true;

            //女の子情報
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            PlayerCardInfo card = detailData.girlSortList_[detailData.characterCardNumber_];

            RequestCardProtect request = new RequestCardProtect();
            // The request carries the card id as a string through ToString.
            request.PlayerCardId = card.CardInfo.PlayerCardId.ToString();
            // Toggles the flag: a card with ProtectFlg 1 sends 0, and any other value sends 1, so
            // 0 becomes 1.
            request.ProtectFlg = (card.CardInfo.ProtectFlg == 1) ? 0 : 1;
            // The switch visual is not changed here; CompleteProtect flips it once the server has
            // answered.
            ApiManager.Instance.CardProtect(request, CompleteProtect);
        }

        /// <summary>
        /// 保護設定完了
        /// </summary>
        private void CompleteProtect()
        {
            //女の子情報
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            // The buttons are recomputed before the switch is flipped; CheckSellCard reads
            // ProtectFlg, so the graduate button depends on the updated card data.
            PlayerCardInfo card = detailData.girlSortList_[detailData.characterCardNumber_];

            //再設定
            UpdateButtons(card);

            //切り替え
            protectionSwitch_.Switch();

            //通信確認
            isApiCall_ = false;
        }



        //-------------------------------------
        // ボタンアクション
        //-------------------------------------
        /// <summary>
        /// 支援に設定するボタン
        /// </summary>
        public void OnSupportButton()
        {
            // While a support or protection request is in flight, the tap is ignored before any
            // sound plays.
            if (isApiCall_ == true) { return; }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            //女の子情報
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            PlayerCardInfo targetCard = detailData.girlSortList_[detailData.characterCardNumber_];

            //プレイヤー情報から戦況に使用候補女の子を持ってくる
            List<PlayerCardInfo> supportGirlInfoList = new List<PlayerCardInfo>();

            //今選ばれている女の子を探す
            foreach (var cardItem in DataManager.PlayerData.CardList)
            {
                // The popup list gets the current lead card first and then the target card; if no
                // card in CardList matches LeadPlayerCardId, the list stays empty.
                if(cardItem.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
                {
                    supportGirlInfoList.Add(cardItem);
                    supportGirlInfoList.Add(targetCard);
                    break;
                }
            }

            //ポップアップに表示するマーカー
            GirlsUtility GU = new GirlsUtility();
            string targetPosition = string.Empty;
            // Brackets are added only when the master card has a non-empty Name; otherwise the %d1
            // placeholder becomes empty.
            if (targetCard.MasterCard.Name != string.Empty)
            {
                targetPosition = "[" + targetCard.MasterCard.Name + "]";
            }
            string targetCharaName = GU.GetCharacterName(targetCard);

            //支援女の子設定ポップアップへ描写
            string message = Localization.Get("GirlsSupportSettingPopup");
            // The localized template has %d1 and %d2 placeholders for the bracketed card name and
            // the character name.
            message = message.Replace("%d1", targetPosition);
            message = message.Replace("%d2", targetCharaName);

            //初回支援女子説明
            if(BrowseUtility.IsNew(BrowseUtility.Firsts.SupportGirlSetting,Browse.FirstPopup) == true)
            {
                //ポップアップ描く
                displayManager_.GirlsPopup_.OpenSupportGirlExplanationPopup(
                    () =>
                    {
                        // The support popup opens only from the explanation popup's callback, so
                        // the explanation always appears first on a first use.
                        displayManager_.GirlsPopup_.OpenSupportSettingPopup(supportGirlInfoList, message, StartSupportSetting, null);
                    });

                //説明終了記録
                BrowseUtility.AddHistory(BrowseUtility.Firsts.SupportGirlSetting, Browse.FirstPopup);

            }else{
                // The history is written right after the explanation popup opens, so every later
                // tap comes straight here.
                displayManager_.GirlsPopup_.OpenSupportSettingPopup(supportGirlInfoList, message, StartSupportSetting, null);
            }
        }

        /// <summary>
        /// 声ボタン
        /// </summary>
        public void OnVoiceButton()
        {
            // 女の子詳細情報
            GirlDetailData detailData = GirlsScene.girlsData.GirlDetailData_;
            // Unlike the other buttons, this one does not check isApiCall_ and plays no sound
            // effect.
            PlayerCardInfo detailPlayerCard = detailData.girlSortList_[detailData.characterCardNumber_];

            // 声セリフ一覧のポップアップアップ
            displayManager_.GirlsPopup_.OpenVoicePopup(detailPlayerCard);
        }

        /// <summary>
        /// 特訓ボタン
        /// </summary>
        public void OnLessonButton()
        {
            if (isApiCall_ == true) { return; }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // Stores the list entry itself as the lesson base and records its id in the user
            // preferences.
            GirlsScene.girlsData.GirlLessonData_.BaseGirl_ = GirlsScene.girlsData.GirlDetailData_.girlSortList_[GirlsScene.girlsData.GirlDetailData_.characterCardNumber_];

            //特訓情報に選ばれたカードIDを記録
            DataManager.UserPreference.PastLessonBaseGirlId = GirlsScene.girlsData.GirlLessonData_.BaseGirl_.CardInfo.PlayerCardId;

            // The name part is hidden before the slide so it does not stay on screen over the next
            // display.
            girlCharacterName_.HideName();
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonInfo);
        }

        /// <summary>
        /// 進化ボタン
        /// </summary>
        public void OnAdvanceButton()
        {
            if (isApiCall_ == true) { return; }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            girlCharacterName_.HideName();



            //最新版に同期
            PlayerCardInfo buf = GirlsScene.girlsData.GirlDetailData_.girlSortList_[GirlsScene.girlsData.GirlDetailData_.characterCardNumber_];
            // A new PlayerCardInfo is built and only the six members below are assigned from the
            // list entry; any other members keep the new object's defaults.
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_ = new PlayerCardInfo();

            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.CardInfo = buf.CardInfo;
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCard = buf.MasterCard;
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardLevel = buf.MasterCardLevel;
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardRarity = buf.MasterCardRarity;
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardSkill = buf.MasterCardSkill;
            GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterNormalSkill = buf.MasterNormalSkill;

            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceMaterialSelect);
        }

        /// <summary>
        /// 卒業ボタン
        /// </summary>
        public void OnGraduateButton()
        {
            if (isApiCall_ == true) { return; }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            girlCharacterName_.HideName();
            // Unlike the advance flow, graduation keeps a reference to the list entry itself.
            GirlsScene.girlsData.GirlGraduationData_.chosenGirl_ = GirlsScene.girlsData.GirlDetailData_.girlSortList_[GirlsScene.girlsData.GirlDetailData_.characterCardNumber_];
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsGraduationSelect);
        }
    }
}
