/*
 * Each row of the gift list scroll view shows one GiftStatus, loads its icon through TextureCacher
 * and lets the player receive that one gift. Awake finds the GiftTopDisplay by tag. Every later
 * step reads the current tab, page, sort order and refine parameters from it, and writes list
 * contents, labels and button states back into it. Receiving runs in a fixed order: OnGetButton
 * locks all get buttons and sends a one-gift request. Its callback downloads card resources when
 * the gift is a card, then a coroutine judges success from DataManager.ResponseGiftGetlist, shows
 * a popup and rebuilds the list of the active tab. Icon loading keeps the queue handle and
 * container of the last load, so a reused row can stop the earlier load before it starts the next
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Dialog.Gift;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// ギフト一覧の各部品クラス.
    /// </summary>
    public class GiftListParts : ScrollRowBase
    {
	//--------------------------------------------------
	// フィールド
	//--------------------------------------------------
        private GameObject mGameObject_;
        /// <summary>
        /// This cache and the GameObject cache above are filled in Awake, and the Cached properties
        /// fill them again whenever Unity reports the cached object as null or destroyed.
        /// </summary>
        private Transform mTransform_;
        public UITexture giftIconTexture_ = null;
        /// <summary>
        /// Key passed to LoadTexture for card and costume icons: the gift's ItemId_ as text. The
        /// Reward-format branches don't update it, so after such a load it still holds an earlier
        /// key.
        /// </summary>
        public string giftIconTextureKey_ = null;
        /// <summary>
        /// Handle returned by the last LoadTexture call. StopPreviousLoad passes it to StopLoad so
        /// that a row reused for another gift cancels its pending load.
        /// </summary>
        public string loadQue_ = string.Empty;
        /// <summary>
        /// Container the last load was started in. It is null until the first load, which makes
        /// StopPreviousLoad fall back to the new container name.
        /// </summary>
        private string loadContainerName_ = null;

        /// <summary>
        /// Each popup field keeps the dialog last created by its Open method so the matching Close
        /// method can call CloseDialog on it; until that Open runs the field is null.
        /// </summary>
        private GiftGetOnePopup giftGetOnePopup_ = null;
        private GiftGetFailGirlPopup giftGetFailGirlPopup_ = null;
        private GiftGetFailCostumePopup giftGetFailCostumePopup_ = null;
        private GiftGetFailItemPopup giftGetFailItemPopup_ = null;

        /// <summary>
        /// The text of giftNameLabel_ is reused as the gift name shown in the success popup.
        /// </summary>
        public UILabel giftNameLabel_ = null;
        public UILabel sendTimeLabel_ = null;
        public UILabel giftCommentLabel_ = null;
        public UILabel limitLabel_ = null;
        public UISprite lessonOnlySprite_ = null;
        public UISprite powerUpOnlySprite_ = null;
        public UIButton getButton_ = null;

        //親から受け取ってくる変数
        public GameObject giftTop_ = null;
        /// <summary>
        /// Set from giftTop_ in Awake. OnGetButton and the result coroutine read and write the gift
        /// screen only through this reference, so Awake must have run before either of them.
        /// </summary>
        private GiftTopDisplay giftTopDisplay_ = null;
        /// <summary>
        /// Tag passed to FindWithTag in Awake to locate the gift screen object.
        /// </summary>
        private readonly string giftTopDisplayTag_ = "GiftTopDisplay";

        /// <summary>
        /// Prefix of the per-gift TextureCacher container. The gift's GetTime_ and SendTime_ are
        /// appended, so gifts with different times get different containers, and the load callback
        /// clears only the one built for this gift.
        /// </summary>
        private readonly string giftIconTextureContainerName_ = "GetGiftIcon_GiftListParts";

        /// <summary>
        /// The gift this row shows. It must be set before SetGiftIconTexture or OnGetButton, since
        /// both read its Type_ and ItemId_, and icon loading also reads its times.
        /// </summary>
        public GiftStatus GiftStatus_ { get; set; }

	//--------------------------------------------------
	// メソッド
	//--------------------------------------------------
        protected override void Awake()
        {
            // Filling the caches here lets the Cached properties return them without calling
            // gameObject or transform again.
            mGameObject_ = gameObject;
            mTransform_ = transform;

            // FindWithTag returns an active object carrying the tag, so the gift screen must be
            // active and tagged when this row wakes up.
            giftTop_ = GameObject.FindWithTag(giftTopDisplayTag_);
            giftTopDisplay_ = giftTop_.GetComponent<GiftTopDisplay>();
        }

        public void OnGetButton()
        {
            // The sound plays and every get button is locked before the request is built, so no
            // second receive can start while this one is pending. In this class the buttons are
            // unlocked again only by the result coroutine and its callbacks.
            MainSoundManager.Instance_.PlaySE(SeConst.ItemGet);
            giftTopDisplay_.AllGetButtonDeactive();

            //一つずつしか受け取れない為、一つずつリクエストを送る。
            RequestGiftGetlist requestGiftGetlist = new RequestGiftGetlist();
            // The request takes an array of player gift IDs. This row always sends an array with
            // exactly one element, its own PlayerGiftId_.
            List<string> giftList = new List<string>();
            giftList.Add(GiftStatus_.PlayerGiftId_);
            requestGiftGetlist.PlayerGiftIdList = giftList.ToArray();

            // アイテムタイプで特異な処理が必要に鳴った場合はここに列挙
            List<int> idList = new List<int>();
            //カードだったら
            if(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(GiftStatus_.Type_) == GiftItemType.Card)
            {
                // Only card gifts put their ItemId_ into the list given to CardResourceDownLoad.
                // For every other type the list stays empty and the download step is skipped.
                idList.Add(GiftStatus_.ItemId_);
            }

            //タブ情報について（0:全て | 1:カード | 2:制服 | 3:アイテム）
            switch (giftTopDisplay_.nowGiftTab_)
            {
                //全て
                case GiftTopDisplay.GiftTabMode.All:
                    //ソート順
                    requestGiftGetlist.SortOrder = (int)giftTopDisplay_.nowSortOrder_;
                    //ユニット名
                    requestGiftGetlist.Unit = giftTopDisplay_.unitLimit_;
                    // 全て
                    requestGiftGetlist.EveryPage = giftTopDisplay_.allGiftInfo_.currentPage;
                    // 全て以外
                    requestGiftGetlist.CardPage = 1;
                    // In the All tab only EveryPage carries the current page and the per-type
                    // pages are sent as 1. The other cases follow the same pattern: with the
                    // Costume tab on page 3, the request holds CostumePage 3 and EveryPage,
                    // CardPage and OtherPage 1.
                    requestGiftGetlist.CostumePage = 1;
                    requestGiftGetlist.OtherPage = 1;
                    //カードの洗練パラメーター
                    requestGiftGetlist.CardRefineParam1 = giftTopDisplay_.girlRefineParameter1_;
                    // The three card refine parameters, the three costume ones and the single item
                    // one are copied unchanged from the gift screen, identically in all four tabs.
                    requestGiftGetlist.CardRefineParam2 = giftTopDisplay_.girlRefineParameter2_;
                    requestGiftGetlist.CardRefineParam3 = giftTopDisplay_.girlRefineParameter3_;
                    //コスチュームの洗練パラメーター
                    requestGiftGetlist.CostumeRefineParam1 = giftTopDisplay_.costumeRefineParameter1_;
                    requestGiftGetlist.CostumeRefineParam2 = giftTopDisplay_.costumeRefineParameter2_;
                    requestGiftGetlist.CostumeRefineParam3 = giftTopDisplay_.costumeRefineParameter3_;
                    //アイテムの洗練パラメーター
                    requestGiftGetlist.OtherRefineParam1 = giftTopDisplay_.otherRefineParameter_;
                    break;

                    //カード
                case GiftTopDisplay.GiftTabMode.Girl:
                    //ソート順
                    requestGiftGetlist.SortOrder = (int)giftTopDisplay_.nowSortOrder_;
                    //ユニット名
                    requestGiftGetlist.Unit = giftTopDisplay_.unitLimit_;
                    // カード以外
                    requestGiftGetlist.EveryPage = 1;
                    // カード
                    requestGiftGetlist.CardPage = giftTopDisplay_.girlGiftInfo_.currentPage;
                    //残りは１固定。
                    requestGiftGetlist.CostumePage = 1;
                    // In the Girl tab only CardPage carries the current page, taken from
                    // girlGiftInfo_.
                    requestGiftGetlist.OtherPage = 1;
                    //カードの洗練パラメーター
                    requestGiftGetlist.CardRefineParam1 = giftTopDisplay_.girlRefineParameter1_;
                    requestGiftGetlist.CardRefineParam2 = giftTopDisplay_.girlRefineParameter2_;
                    requestGiftGetlist.CardRefineParam3 = giftTopDisplay_.girlRefineParameter3_;
                    //コスチュームの洗練パラメーター
                    requestGiftGetlist.CostumeRefineParam1 = giftTopDisplay_.costumeRefineParameter1_;
                    requestGiftGetlist.CostumeRefineParam2 = giftTopDisplay_.costumeRefineParameter2_;
                    requestGiftGetlist.CostumeRefineParam3 = giftTopDisplay_.costumeRefineParameter3_;
                    //アイテムの洗練パラメーター
                    requestGiftGetlist.OtherRefineParam1 = giftTopDisplay_.otherRefineParameter_;
                    break;

                    //制服
                case GiftTopDisplay.GiftTabMode.Costume:
                    //ソート順
                    requestGiftGetlist.SortOrder = (int)giftTopDisplay_.nowSortOrder_;
                    //ユニット名
                    requestGiftGetlist.Unit = giftTopDisplay_.unitLimit_;
                    // 制服以外
                    requestGiftGetlist.EveryPage = 1;
                    // 制服
                    requestGiftGetlist.CostumePage = giftTopDisplay_.costumeGiftInfo_.currentPage;
                    // 制服以外
                    requestGiftGetlist.CardPage = 1;
                    // In the Costume tab only CostumePage carries the current page, taken from
                    // costumeGiftInfo_.
                    requestGiftGetlist.OtherPage = 1;
                    //カードの洗練パラメーター
                    requestGiftGetlist.CardRefineParam1 = giftTopDisplay_.girlRefineParameter1_;
                    requestGiftGetlist.CardRefineParam2 = giftTopDisplay_.girlRefineParameter2_;
                    requestGiftGetlist.CardRefineParam3 = giftTopDisplay_.girlRefineParameter3_;
                    //コスチュームの洗練パラメーター
                    requestGiftGetlist.CostumeRefineParam1 = giftTopDisplay_.costumeRefineParameter1_;
                    requestGiftGetlist.CostumeRefineParam2 = giftTopDisplay_.costumeRefineParameter2_;
                    requestGiftGetlist.CostumeRefineParam3 = giftTopDisplay_.costumeRefineParameter3_;
                    //アイテムの洗練パラメーター
                    requestGiftGetlist.OtherRefineParam1 = giftTopDisplay_.otherRefineParameter_;
                    break;

                    //アイテム
                case GiftTopDisplay.GiftTabMode.Other:
                    //ソート順
                    requestGiftGetlist.SortOrder = (int)giftTopDisplay_.nowSortOrder_;
                    //ユニット名
                    requestGiftGetlist.Unit = giftTopDisplay_.unitLimit_;
                    // アイテム以外
                    requestGiftGetlist.EveryPage = 1;
                    // アイテム
                    requestGiftGetlist.OtherPage = giftTopDisplay_.otherGiftInfo_.currentPage;
                    // アイテム以外
                    requestGiftGetlist.CardPage = 1;
                    // In the Other tab only OtherPage carries the current page, taken from
                    // otherGiftInfo_.
                    requestGiftGetlist.CostumePage = 1;
                    //カードの洗練パラメーター
                    requestGiftGetlist.CardRefineParam1 = giftTopDisplay_.girlRefineParameter1_;
                    requestGiftGetlist.CardRefineParam2 = giftTopDisplay_.girlRefineParameter2_;
                    requestGiftGetlist.CardRefineParam3 = giftTopDisplay_.girlRefineParameter3_;
                    //コスチュームの洗練パラメーター
                    requestGiftGetlist.CostumeRefineParam1 = giftTopDisplay_.costumeRefineParameter1_;
                    requestGiftGetlist.CostumeRefineParam2 = giftTopDisplay_.costumeRefineParameter2_;
                    requestGiftGetlist.CostumeRefineParam3 = giftTopDisplay_.costumeRefineParameter3_;
                    //アイテムの洗練パラメーター
                    requestGiftGetlist.OtherRefineParam1 = giftTopDisplay_.otherRefineParameter_;
                    break;
                // Any other tab value sets no sort, unit, page or refine field, so those go out
                // with whatever defaults the new request object has.
                default:
                    break;
            }

            //ギフト受け取り
            Singleton<ApiManager>.Instance.GiftGettaball(requestGiftGetlist, () =>
            {
                        // CardResourceDownLoad runs from GiftGettaball's callback, so both the
                        // download and the result check start only after the API call completes;
                        // the lambda captures idList built above.
                        CardResourceDownLoad(idList);
            });
        }

        //指定したデプスをこのゲームオブジェクトを含めた子供まで再設定
        public void SetDepth(int baseDepth)
        {
        }

        /// <summary>
        /// Returns the cached GameObject and fetches it again when the cached reference converts to
        /// false, which Unity's object bool conversion also does for destroyed objects.
        /// </summary>
        public override GameObject CachedGameObject_
        {
            get
            {
                if (!mGameObject_)
                {
                    mGameObject_ = gameObject;
                }
                return mGameObject_;
            }
        }

        /// <summary>
        /// Same lazy refetch as CachedGameObject_, applied to the Transform.
        /// </summary>
        public override Transform CachedTransform_
        {
            get
            {
                if (!mTransform_)
                {
                    mTransform_ = transform;
                }
                return mTransform_;
            }
        }

        public override Vector2 Size_
        {
            get
            {
                // Fixed row size for the scroll view, independent of content: 1300 + 200 gives a
                // width of 1500, and the height is 190.
                const int width_ = 1300 + 200;
                const int height_ = 190;
                return new Vector2(width_, height_);
            }
        }

        /// <summary>
        /// ギフト取得のポップアップ表示.
        /// </summary>
        private void OpenGiftGetOnePopup()
        {
            // Creates the dialog from its prefab path and opens it with the gift name from
            // giftNameLabel_. In this class it is called only on the success path of the result
            // coroutine.
            giftGetOnePopup_ = DialogsManager.CreateDialog<GiftGetOnePopup>("Prefab/Dialog/Dialogs/Gift/GiftGetOnePopup");
            giftGetOnePopup_.OpenDialog(null, giftNameLabel_.text);
        }

        /// <summary>
        /// ギフト取得のポップアップ終了
        /// </summary>
        private void CloseGiftGetOnePopup()
        {
            giftGetOnePopup_.CloseDialog();
        }

        private void OpenGiftGetFailGirlPopup()
        {
            giftGetFailGirlPopup_ = DialogsManager.CreateDialog<GiftGetFailGirlPopup>("Prefab/Dialog/Dialogs/Gift/GiftGetFailGirlPopup");
            // The card-limit failure popup is given the player's current card count and card limit
            // from PlayerData.
            giftGetFailGirlPopup_.OpenDialog(null,DataManager.PlayerData.PlayerInfo.CardCount,DataManager.PlayerData.PlayerInfo.CardLimit);
        }

        private void CloseGiftGetFailGirlPopup()
        {
            giftGetFailGirlPopup_.CloseDialog();
        }

        private void OpenGiftGetFailCostumePopup()
        {
            giftGetFailCostumePopup_ = DialogsManager.CreateDialog<GiftGetFailCostumePopup>("Prefab/Dialog/Dialogs/Gift/GiftGetFailCostumePopup");
            // The costume failure popup, like the item one below, opens with only the null first
            // argument and no further data.
            giftGetFailCostumePopup_.OpenDialog(null);
        }

        private void CloseGiftGetFailCostumePopup()
        {
            giftGetFailCostumePopup_.CloseDialog();
        }

        private void OpenGiftGetFailItemPopup()
        {
            giftGetFailItemPopup_ = DialogsManager.CreateDialog<GiftGetFailItemPopup>("Prefab/Dialog/Dialogs/Gift/GiftGetFailItemPopup");
            giftGetFailItemPopup_.OpenDialog(null);
        }

        private void CloseGiftGetFailItemPopup()
        {
            giftGetFailItemPopup_.CloseDialog();
        }

        /// <summary>
        /// アイコン画像のロード.
        /// </summary>
        public void SetGiftIconTexture()
        {
            // Public entry point for icon loading. GiftStatus_ and giftIconTexture_ must already
            // be set.
            GetGiftIconTexture();
        }

        /// <summary>
        /// Stops this row's queued icon load in the container it was started in, and keeps the
        /// container of the load that follows.
        /// </summary>
        private void StopPreviousLoad(string containerName)
        {
            // The stop goes to the container the previous load used, or, on the first call when
            // none is recorded, to the new container. Example: a row last loaded into container A
            // now shows a gift whose container is B. StopLoad(loadQue_) is sent to A and
            // loadContainerName_ becomes B, so the next call stops in B.
            Singleton<TextureCacher>.Instance.GetContainer(loadContainerName_ ?? containerName).StopLoad(loadQue_);
            loadContainerName_ = containerName;
        }

        private void GetGiftIconTexture()
        {
            // Type_ is an int converted to GiftItemType. Each branch picks a texture format, a key
            // and an icon scale, and every branch uses the same container name built from the
            // prefix and the gift's times.
            GiftItemType type = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(GiftStatus_.Type_);
            switch (type)
            {
                case GiftItemType.Card:
                    // The container is looked up before the previous load is stopped. The stop
                    // goes to the old container and the new load to this one; they differ whenever
                    // the row has switched to a gift with other times.
                    var cacher =
                        Singleton<TextureCacher>.Instance.GetContainer(giftIconTextureContainerName_ +
                                                                       GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    //前のものを止める
                    StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);
                    // Card and costume icons are keyed by ItemId_ alone, in their own small-card
                    // formats.
                    giftIconTextureKey_ = GiftStatus_.ItemId_.ToString();
                    loadQue_ = cacher.LoadTexture(giftIconTexture_,
                                                  Format.GirlsSmallCard, giftIconTextureKey_, GetGiftIconTextureCallBack);

                    // Card art is stretched horizontally by cardImageAspectX / cardImageAspectY
                    // while y and z stay 1. The other branches reset the scale to one so a reused
                    // row doesn't keep the card stretch.
                    giftIconTexture_.gameObject.transform.localScale = new Vector3(GiftDisplayManager.cardImageAspectX/GiftDisplayManager.cardImageAspectY, 1, 1);
                    break;
                case GiftItemType.Costume:
                    cacher =
                        Singleton<TextureCacher>.Instance.GetContainer(giftIconTextureContainerName_ +
                                                                       GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    //前のものを止める
                    StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);
                    giftIconTextureKey_ = GiftStatus_.ItemId_.ToString();
                    loadQue_ = cacher.LoadTexture(giftIconTexture_,
                                                  Format.CostumeSmallCard, giftIconTextureKey_, GetGiftIconTextureCallBack);
                    giftIconTexture_.gameObject.transform.localScale = Vector3.one;
                    break;
                // These seven types and Item all use the Reward format, keyed by the numeric type
                // value and the item ID as strings.
                case GiftItemType.Gal:
                case GiftItemType.AvatarMaterial:
                case GiftItemType.CostumeOverLimitMaterial:
                case GiftItemType.LuckStone:
                case GiftItemType.GachaPt:
                case GiftItemType.LoveCrystal:
                case GiftItemType.LuckStoneAdditional:
                    cacher =
                        Singleton<TextureCacher>.Instance.GetContainer(giftIconTextureContainerName_ +
                                                                       GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    //前のものを止める
                    StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    //アイテムと住民権は、テクスチャを見つけ出すときにintに無理やり変換しているので、アイテムIDは1からスタートしていないといけない。
                    //もし、アイテムIDが0始まりと言う限りが出来た時は、以下のコードの修正が必要になる。
                    loadQue_ = cacher.LoadTexture(
                        giftIconTexture_,
                        Format.Reward, GiftStatus_.Type_.ToString(), GiftStatus_.ItemId_.ToString(), GetGiftIconTextureCallBack);
                    giftIconTexture_.gameObject.transform.localScale = Vector3.one;
                    break;
                // Story gifts pass 0 as the item key instead of ItemId_, so every story gift loads
                // the same Reward icon for its type.
                case GiftItemType.Story:
                    cacher =
                        Singleton<TextureCacher>.Instance.GetContainer(giftIconTextureContainerName_ +
                                                                       GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    loadQue_ = cacher.LoadTexture(
                        giftIconTexture_,
                        Format.Reward, GiftStatus_.Type_.ToString(), 0.ToString(), GetGiftIconTextureCallBack);
                    giftIconTexture_.gameObject.transform.localScale = Vector3.one;
                    break;
                case GiftItemType.Item:
                    cacher =
                        Singleton<TextureCacher>.Instance.GetContainer(giftIconTextureContainerName_ +
                                                                       GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    StopPreviousLoad(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);

                    loadQue_ = cacher.LoadTexture(
                        giftIconTexture_,
                        Format.Reward, GiftStatus_.Type_.ToString(), GiftStatus_.ItemId_.ToString(), GetGiftIconTextureCallBack);
                    giftIconTexture_.gameObject.transform.localScale = Vector3.one;
                    break;
                default:
                    // Unlisted types only log an error. No load starts, and loadQue_,
                    // loadContainerName_ and the icon scale keep whatever the row had before.
                    Log.Error(type + "はテクスチャ読み込みを設定していません@GiftListParts" );
                    break;
            }
        }

        /// <summary>
        /// GetGiftIconTextureから呼び出される
        /// </summary>
        /// <param name="id"></param>
        private void GetGiftIconTextureCallBack(string id)
        {
            // Runs when a load finishes. It ignores id and clears by key the container name
            // rebuilt from the current GiftStatus_, so it targets the row's present gift, not
            // necessarily the one the load was started for.
            TextureCacher.ClearByKey(giftIconTextureContainerName_ + GiftStatus_.GetTime_ + GiftStatus_.SendTime_);
        }

        /// <summary>
        /// モデルデータの取得（ダウンロード）
        /// </summary>
        public void CardResourceDownLoad(List<int> cardIdList)
        {
            // An empty list skips the download, but the result coroutine still runs, with no wait.
            // Since Count is never negative, the <= 0 test matches only the empty list.
            if (cardIdList.Count <= 0)
            {
                StartCoroutine(CardResourceDownLoadCallBackCoroutine(0.0F));
            }
            else
            {
                // Each call adds a new GameObjectDownLoader to this row's GameObject, initialises
                // it with the card IDs and runs it with the full download display. Its completion
                // callback starts the result coroutine.
                var download = gameObject.AddComponent<GameObjectDownLoader>();
                download.Initialize(cardIdList, true, true);
                download.Execute(CardResourceDownLoadCallBack, DownloadShow.Full);//DownLoadShowの影響を受ける
            }
        }

        /// <summary>
        /// ダウンロード終了時の処理
        /// </summary>
        private void CardResourceDownLoadCallBack()
        {
            // The 0.2 second delay applies only after a real download; the no-card path waits 0
            // seconds.
            StartCoroutine(CardResourceDownLoadCallBackCoroutine(0.2f));
        }

        /// <summary>
        /// Decides whether the receive succeeded from DataManager.ResponseGiftGetlist, which this
        /// code treats as the result of the last gift request. It then shows the matching popup
        /// and, on success, rebuilds the active tab from the same response.
        /// </summary>
        private IEnumerator CardResourceDownLoadCallBackCoroutine(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // The type-specific check below sets isFail, and that flag decides whether the count
            // update, the success popup and the list rebuild run.
            bool isFail = false;
            Log.Debug("ダウンロード完了");
            //条件処理書くのであれば、通信結果を持つInfoクラスから判定を行う
            if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(GiftStatus_.Type_) == GiftItemType.Card)
            {
                // A card gift fails when the response flags the card limit with IsCardLimit above
                // 0. The buttons are unlocked right here because the list rebuild, which would
                // otherwise unlock them, is skipped.
                if (DataManager.ResponseGiftGetlist.IsCardLimit > 0)
                {
                    isFail = true;
                    OpenGiftGetFailGirlPopup();
                    //ボタンは再び動かせるようにす
                    giftTopDisplay_.AllGetButtonActive();
                }
            }
            else if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(GiftStatus_.Type_) == GiftItemType.Costume)
            {
                // A costume gift fails the same way when IsCostumeLimit is above 0, and it opens
                // the costume popup without count data.
                if (DataManager.ResponseGiftGetlist.IsCostumeLimit > 0)
                {
                    isFail = true;
                    OpenGiftGetFailCostumePopup();
                    //ボタンは再び動かせるようにす
                    giftTopDisplay_.AllGetButtonActive();
                }
            }
            else
            {
                // Every other type fails when the response reports no gained gift, that is,
                // GainGiftCount of 0 or less.
                if (DataManager.ResponseGiftGetlist.GainGiftCount <= 0)
                {
                    isFail = true;
                    OpenGiftGetFailItemPopup();
                    //ボタンは再び動かせるようにす
                    giftTopDisplay_.AllGetButtonActive();
                }
            }
            if (!isFail)
            {
            // The screen's gift count drops by exactly one, matching the single gift sent, and the
            // total label is redrawn before the success popup opens.
            giftTopDisplay_.giftCount_--;
            giftTopDisplay_.SetTotalCountLabel();
            //女の子綱領オーバー、制服綱領オーバー、アイテム綱領オーバー
            //のチェックをしておく
            OpenGiftGetOnePopup();

            //全て
            switch (giftTopDisplay_.nowGiftTab_)
            {
                // Each tab case rebuilds only its own list from the GiftTabInfoList entry whose
                // Tab value matches: 0 All, 1 Girl, 2 Costume, 3 Other. If no entry matches,
                // nothing is rebuilt and the get buttons stay locked.
                case GiftTopDisplay.GiftTabMode.All:
                    // When IsStoneUpdate is 1, the stone balance is fetched with PurchaseGetstone
                    // first and the list is rebuilt in its callback. Only the All and Other tabs
                    // check this flag.
                    if (DataManager.ResponseGiftGetlist.IsStoneUpdate == 1)
                    {
                        Singleton<ApiManager>.Instance.PurchaseGetstone(() =>
                            {
                                // The callback reads DataManager.ResponseGiftGetlist again, so
                                // that response must still hold the gift result when
                                // PurchaseGetstone completes.
                                foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                                {
                                    if (getTabInfo.Tab == 0)
                                    {
                                        //IEnulableを受け取っているとClearにより値が消えてしまう
                                        giftTopDisplay_.allGiftInfo_.giftList.Clear();
                                        // Each returned gift becomes a new GiftStatus with
                                        // SendTime converted from Unix time to DateTime, so the
                                        // list ends up with exactly the entries the server sent
                                        // for this page.
                                        getTabInfo.GiftList.ForEach(
                                            gift =>
                                            giftTopDisplay_.allGiftInfo_.giftList.Add(
                                                new GiftStatus(gift.PlayerGiftId,
                                                    gift.Type,
                                                    gift.ItemId,
                                                    gift.Count,
                                                    TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                                    gift.ReceiptPeriod,
                                                    gift.Message
                                                )));
                                        // PanelActivate redraws the scroll view from the rebuilt
                                        // list. The page label then reads current/total, such as
                                        // 2/5 for page 2 of 5, and the page buttons are set from
                                        // the same two numbers.
                                        giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.allGiftInfo_.giftList);
                                        //ページの項目の更新
                                        giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                                           getTabInfo.TotalPage;
                                        giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage,
                                                                              getTabInfo.TotalPage);
                                        //ボタンは再び動かせるようにす
                                        giftTopDisplay_.AllGetButtonActive();

                                        //ギフトが0ならラベルを表示する
                                        if (giftTopDisplay_.allGiftInfo_.giftList.Count <= 0)
                                        {
                                            // An empty page shows the zero-gift label and disables
                                            // the multi-receive button; a page with gifts hides
                                            // the label and enables the button.
                                            giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                            giftTopDisplay_.SetMultiButtonEnable(false);
                                        }
                                        else
                                        {
                                            giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                            giftTopDisplay_.SetMultiButtonEnable(true);
                                        }
                                        // Leaves the foreach after the first matching tab entry,
                                        // so any further entry with the same Tab value is ignored.
                                        break;
                                    }
                                }
                            });
                    }
                    else
                    {
                        // The same rebuild as in the callback above, run at once because no stone
                        // update is needed.
                        foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                        {
                            if (getTabInfo.Tab == 0)
                            {
                                //IEnulableを受け取っているとClearにより値が消えてしまう
                                giftTopDisplay_.allGiftInfo_.giftList.Clear();
                                getTabInfo.GiftList.ForEach(
                                    gift =>
                                    giftTopDisplay_.allGiftInfo_.giftList.Add(
                                        new GiftStatus(gift.PlayerGiftId,
                                            gift.Type,
                                            gift.ItemId,
                                            gift.Count,
                                            TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                            gift.ReceiptPeriod,
                                            gift.Message
                                        )));
                                giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.allGiftInfo_.giftList);
                                //ページの項目の更新
                                giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                                   getTabInfo.TotalPage;
                                giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage,
                                                                      getTabInfo.TotalPage);
                                //ボタンは再び動かせるようにす
                                giftTopDisplay_.AllGetButtonActive();

                                //ギフトが0ならラベルを表示する
                                if (giftTopDisplay_.allGiftInfo_.giftList.Count <= 0)
                                {
                                    giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                    giftTopDisplay_.SetMultiButtonEnable(false);
                                }
                                else
                                {
                                    giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                    giftTopDisplay_.SetMultiButtonEnable(true);
                                }
                                break;
                            }
                        }
                    }
                    break;
                //ガール
                case GiftTopDisplay.GiftTabMode.Girl:
                    // The Girl tab rebuilds from the entry with Tab 1 and never checks
                    // IsStoneUpdate.
                    foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                    {
                        if (getTabInfo.Tab == 1)
                        {
                            //IEnulableを受け取っているとClearにより値が消えてしまう
                            giftTopDisplay_.girlGiftInfo_.giftList.Clear();
                            getTabInfo.GiftList.ForEach(
                                gift =>
                                giftTopDisplay_.girlGiftInfo_.giftList.Add(
                                    new GiftStatus(gift.PlayerGiftId,
                                        gift.Type,
                                        gift.ItemId,
                                        gift.Count,
                                        TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                        gift.ReceiptPeriod,
                                        gift.Message
                                    )));
                            giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.girlGiftInfo_.giftList);
                            //ページの項目の更新
                            giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                               getTabInfo.TotalPage;
                            giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage, getTabInfo.TotalPage);
                            //ボタンは再び動かせるようにす
                            giftTopDisplay_.AllGetButtonActive();

                            //ギフトが0ならラベルを表示する
                            if (giftTopDisplay_.girlGiftInfo_.giftList.Count <= 0)
                            {
                                giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                giftTopDisplay_.SetMultiButtonEnable(false);
                            }
                            else
                            {
                                giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                giftTopDisplay_.SetMultiButtonEnable(true);
                            }
                            break;
                        }
                    }
                    break;
                //コスチューム
                case GiftTopDisplay.GiftTabMode.Costume:

                    // The Costume tab rebuilds from the entry with Tab 2 and also skips the stone
                    // check.
                    foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                    {
                        if (getTabInfo.Tab == 2)
                        {
                            //IEnulableを受け取っているとClearにより値が消えてしまう
                            giftTopDisplay_.costumeGiftInfo_.giftList.Clear();
                            getTabInfo.GiftList.ForEach(
                                gift =>
                                giftTopDisplay_.costumeGiftInfo_.giftList.Add(
                                    new GiftStatus(gift.PlayerGiftId,
                                        gift.Type,
                                        gift.ItemId,
                                        gift.Count,
                                        TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                        gift.ReceiptPeriod,
                                        gift.Message
                                    )));
                            giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.costumeGiftInfo_.giftList);
                            //ページの項目の更新
                            giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                               getTabInfo.TotalPage;
                            giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage, getTabInfo.TotalPage);
                            //ボタンは再び動かせるようにす
                            giftTopDisplay_.AllGetButtonActive();

                            //ギフトが0ならラベルを表示する
                            if (giftTopDisplay_.costumeGiftInfo_.giftList.Count <= 0)
                            {
                                giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                giftTopDisplay_.SetMultiButtonEnable(false);
                            }
                            else
                            {
                                giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                giftTopDisplay_.SetMultiButtonEnable(true);
                            }
                            break;
                        }
                    }
                    break;
                //その他
                case GiftTopDisplay.GiftTabMode.Other:
                    // The Other tab handles IsStoneUpdate like the All tab, rebuilding from the
                    // entry with Tab 3 after PurchaseGetstone when the flag is 1.
                    if (DataManager.ResponseGiftGetlist.IsStoneUpdate == 1)
                    {
                        Singleton<ApiManager>.Instance.PurchaseGetstone(() =>
                            {
                                foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                                {
                                    if (getTabInfo.Tab == 3)
                                    {
                                        //IEnulableを受け取っているとClearにより値が消えてしまう
                                        giftTopDisplay_.otherGiftInfo_.giftList.Clear();
                                        getTabInfo.GiftList.ForEach(
                                            gift =>
                                            giftTopDisplay_.otherGiftInfo_.giftList.Add(
                                                new GiftStatus(gift.PlayerGiftId,
                                                    gift.Type,
                                                    gift.ItemId,
                                                    gift.Count,
                                                    TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                                    gift.ReceiptPeriod,
                                                    gift.Message
                                                )));
                                        giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.otherGiftInfo_.giftList);
                                        //ページの項目の更新
                                        giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                                           getTabInfo.TotalPage;
                                        giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage,
                                                                              getTabInfo.TotalPage);
                                        //ボタンは再び動かせるようにす
                                        giftTopDisplay_.AllGetButtonActive();

                                        //ギフトが0ならラベルを表示する
                                        if (giftTopDisplay_.otherGiftInfo_.giftList.Count <= 0)
                                        {
                                            giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                            giftTopDisplay_.SetMultiButtonEnable(false);
                                        }
                                        else
                                        {
                                            giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                            giftTopDisplay_.SetMultiButtonEnable(true);
                                        }
                                        break;
                                    }
                                }
                            });
                    }
                    else
                    {
                        // The immediate rebuild of the Other tab, taken when the stone balance
                        // needs no update.
                        foreach (var getTabInfo in DataManager.ResponseGiftGetlist.GiftTabInfoList)
                        {
                            if (getTabInfo.Tab == 3)
                            {
                                //IEnulableを受け取っているとClearにより値が消えてしまう
                                giftTopDisplay_.otherGiftInfo_.giftList.Clear();
                                getTabInfo.GiftList.ForEach(
                                    gift =>
                                    giftTopDisplay_.otherGiftInfo_.giftList.Add(
                                        new GiftStatus(gift.PlayerGiftId,
                                            gift.Type,
                                            gift.ItemId,
                                            gift.Count,
                                            TimeUtility.GetUnixTimeToDateTime(gift.SendTime),
                                            gift.ReceiptPeriod,
                                            gift.Message
                                        )));
                                giftTopDisplay_.scrollViewGiftList_.PanelActivate(giftTopDisplay_.otherGiftInfo_.giftList);
                                //ページの項目の更新
                                giftTopDisplay_.pageLabel_.text = getTabInfo.CurrentPage + "/" +
                                                                   getTabInfo.TotalPage;
                                giftTopDisplay_.SetPageButtonVisible(getTabInfo.CurrentPage,
                                                                      getTabInfo.TotalPage);
                                //ボタンは再び動かせるようにす
                                giftTopDisplay_.AllGetButtonActive();

                                //ギフトが0ならラベルを表示する
                                if (giftTopDisplay_.otherGiftInfo_.giftList.Count <= 0)
                                {
                                    giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(true);
                                    giftTopDisplay_.SetMultiButtonEnable(false);
                                }
                                else
                                {
                                    giftTopDisplay_.zeroGiftLabel_.gameObject.SetActive(false);
                                    giftTopDisplay_.SetMultiButtonEnable(true);
                                }
                                break;
                            }
                        }
                    }
                    break;
                default:
                    // An unknown tab value only logs an error, so no list is rebuilt and the get
                    // buttons stay locked.
                    Log.Error("nowGiftTabの値が意図しないもの");
                    break;
            }
            }

            //贈答品取得後に通知欄から除去
            Log.Debug("_________________________________PlayerGift:" + DataManager.PlayerData.PlayerInfo.GiftCount);
            // The menu badge is cleared after both success and failure, since this call sits
            // outside the isFail check.
            CommonUIManager.Instance_.Menu_.SetMenuBadge(false);
        }
    }

}
