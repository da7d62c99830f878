/*
 * Runs the friend message screen. On activation it builds template-text buttons from master data,
 * lists every friend from DataManager.PlayerData and opens one conversation: either the user
 * handed over through FriendListDisplay.messageSendUserId_ or the first friend. A cell tap, or
 * DelayPlateUpdate for that first friend, goes to UpdateFriendMessagePlate. That method requests
 * the friend's messages, fills messageList_ in the callback, keeps its last 20 and slides the
 * plate in. nowUserCode_ names the open friend and is empty when none is open.
 * nowUserMessageSended_ decides whether sending first asks for confirmation in a popup or calls
 * SendMessage directly.
 */
namespace Valdezo.Scene.Friend.Message
{
    using Valdezo.Data;
    using Valdezo.Debug;
    using Valdezo.Dialog;
    using Valdezo.Dialog.Friend;
    using Valdezo.Scene.Friend.FriendList;
    using Valdezo.Scene.Friend.ScrollView;
    using DG.Tweening;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// <see cref="MessageTopDisplay"/>.
    /// </summary>
    public class MessageTopDisplay : DisplayBase
    {
        /// <summary>
        /// MessageFriendListの一つの視界枠の最大セル枠総数.
        /// </summary>
        private const int MessageFriendListMaxCellGroupNum = 7;

        #region SerializeField

        /// <summary>
        /// フレンドリストのディスプレイ.
        /// </summary>
        [SerializeField]
        private GameObject friendListDisplay_ = null;

        /// <summary>
        /// DisPlayを管理するクラス.
        /// </summary>
        private FriendDisplayManager displayManager_ = null;

        /// <summary>
        /// GameObject.
        /// </summary>
        private GameObject CachedGameObject_ = null;

        /// <summary>
        /// 現在のフレンドリスト.
        /// </summary>
        private List<FriendStatus> currentFriendList_ = null;

        /// <summary>
        /// フレンドメッセージプレートのポップアップ.
        /// </summary>
        private FriendMessagePlatePopup messagePlatePopup_ = null;

        /// <summary>
        /// ダイアログの親.
        /// </summary>
        [SerializeField]
        private GameObject dialogYard_ = null;

        /// <summary>
        /// メッセージ送信画面認証.
        /// </summary>
        private SendMessagePopupDialog sendMessagePopupDialog_ = null;

        /// <summary>
        /// <see cref="List{FriendMessageStatus}"/>.
        /// </summary>
        [SerializeField]
        private List<FriendMessageStatus> messageList_ = null;

        /// <summary>
        /// <see cref="scrollViewMessage_"/>.
        /// </summary>
        [SerializeField]
        private ScrollViewMessage scrollViewMessage_ = null;

        /// <summary>
        /// <see cref="Message.MessageTopDisplay"/>.
        /// </summary>
        [SerializeField]
        private GameObject gameobjectFriendMessageList_ = null;

        /// <summary>
        /// <see cref="Message.MessageTopDisplay"/>.
        /// </summary>
        [SerializeField]
        private GameObject gameobjectMessageList_ = null;

        /// <summary>
        /// <see cref="Message.MessageTopDisplay"/>.
        /// </summary>
        [SerializeField]
        private GameObject messagePlate_ = null;

        /// <summary>
        /// <see cref="nowUserCode_"/>.
        /// </summary>
        [SerializeField]
        private string nowUserCode_;

        /// <summary>
        /// 現在チャットしているユーザーの支援カードID.
        /// </summary>
        private int nowUserCard_;

        /// <summary>
        /// 現在チャットしているユーザーにチャットを送信したことがあるか.
        /// </summary>
        private bool nowUserMessageSended_;

        /// <summary>
        /// <see cref="scrollViewMessageFriendList_"/>.
        /// </summary>
        [SerializeField]
        private ScrollViewMessageFriendList scrollViewMessageFriendList_ = null;

        /// <summary>
        /// <see cref="zeroMessageLabel_"/>.
        /// </summary>
        [SerializeField]
        private GameObject zeroMessageLabel_ = null;

        /// <summary>
        /// <see cref="sendButton_"/>.
        /// </summary>
        [SerializeField]
        private UIButton sendButton_ = null;

        /// <summary>
        /// <see cref="messageInput_"/>.
        /// </summary>
        [SerializeField]
        private UIInput messageInput_ = null;

        /// <summary>
        /// <see cref="messageScrollBar_"/>.
        /// </summary>
        [SerializeField]
        private UIScrollBar messageScrollBar_ = null;

        /// <summary>
        /// <see cref="plateUserNameLabel_"/>.
        /// </summary>
        [SerializeField]
        private UILabel plateUserNameLabel_ = null;

        /// <summary>
        /// <see cref="plateUserLevelLabel_"/>.
        /// </summary>
        [SerializeField]
        private UILabel plateUserLevelLabel_ = null;

        // 定型文.
        [SerializeField]
        private GameObject templateTextLabel0_ = null;
        /// <summary>
        /// The ten template labels are filled in reverse: SetTempleteText puts master entry 0 into
        /// templateTextLabel9_ and master entry 9 into templateTextLabel0_.
        /// </summary>
        [SerializeField]
        private GameObject templateTextLabel1_ = null;
        [SerializeField]
        private GameObject templateTextLabel2_ = null;
        [SerializeField]
        private GameObject templateTextLabel3_ = null;
        [SerializeField]
        private GameObject templateTextLabel4_ = null;
        [SerializeField]
        private GameObject templateTextLabel5_ = null;
        [SerializeField]
        private GameObject templateTextLabel6_ = null;
        [SerializeField]
        private GameObject templateTextLabel7_ = null;
        [SerializeField]
        private GameObject templateTextLabel8_ = null;
        [SerializeField]
        private GameObject templateTextLabel9_ = null;

        /// <summary>
        /// テンプレテキストボタン一覧.
        /// </summary>
        private List<GameObject> templeteTextButtons_ = null;

        /// <summary>
        /// <see cref="selectTemplateText_"/>.
        /// </summary>
        [SerializeField]
        private UILabel selectTemplateText_ = null;

        /// <summary>
        /// <see cref="cautionLabel_"/>.
        /// </summary>
        [SerializeField]
        private UILabel cautionLabel_ = null;

        /// <summary>
        /// テンプレテキストを展開しているかどうか.
        /// </summary>
        private bool isTempleteTextOn_;

        /// <summary>
        /// プリセットを読み込んでいるIDのフレンドがあるか.
        /// </summary>
        private string presetListId_;
        #endregion

        /// <summary>
        /// <see cref="MessageTopDisplay"/>.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.MessageTop;
            }
        }

        #region private

        /// <summary>
        /// フレンドのセルが押された時の処理.
        /// Messageを呼んでプレートを動かす.
        /// </summary>
        public void OnFriendCell(MessageFriendListParts current)
        {
            // Only the tapped cell keeps its arrow; every other cell in every cell group of the
            // friend list has its arrow turned off.
            foreach (List<MessageFriendListParts> cellgroup in scrollViewMessageFriendList_.CellGroupList_)
            {
                foreach (MessageFriendListParts cell in cellgroup)
                {
                    cell.SetArrowActive(cell == current);
                }
            }

            // The list is cleared before the request so the reply's messages are not appended to
            // the previous friend's; if the same friend is tapped again no request is made and the
            // list is kept as it is.
            if (nowUserCode_ != current.FriendStatus_.UserCode_)
            {
                messageList_.Clear();
            }
            // The input is emptied on every tap, including a tap on the friend already open, whose
            // message list is kept.
            messageInput_.value = string.Empty;

            // The selection sound plays only when a different friend was tapped, because
            // UpdateFriendMessagePlate returns false and does nothing for the friend already open.
            if (UpdateFriendMessagePlate(current))
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            }
        }

        /// <summary>
        /// フレンドメッセージプレートを更新する.
        /// </summary>
        /// <returns>プレートを更新したかどうか. </returns>
        private bool UpdateFriendMessagePlate(MessageFriendListParts current, bool atFirst = false)
        {
            // 初期化の時だけはインデックスを渡す
            if (atFirst)
            {
                // Only the DelayPlateUpdate path passes atFirst, so the friend list is initialized
                // at the preset cell's Index_ once per activation; taps from OnFriendCell skip
                // this.
                scrollViewMessageFriendList_.Initialize(current.Index_);
            }
            // 現在リストで押したのが別ユーザーならば情報の更新を促し、現在表示に切り替える.
            if (nowUserCode_ != current.FriendStatus_.UserCode_)
            {
                // The plate's name and level are copied from the tapped cell's own labels, not
                // from its FriendStatus_.
                plateUserNameLabel_.text = current.userNameLabel_.text;
                plateUserLevelLabel_.text = current.userLevelLabel_.text;

                // The zero-message label left from the previous friend is hidden before the new
                // reply decides whether to show it again.
                zeroMessageLabel_.SetActive(false);

                // nowUserCode_ is set before the request returns, so a second tap on the same
                // friend while the reply is pending counts as the open friend and sends no second
                // request.
                nowUserCode_ = current.FriendStatus_.UserCode_;
                // This support card ID is later passed to FriendMessageStatus for every message
                // written by the friend.
                nowUserCard_ = current.FriendStatus_.SupportCardId_;

                // Nothing is cleared here, so the caller must empty messageList_ first;
                // OnFriendCell does this for a new friend, and OnActivateStart does it before the
                // preset friend is opened. The reply's IsSentMessage sets nowUserMessageSended_,
                // which OnSendButton reads to choose between the confirmation popup and a direct
                // send.
                Singleton<ApiManager>.Instance.MessageGetfriendmessage(
                new RequestMessageGetfriendmessage
                {
                    PlayerCode = nowUserCode_,
                },
                () =>
                {
                    // メッセージを送っているか.
                    if (DataManager.ResponseMessageGetfriendmessage.IsSentMessage == (int)ResponseMessageGetfriendmessage.SentMessageCondition.IsSending)
                    {
                        // 送ってたら、メッセージ入力を出来るように.
                        nowUserMessageSended_ = true;
                    }
                    else
                    {
                        // 送ってなかったら、送信してる!?画面出さないと!.
                        nowUserMessageSended_ = false;
                    }

                    // With messages, each one is added as the player's own or as the friend's, the
                    // list is cut to 20 and the plate slides in. With none, the zero label is
                    // shown instead. The plate slides in either way.
                    if (DataManager.ResponseMessageGetfriendmessage.FriendMessageCount > 0)
                    {
                        // メッセージがあったら、出力させる.
                        DataManager.ResponseMessageGetfriendmessage.FriendMessageList.ForEach(
                        (FriendMessageInfo info) =>
                        {
                            // Own messages are built without a card ID; the friend's messages
                            // carry nowUserCard_.
                            if (info.IsMyself == (int)FriendMessageInfo.MyMessageCondition.IsMyMessage)
                            {
                                // 自分のメッセージ.
                                messageList_.Add(new FriendMessageStatus(info));
                            }
                            else
                            {
                                // 送信者のメッセージ.
                                messageList_.Add(new FriendMessageStatus(info, nowUserCard_));
                            }

                            // The caution label is switched on every add, so its final state
                            // reflects the count before TrimMessageList. For example, 25 messages
                            // turn it on at the 20th and leave it on, while 3 messages leave it
                            // off.
                            if (messageList_.Count >= 20)
                            {
                                cautionLabel_.gameObject.SetActive(true);
                            }
                            else
                            {
                                cautionLabel_.gameObject.SetActive(false);
                            }
                        });

                        // メッセージリストの始めを消して、20件に出力する数を合わせる.
                        TrimMessageList();

                        // オブジェクトを出力.
                        PlateActiveAnimation();
                    }
                    else
                    {
                        // 注意文を閉じる
                        cautionLabel_.gameObject.SetActive(false);

                        // 0件かいてあるテキスト出力.
                        zeroMessageLabel_.SetActive(true);

                        // オブジェクトを出力.
                        PlateActiveAnimation();
                    }
                });

                // true is returned as soon as the request is issued, before any messages arrive.
                return true;
            }

            // Same friend as nowUserCode_: the plate, the list and the labels stay as they are.
            return false;
        }

        /// <summary>
        /// メッセージが送信された時.
        /// </summary>
        private void SendMessage()
        {
            // The request sends nowUserCode_ and messageInput_.value as they stand at the moment
            // of the call.
            Singleton<ApiManager>.Instance.MessageSendfriendmessage(
                new RequestMessageSendfriendmessage
                {
                    PlayerCode = nowUserCode_,
                    MessageText = messageInput_.value,
                },
                () =>
                {
                    // フレンドが解除されている場合は何もしない.
                    if (DataManager.ResponseMessageSendfriendmessage.Result == 4)
                    {
                        // On result code 4 the callback returns before touching anything, so the
                        // message list, the labels and the typed text all stay as they were.
                        Log.DebugHR("フレンドが解除されている");
                        return;
                    }

                    // メッセージを削除しておかないと、すでにいたメッセージを送信できない
                    messageList_.Clear();
                    // 今あるメッセージと送信したメッセージ一覧を更新する
                    DataManager.ResponseMessageSendfriendmessage.FriendMessageList.ForEach(
                       (FriendMessageInfo message) =>
                       {
                           // The reply holds the whole conversation, so the list is rebuilt from
                           // it instead of appending the sent text; as in
                           // UpdateFriendMessagePlate, the friend's messages carry nowUserCard_.
                           if (message.IsMyself == (int)FriendMessageInfo.MyMessageCondition.IsMyMessage)
                           {
                               // 自分のメッセージ.
                               messageList_.Add(new FriendMessageStatus(message));
                           }
                           else
                           {
                               // 送信者のメッセージ.
                               messageList_.Add(new FriendMessageStatus(message, nowUserCard_));
                           }
                       });

                    // メッセージリストの始めを消して、20件に出力する数を合わせる.
                    TrimMessageList();

                    // Unlike the fetch path, here the labels are set after trimming. With 25
                    // messages in the reply, the list holds 20 and the caution label is shown; an
                    // empty reply shows the zero label, and any count in between hides both.
                    if (messageList_.Count >= 20)
                    {
                        cautionLabel_.gameObject.SetActive(true);

                        zeroMessageLabel_.gameObject.SetActive(false);
                    }

                    // 何件かないならば0件かいてあるテキストを出力させる
                    else if (messageList_.Count <= 0)
                    {
                        // 注意文を閉じる
                        cautionLabel_.gameObject.SetActive(false);

                        zeroMessageLabel_.gameObject.SetActive(true);
                    }
                    else
                    {
                        zeroMessageLabel_.gameObject.SetActive(false);

                        cautionLabel_.gameObject.SetActive(false);
                    }

                    // The input is cleared only after a reply that got past the result check.
                    messageInput_.value = string.Empty;

                    // The message view is refreshed at the last index, Count - 1; an empty list
                    // gives -1, the same value OnDeactivateStart passes.
                    scrollViewMessage_.PanelUpdate(messageList_.Count - 1, true);
                });
        }

        /// <summary>
        /// <see cref="messageScrollBar_"/>を下にもっていくコルーチン.
        /// </summary>
        /// <returns>戻り値.</returns>
        private IEnumerator ScrollBarMoveToBottom()
        {
            // スクロールビューが動くように
            yield return new WaitForSeconds(0.18f);

            // Once the wait is over, the bar is set to its end value of 1.0.
            messageScrollBar_.value = 1.0f;
        }
        #endregion

        /// <summary>
        /// スタート関数.
        /// </summary>
        protected override void OnAwake()
        {
            // 基本的には何件か表示される(0 / フレンド数にする)を表示させないように
            zeroMessageLabel_.SetActive(false);

            // An empty nowUserCode_ means no conversation is open, so the first friend tapped
            // always differs from it and triggers a fetch.
            nowUserCode_ = string.Empty;
            // The lists are created once here and afterwards only cleared, so the reference handed
            // to scrollViewMessage_.PanelActivate stays the same list that is later filled and
            // trimmed.
            messageList_ = new List<FriendMessageStatus>();
            currentFriendList_ = new List<FriendStatus>();

            // SetTempleteText fills this list and SetVisibleTextButtons reads it.
            templeteTextButtons_ = new List<GameObject>();
        }

        /// <summary>
        /// セルのステート.
        /// 送信ボタンを押した.
        /// </summary>
        public void OnSendButton()
        {
            // The template panel closes before sending in both branches.
            isTempleteTextOn_ = false;
            SetVisibleTextButtons(false);

            // Messageを送ったことがない時、ポップを出したりする.
            if (!nowUserMessageSended_)
            {
                // Until this friend counts as messaged, the text goes through
                // SendMessagePopupDialog, whose send button calls OnSendMessageButton. The friend
                // counts as messaged when the last fetch said so or after an earlier confirmed
                // send.
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

                // 送信者を明示してメッセージ送信画面を出す.
                OpenSendMessagePopup();
            }
            else
            {
                // 送信しているなら送って直そう.
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                // After a first send, messages go straight to the server with no confirmation.
                SendMessage();
            }
        }

        /// <summary>.
        /// マイページのボタンを押した.
        /// </summary>
        public void OnHomeButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        /// <summary>
        /// 閉じるボタンを押した.
        /// </summary>
        public void OnCloseButton()
        {
            // Closing clears every arrow, hides the templates and slides the plate away.
            // PlateDeactiveAnimation also empties nowUserCode_, so tapping the same friend
            // afterwards fetches the conversation again.
            scrollViewMessageFriendList_.DeactiveAllArrows();

            isTempleteTextOn_ = false;
            SetVisibleTextButtons(false);

            PlateDeactiveAnimation();
        }

        /// <summary>
        /// メッセージ入力欄が値を変更したら.
        /// </summary>
        public void OnMessageInputChanged()
        {
            // The send button is enabled only while the input is non-empty; OnActivateComplete
            // starts it disabled.
            if (messageInput_.value.Length > 0)
            {
                sendButton_.isEnabled = true;
            }
            else
            {
                sendButton_.isEnabled = false;
            }
        }

        /// <summary>
        /// 非アクティブになるとき.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // Teardown hides the templates and the caution label, empties both lists and updates
            // both scroll views with -1. One frame later it slides the plate away and deactivates
            // the friend list panel.
            isTempleteTextOn_ = false;
            SetVisibleTextButtons(false);

            // 注意文を閉じる
            cautionLabel_.gameObject.SetActive(false);

            currentFriendList_.Clear();
            messageList_.Clear();

            scrollViewMessage_.PanelUpdate(-1, false);
            scrollViewMessageFriendList_.PanelUpdate(-1, false);
            // The one-frame wait separates updating the views with the emptied lists from hiding
            // them.
            yield return null;

            PlateDeactiveAnimation();
            scrollViewMessageFriendList_.PanelDeactivate();
        }

        /// <summary>
        /// 非アクティブになったら.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // These resets mean the next session starts with no friend open and asks for
            // confirmation until the next fetch sets nowUserMessageSended_.
            messageInput_.value = string.Empty;
            nowUserCode_ = string.Empty;
            nowUserMessageSended_ = false;
            yield break;
        }

        /// <summary>
        /// アクティブになる前.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateStart()
        {
            // Both list roots are switched on before any data is bound.
            gameobjectMessageList_.SetActive(true);
            gameobjectFriendMessageList_.SetActive(true);

            messageList_.Clear();
            // The message view is bound to the emptied list at index 0, so no earlier conversation
            // shows while the friend list loads.
            scrollViewMessage_.PanelActivate(messageList_, 0);

            // Cell taps go to OnFriendCell. WillSetAction_ is pointed at DelayPlateUpdate here,
            // ahead of FirstMessageSet in OnActivateComplete, which sets the presetListId_ that
            // DelayPlateUpdate searches for.
            scrollViewMessageFriendList_.SetNormalTapAction(OnFriendCell);
            scrollViewMessageFriendList_.WillSetAction_ = DelayPlateUpdate;

            yield break;
        }

        /// <summary>
        /// アクティブになったら.
        /// </summary>
        /// <returns>戻り値.</returns>
        public override IEnumerator OnActivateComplete()
        {
            scrollViewMessageFriendList_.gameObject.SetActive(true);

            // テキストデータを前もって作っておく
            SetTempleteText();

            // Templates are rebuilt from master data on every activation and start hidden.
            SetVisibleTextButtons(false);
            isTempleteTextOn_ = false;

            // currentFriendList_ is rebuilt with one FriendStatus per entry of
            // DataManager.PlayerData.FriendData, in that order. Before that, a zero-duration tween
            // snaps the plate to x = 1500, the same x that PlateDeactiveAnimation slides to.
            currentFriendList_.Clear();

            // 入力前はボタンを押せないように.
            sendButton_.isEnabled = false;

            // プレート位置を戻しておく.
            messagePlate_.transform.DOLocalMoveX(1500, 0);

            // リストにはすべてのフレンドを流し込む.
            DataManager.PlayerData.FriendData.ForEach(friend =>
            {
                // そして、枠に表示するデータに。
                currentFriendList_.Add(new FriendStatus(friend.FriendInfo));
            });

            // 先頭にいたプレイヤーをおさえておく.
            if (currentFriendList_.Count > 0)
            {
                // FirstMessageSet runs only when the player has at least one friend; with none,
                // scrollViewMessageFriendList_.PanelActivate is never called and no conversation
                // opens.
                FirstMessageSet();
            }

            yield break;
        }

        private void TrimMessageList()
        {
            // Keeps only the last 20 entries by removing from the front. With 25 entries
            // removecount is 5 and index 0 is removed five times; with 20 or fewer nothing
            // changes.
            var removecount = messageList_.Count - 20;
            if (removecount > 0)
            {
                for (int i = 0; i < removecount; i++)
                {
                    messageList_.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// プレートをのばす＆スクロールビューのアクティブ化のアニメーション.
        /// </summary>
        private void PlateActiveAnimation()
        {
            // The message view stays hidden during the slide. The plate snaps to x = 1500 keeping
            // y and z, then tweens to x = 395 over 0.2 seconds, and MessageScrollViewActive shows
            // the view once those same 0.2 seconds have passed.
            scrollViewMessage_.gameObject.SetActive(false);

            messagePlate_.transform.localPosition = new Vector3(
                1500,
                messagePlate_.transform.localPosition.y,
                messagePlate_.transform.localPosition.z);

            messagePlate_.transform.DOLocalMoveX(395, 0.2f);

            // Invoke finds the method by its name string, so renaming MessageScrollViewActive
            // would stop the view from reappearing with no compile error.
            Invoke("MessageScrollViewActive", 0.2f);
        }

        /// <summary>
        /// プレートを畳んで直す.
        /// </summary>
        private void PlateDeactiveAnimation()
        {
            // Clearing nowUserCode_ here is what makes the next tap on any friend, including the
            // last one, fetch again.
            nowUserCode_ = string.Empty;

            zeroMessageLabel_.SetActive(false);

            // Unlike the slide-in, the message view is hidden at once rather than after the 0.2
            // second tween.
            messagePlate_.transform.DOLocalMoveX(1500, 0.2f);
            MessageScrollViewDeactive();
        }

        /// <summary>
        /// メッセージスクロールビューをアクティブにする.
        /// </summary>
        private void MessageScrollViewActive()
        {
            scrollViewMessage_.gameObject.SetActive(true);
            // The view is bound to messageList_ and positioned at its last entry, Count - 1.
            scrollViewMessage_.PanelActivate(messageList_, messageList_.Count - 1, true);
        }

        /// <summary>
        /// メッセージスクロールビューを非アクティブにする.
        /// </summary>
        private void MessageScrollViewDeactive()
        {
            scrollViewMessage_.gameObject.SetActive(false);
        }

        /// <summary>
        /// テンプレテキストを表示させるボタン.
        /// </summary>
        public void OnTemplateTextBoxButton()
        {
            // 出現させる.
            if (!isTempleteTextOn_)
            {
                // Each press flips isTempleteTextOn_ and shows or hides the registered template
                // buttons to match.
                isTempleteTextOn_ = true;
                SetVisibleTextButtons(isTempleteTextOn_);
            }
            else
            {
                // 格納させる.
                isTempleteTextOn_ = false;
                SetVisibleTextButtons(isTempleteTextOn_);
            }
        }

        // テンプレテキストを送信ボタンに送る
        public void OnButton1()
        {
            // Each OnButtonN copies the text of templateTextLabel(N-1)_ into the input and into
            // selectTemplateText_. Because SetTempleteText fills the labels in reverse, OnButton1
            // gives master template 9.
            messageInput_.value = templateTextLabel0_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel0_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton2()
        {
            // OnButton2 reads templateTextLabel1_, which holds master template 8; with fewer than
            // 9 templates, SetTempleteText does not fill that label and leaves it hidden.
            messageInput_.value = templateTextLabel1_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel1_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton3()
        {
            messageInput_.value = templateTextLabel2_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel2_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton4()
        {
            messageInput_.value = templateTextLabel3_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel3_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton5()
        {
            messageInput_.value = templateTextLabel4_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel4_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton6()
        {
            messageInput_.value = templateTextLabel5_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel5_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton7()
        {
            messageInput_.value = templateTextLabel6_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel6_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton8()
        {
            messageInput_.value = templateTextLabel7_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel7_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton9()
        {
            messageInput_.value = templateTextLabel8_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel8_.GetComponentInChildren<UILabel>().text;
        }

        public void OnButton10()
        {
            // OnButton10 reads templateTextLabel9_, which holds master template 0 whenever any
            // template exists.
            messageInput_.value = templateTextLabel9_.GetComponentInChildren<UILabel>().text;
            selectTemplateText_.text = templateTextLabel9_.GetComponentInChildren<UILabel>().text;
        }

        /// <summary>
        /// 定型文のセット.
        /// </summary>
        private void SetTempleteText()
        {
            // Clearing first keeps repeated activations from registering the same label twice.
            templeteTextButtons_.Clear();

            // All ten labels are hidden, then only those that receive a template are shown. With 4
            // master templates, labels 9, 8, 7 and 6 are active and the rest stay hidden.
            AllDeactiveTempleteText();

            // 件数分ループさせて表示を切り替えていく.
            for (int i = 0; i < DataManager.MasterData.MasterFriendMessageTemplate.Count; i++)
            {
                // Master index i goes to templateTextLabel(9 - i)_. Indexes past 9 fall to default
                // and are dropped, so at most ten templates are used.
                switch (i)
                {
                    case 0:
                        templateTextLabel9_.SetActive(true);
                        templateTextLabel9_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        // templeteTextButtons_ gets the labels in the order they are filled, label
                        // 9 first.
                        templeteTextButtons_.Add(templateTextLabel9_.gameObject);
                        break;
                    case 1:
                        templateTextLabel8_.SetActive(true);
                        templateTextLabel8_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel8_.gameObject);
                        break;
                    case 2:
                        templateTextLabel7_.SetActive(true);
                        templateTextLabel7_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel7_.gameObject);
                        break;
                    case 3:
                        templateTextLabel6_.SetActive(true);
                        templateTextLabel6_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel6_.gameObject);
                        break;
                    case 4:
                        templateTextLabel5_.SetActive(true);
                        templateTextLabel5_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel5_.gameObject);
                        break;
                    case 5:
                        templateTextLabel4_.SetActive(true);
                        templateTextLabel4_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel4_.gameObject);
                        break;
                    case 6:
                        templateTextLabel3_.SetActive(true);
                        templateTextLabel3_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel3_.gameObject);
                        break;
                    case 7:
                        templateTextLabel2_.SetActive(true);
                        templateTextLabel2_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel2_.gameObject);
                        break;
                    case 8:
                        templateTextLabel1_.SetActive(true);
                        templateTextLabel1_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel1_.gameObject);
                        break;
                    case 9:
                        templateTextLabel0_.SetActive(true);
                        templateTextLabel0_.GetComponentInChildren<UILabel>().text = DataManager.MasterData.MasterFriendMessageTemplate[i].Message_text;
                        templeteTextButtons_.Add(templateTextLabel0_.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 全てのテンプレテキストを非アクティブにする.
        /// </summary>
        private void AllDeactiveTempleteText()
        {
            // Hides all ten template labels whatever their text.
            templateTextLabel9_.SetActive(false);
            templateTextLabel8_.SetActive(false);
            templateTextLabel7_.SetActive(false);
            templateTextLabel6_.SetActive(false);
            templateTextLabel5_.SetActive(false);
            templateTextLabel4_.SetActive(false);
            templateTextLabel3_.SetActive(false);
            templateTextLabel2_.SetActive(false);
            templateTextLabel1_.SetActive(false);
            templateTextLabel0_.SetActive(false);
        }

        /// <summary>
        /// 全てのテンプレテキストをアクティブにする.
        /// </summary>
        private void AllAactiveTempleteText()
        {
            // Shows all ten template labels, including those with no text.
            templateTextLabel9_.SetActive(true);
            templateTextLabel8_.SetActive(true);
            templateTextLabel7_.SetActive(true);
            templateTextLabel6_.SetActive(true);
            templateTextLabel5_.SetActive(true);
            templateTextLabel4_.SetActive(true);
            templateTextLabel3_.SetActive(true);
            templateTextLabel2_.SetActive(true);
            templateTextLabel1_.SetActive(true);
            templateTextLabel0_.SetActive(true);
        }

        /// <summary>
        /// テキストが存在しないところは非アクティブ.
        /// </summary>
        private void DeactiveTempleteTexts()
        {
            // Hides each template label whose child UILabel text is null or empty and leaves the
            // others as they are.
            if (string.IsNullOrEmpty(templateTextLabel9_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel9_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel8_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel8_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel7_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel7_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel6_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel6_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel5_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel5_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel4_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel4_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel3_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel3_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel2_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel2_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel1_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel1_.SetActive(false);
            }

            if (string.IsNullOrEmpty(templateTextLabel0_.GetComponentInChildren<UILabel>().text))
            {
                templateTextLabel0_.SetActive(false);
            }
        }
        #region MessageSendPopup

        /// <summary>
        /// 送信動作認証をした.
        /// </summary>
        public void OnSendMessageButton()
        {
            // Runs from the confirmation popup's send button.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // ポップアップを閉じる
            CloseSendMessagePopup();
            // SendMessage is issued right after the popup closes, with the text still in
            // messageInput_.
            SendMessage();

            // テンプレートを切る.
            SetVisibleTextButtons(false);

            // The flag is set without waiting for the reply, so later sends to this friend skip
            // the popup whatever this send's result is.
            nowUserMessageSended_ = true;
        }

        /// <summary>
        /// メッセージ送信画面を開く.
        /// </summary>
        private void OpenSendMessagePopup()
        {
            // Prefabを利用して、Dialogを作成
            sendMessagePopupDialog_ = DialogsManager.CreateDialog<SendMessagePopupDialog>("Prefab/Dialog/Dialogs/SendMessagePopupDialog", dialogYard_);
            // A new dialog is created under dialogYard_ on each call, and NGUI's EventDelegate.Set
            // replaces any handlers already on its onClick with OnSendMessageButton.
            EventDelegate.Set(sendMessagePopupDialog_.sendButton_.onClick, OnSendMessageButton);

            // The popup is given the friend name on the plate and the text currently typed.
            SetSendMessagePopup();
        }

        /// <summary>
        /// 送信画面にセットするもの.
        /// </summary>
        private void SetSendMessagePopup()
        {
            // 送信先のユーザー名と、メッセージ内容を運ぶ.
            sendMessagePopupDialog_.OpenDialog(
                null,
                plateUserNameLabel_.text,
                messageInput_.value);
        }

        /// <summary>
        /// 送信画面を閉じる.
        /// </summary>
        private void CloseSendMessagePopup()
        {
            // Only the dialog from the latest OpenSendMessagePopup is closed, because
            // sendMessagePopupDialog_ holds just that one.
            sendMessagePopupDialog_.CloseDialog();
        }
        #endregion

        #region FriendMessdagePlatePopup

        /// <summary>
        /// メッセージへ行くボタンを押した.
        /// </summary>
        /// <param name="code">送る人のコード.</param>
        private void OpenFriendMessagePlatePopup(string code)
        {
            // Prefabを利用して、Dialogを作成
            messagePlatePopup_ = DialogsManager.CreateDialog<FriendMessagePlatePopup>("Prefab/Dialog/Dialogs/Friend/FriendMessagePlatePopup", dialogYard_);

            // The dialog is created under dialogYard_ and opened with the given user code.
            messagePlatePopup_.OpenDialog(null, code);
        }

        /// <summary>
        /// フレンドメッセージ: そのフレンドのメッセージへ戻る, 系をクローズ.
        /// </summary>
        private void CloseFriendMessagePlatePopup()
        {
            messagePlatePopup_.CloseDialog();
        }
        #endregion

        /// <summary>
        /// 最初のメッセージセットをする.
        /// 他からデータを受け取っていた場合はそのプレイヤーのセルを表示する.
        /// </summary>
        private void FirstMessageSet()
        {
            // OnActivateComplete already checks for at least one friend before calling this.
            if (currentFriendList_ == null || currentFriendList_.Count == 0)
            {
                Log.Error("currentFriendList_ must have at least one element");
                return;
            }

            // The user code handed over through FriendListDisplay.messageSendUserId_ is read and
            // then emptied, so it applies to one activation only.
            presetListId_
                = friendListDisplay_.GetComponent<FriendListDisplay>().messageSendUserId_;

            // 最初の動作で、データの持ち主を破棄する
            friendListDisplay_.GetComponent<FriendListDisplay>().messageSendUserId_
                = string.Empty;

            // フレンドリストからIDで該当するユーザーを探して、なかったら0番目のデータをもとに生成する.
            if (string.IsNullOrEmpty(presetListId_))
            {
                // With no hand-over, the first friend in currentFriendList_ is opened.
                presetListId_ = currentFriendList_[0].UserCode_;
            }

            // Defaults to 0, so a handed-over code that matches no friend scrolls to the top.
            // presetListId_ keeps that unmatched code, so DelayPlateUpdate finds no cell and no
            // conversation opens.
            int scrollViewMessageFriendListPostionIndex = default(int);
            for (int i = 0; i < currentFriendList_.Count; i++)
            {
                // 指定されたユーザーのリスト位置がわかったら、そのインデックスをとって、終わり.
                if (currentFriendList_[i].UserCode_ == presetListId_)
                {
                    scrollViewMessageFriendListPostionIndex = i;
                    break;
                }
            }

            // The friend panel is activated at the found position, for example index 3 when the
            // chosen friend is fourth in the list.
            scrollViewMessageFriendList_.PanelActivate(currentFriendList_, scrollViewMessageFriendListPostionIndex, true);
        }

        /// <summary>
        /// MessageTopDisplayにおける最初だけ遅延実行を働かせるため.
        /// </summary>
        public void DelayPlateUpdate()
        {
            // Searches every cell of every cell group for presetListId_; the first match opens
            // that conversation with atFirst set.
            foreach (List<MessageFriendListParts> cellgroup in scrollViewMessageFriendList_.CellGroupList_)
            {
                foreach (MessageFriendListParts cell in cellgroup)
                {
                    if (cell.FriendStatus_.UserCode_ == presetListId_)
                    {
                        // 先頭で、指定されたユーザーいるならそのユーザーをメッセージ表示(通常はしない).
                        UpdateFriendMessagePlate(cell, true);
                        // Clearing presetListId_ makes later calls stop matching that friend, so
                        // the automatic opening happens once.
                        presetListId_ = string.Empty;
                        return;
                    }
                }
            }
        }

        #region TempleteTextEase

        /// 配列に格納されたテンプレオブジェクトの表示非表示.
        private void SetVisibleTextButtons(bool visible)
        {
            // Only labels registered by SetTempleteText are toggled, so labels without a template
            // stay hidden even when visible is true.
            templeteTextButtons_.ForEach(btn =>
            {
                btn.gameObject.SetActive(visible);
            });
        }
        #endregion
    }
}
