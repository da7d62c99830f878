/*
 * Runs the gift box screen, which shows gifts from the server one page at a time across four tabs
 * (all, girl, costume, other), each tracked in its own GiftTabInformation. Every page change goes
 * through a GetXTabPage method. It sends a tab-page request with the current sort order, a page
 * number and refine values rebuilt from SortUtility's stored filter lists. Its callback then
 * refills that tab's list, the scroll view, the page label and the page buttons. Filter popups
 * write their checkmarks back into SortUtility and reload page 1. Bulk receive sends the ids of
 * the shown page's gifts, reloads the page and opens a result popup, after a card resource
 * download on the all and girl tabs; OnAwake must create the gift lists before any callback clears
 * them.
 */
using Valdezo.Dialog.Gift;
using Valdezo.Utility;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.ResultInGame;
using Valdezo.Scene.Review;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// Lifecycle overrides from DisplayBase reset the tabs, sort order and filter buttons on each
    /// activation. Server results are read from DataManager response fields inside ApiManager
    /// callbacks, so the list, page label and page buttons change only when those callbacks run.
    /// Tab highlights and filter buttons change at once when a handler runs.
    /// </summary>
    public class GiftTopDisplay : DisplayBase
    {
        //サーバに渡すリミット数
        public readonly int unitLimit_ = 10; //初期値 1回のリクエストで受け取れるギフトの最大数(仕様表UNIT)

        //スクロールビューダイレクトで表示される上位Gameobject
        public ScrollViewGiftList scrollViewGiftList_;
        /// <summary>
        /// This list is only hidden here, in OnActivateComplete, so the log list is switched off
        /// each time this display becomes active.
        /// </summary>
        [SerializeField]
        private ScrollViewGiftLogList scrollViewGiftLogList_;

        //サーバに渡すリファイン情報
        public int girlRefineParameter1_; //詳細条件:属性 初期値0
        /// <summary>
        /// Each refine field here, like girlRefineParameter1_ above, holds a sum of filter enum
        /// values. The GetXTabPage methods recompute the sum from SortUtility's stored lists before
        /// every request, so a value written directly into one of these fields is replaced on the
        /// next page load.
        /// </summary>
        public int girlRefineParameter2_; //詳細条件:レアリティ 初期値0
        public int girlRefineParameter3_; //詳細条件:レッスン専用か 初期値0
        public int costumeRefineParameter1_; //詳細条件:属性 初期値0
        public int costumeRefineParameter2_; //詳細条件:レアリティ 初期値0
        public int costumeRefineParameter3_; //詳細条件:パワーアップ専用か 初期値0
        public int otherRefineParameter_; //詳細条件:その他アイテムの種類 初期値0

        /// <summary>
        /// The enum's int value goes into SortOrder in every request; OnActivateComplete always
        /// asks for New (0).
        /// </summary>
        public enum GiftSortOrder
        {
            New = 0, //新しい順
            Old = 1, //古い順
        }

        /// <summary>
        /// The int value of a mode is sent as the Tab of a tab-page request and is also the key for
        /// SortUtility's stored filter parameters, so renumbering a mode changes both the request
        /// and which stored filter is read.
        /// </summary>
        public enum GiftTabMode
        {
            All = 0, //全て
            Girl = 1, //女の子
            Costume = 2, //衣装
            Other = 3, //その他
        }

        /// <summary>
        /// Selects which GiftTabInformation the sort, paging, filter and bulk-receive handlers act
        /// on; a value outside the enum falls into their default branches, which only log an error.
        /// </summary>
        public GiftTabMode nowGiftTab_;  //現在表示しているタブ

        /// <summary>
        /// Because this is a struct, the four fields below are updated in place through the field
        /// name; copying one into a local and changing the copy would leave the field unchanged,
        /// though both would share the same giftList object.
        /// </summary>
        public struct GiftTabInformation
        {
            public int tab; //タブ種別
            public int totalCount; //該当種別のギフト総数
            public int totalPage; //該当種別のギフト総ページ数
            public int currentPage; //該当種別で現在表示しているページ
            public int pageGiftCount; //該当種別で現在表示しているページのギフト総数
            public List<GiftStatus> giftList; //現在表示しているギフトのリスト
        }

        /// <summary>
        /// currentPage here is written twice per load: first with the requested page, then with the
        /// server's CurrentPage from the response.
        /// </summary>
        public GiftTabInformation allGiftInfo_;
        public GiftTabInformation girlGiftInfo_;
        public GiftTabInformation costumeGiftInfo_;
        public GiftTabInformation otherGiftInfo_;

        /// <summary>
        /// Filled from the bulk-receive response and emptied again when OpenGiftGetMultiPopup
        /// copies it into the result popup, so each result popup shows only one bulk receive.
        /// </summary>
        public List<GiftStatus> multiGetList_;  //一括受け取りの結果リスト

        //ギフトの絞込み画面のスクリプトを持ってくる
        GiftGirlFilterPopup giftGirlFilterPopup_;
        GiftCostumeFilterPopup giftCostumeFilterPopup_;
        GiftItemFilterPopup giftItemFilterPopup_;

        //一括受け取りの結果ダイアログ
        GiftGetMultiPopup giftGetMultiPopup_;

        //一括受け取り時にサーバ上に存在するギフトが一つもなかった時のダイアログ
        GiftGetFailItemPopup giftGetFailItemPopup_;

        //ギフトがない場合の表示
        public UILabel zeroGiftLabel_;
        //一括受け取りボタン
        public UIButton getMultiButton_;

        //ソート
        [SerializeField]
        private UILabel sortButtonLabel_;
        [SerializeField]
        private bool isSortMenuShow_;
        /// <summary>
        /// Toggled by OnSortButton and reset to New in OnActivateComplete; every request sends it
        /// cast to int.
        /// </summary>
        public GiftSortOrder nowSortOrder_;

        //ページ表示
        public UILabel pageLabel_;
        /// <summary>
        /// These four buttons are shown or hidden by SetPageButtonVisible after each load, and
        /// their handlers also check the page bounds, so pressing them never sends a request for a
        /// page before 1 or after totalPage.
        /// </summary>
        public UIButton nextPageButton_;
        public UIButton lastPageButton_;
        public UIButton beforePageButton_;
        public UIButton FirstPageButton_;

        //ギフトの総数
        public int giftCount_;

        //タブ
        [SerializeField]
        private GameObject allTabOn_;
        [SerializeField]
        private GameObject girlTabOn_;
        [SerializeField]
        private GameObject costumeTabOn_;
        [SerializeField]
        private GameObject otherTabOn_;

        //絞込みボタン
        [SerializeField]
        private UIButton filterOnButton_;
        /// <summary>
        /// On the girl, costume and other tabs exactly one of filterOnButton_ and filterOffButoon_
        /// is shown: the on button when some category is narrowed, the off button when every
        /// category is All. On the all tab both are hidden.
        /// </summary>
        [SerializeField]
        private UIButton filterOffButoon_;
        [SerializeField]
        private UILabel filterLabel_;

        //女の子のデータ一式
        public enum FilterCondition_Attribute
        {
            /// <summary>
            /// The colours are distinct powers of two, so the sum of the checked colours is a
            /// bitmask with one value per combination: Pink and Blue give 1 + 16 = 17, all five
            /// give 31. All is 0 and adds nothing, so an "all" selection sends 0.
            /// </summary>
            All = 0,
            Pink = 1,
            Orange = 2,
            Yellow = 4,
            Green = 8,
            Blue = 16,
        }

        public enum FilterCondition_Rarity
        {
            /// <summary>
            /// Rarities are bit flags too: Rare and SRare sum to 2 + 4 = 6, Normal and SSRare to 1
            /// + 8 = 9.
            /// </summary>
            All = 0,
            Normal = 1,
            Rare = 2,
            SRare = 4,
            SSRare = 8,
        }

        public enum FilterCondition_IsLessonOnly
        {
            /// <summary>
            /// Only and NotOnly are 1 and 2, so checking both sends 3, while checking neither sends
            /// 0, the same value as All.
            /// </summary>
            All = 0,
            Only = 1,
            NotOnly = 2
        }

        public enum FilterCondition_IsPowerUpOnly
        {
            /// <summary>
            /// Uses the same 0/1/2 scheme as FilterCondition_IsLessonOnly and feeds the costume
            /// tab's third refine value.
            /// </summary>
            All = 0,
            Only = 1,
            NotOnly = 2
        }

        //その他のデータ
        public enum FilterCondition_Other
        {
            /// <summary>
            /// Item kinds are powers of two from 1 to 32: LuckStone and FriendPoint send 1 + 4 = 5,
            /// and all six kinds sum to 63.
            /// </summary>
            All = 0,
            LuckStone = 1,
            Gall = 2,
            FriendPoint = 4,
            MensHeart = 8,
            MiracleSence = 16,
            Other = 32,
        }

        /// <summary>
        /// Holds a list per category, so several values of one category can be chosen together,
        /// unlike the single-value structs below.
        /// </summary>
        public struct FilterState
        {
            public List<FilterCondition_Rarity> rarityList;
            public List<FilterCondition_Attribute> attributeList;
            public List<FilterCondition_IsLessonOnly> isLessonList;
            public List<FilterCondition_IsPowerUpOnly> isPowerUpList;
            public List<FilterCondition_Other> otherList;
        }

        public struct FilterState_Girl
        {
            public FilterCondition_Rarity rarity;
            public FilterCondition_Attribute attribute;
            public FilterCondition_IsLessonOnly isLessonOnly;
        }

        public struct FilterState_Costume
        {
            public FilterCondition_Rarity rarity;
            public FilterCondition_Attribute attribute;
            public FilterCondition_IsPowerUpOnly isPowerUpOnly;
        }

        public struct FilterState_Other
        {
            public FilterCondition_Other condition;
        }

        //リスト表示ボタン押下
        public void OnSortButton()
        {
            // Toggles between New and Old, updates the button label, and reloads the current tab
            // at its current page with the new order; the page number is kept, not reset to 1.
            // Both branches run the same reload switch and differ only in the order and label they
            // set.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            if (nowSortOrder_ == GiftSortOrder.Old)
            {
                nowSortOrder_ = GiftSortOrder.New;
                sortButtonLabel_.text = "新しい";

                // The page number sent is the tab's currentPage, so on page 3 of 5 the server
                // returns page 3 under the new order.
                switch (nowGiftTab_)
                {
                    case GiftTabMode.All:
                        GetAllTabPage(allGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Girl:
                        GetGirlTabPage(girlGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Costume:
                        GetCostumeTabPage(costumeGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Other:
                        GetOtherTabPage(otherGiftInfo_.currentPage);
                        break;
                    default:
                        Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                        break;
                }
            }

            else
            {
                nowSortOrder_ = GiftSortOrder.Old;
                sortButtonLabel_.text = "古い";

                switch (nowGiftTab_)
                {
                    case GiftTabMode.All:
                        GetAllTabPage(allGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Girl:
                        GetGirlTabPage(girlGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Costume:
                        GetCostumeTabPage(costumeGiftInfo_.currentPage);
                        break;
                    case GiftTabMode.Other:
                        GetOtherTabPage(otherGiftInfo_.currentPage);
                        break;
                    default:
                        Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                        break;
                }
            }
        }

        //ページ送りボタン
        public void OnNextPageButton()
        {
            // Moves only while currentPage is below totalPage: on page 3 of 5 it requests page 4,
            // on page 5 of 5 nothing is sent, though the sound still plays.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    if (allGiftInfo_.currentPage < allGiftInfo_.totalPage)
                    {
                        GetAllTabPage(allGiftInfo_.currentPage + 1);
                    }
                    break;
                case GiftTabMode.Girl:
                    if (girlGiftInfo_.currentPage < girlGiftInfo_.totalPage)
                    {
                        GetGirlTabPage(girlGiftInfo_.currentPage + 1);
                    }
                    break;
                case GiftTabMode.Costume:
                    if (costumeGiftInfo_.currentPage < costumeGiftInfo_.totalPage)
                    {
                        GetCostumeTabPage(costumeGiftInfo_.currentPage + 1);
                    }
                    break;
                case GiftTabMode.Other:
                    if (otherGiftInfo_.currentPage < otherGiftInfo_.totalPage)
                    {
                        GetOtherTabPage(otherGiftInfo_.currentPage + 1);
                    }
                    break;
                default:
                    Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                    break;
            }
        }

        //終わりのページへ送りボタン
        public void OnLastPageButton()
        {
            // Jumps straight to totalPage, but only when the tab is not already on it; on page 2
            // of 6 it requests page 6.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    if (allGiftInfo_.currentPage < allGiftInfo_.totalPage)
                    {
                        GetAllTabPage(allGiftInfo_.totalPage);
                    }
                    break;
                case GiftTabMode.Girl:
                    if (girlGiftInfo_.currentPage < girlGiftInfo_.totalPage)
                    {
                        GetGirlTabPage(girlGiftInfo_.totalPage);
                    }
                    break;
                case GiftTabMode.Costume:
                    if (costumeGiftInfo_.currentPage < costumeGiftInfo_.totalPage)
                    {
                        GetCostumeTabPage(costumeGiftInfo_.totalPage);
                    }
                    break;
                case GiftTabMode.Other:
                    if (otherGiftInfo_.currentPage < otherGiftInfo_.totalPage)
                    {
                        GetOtherTabPage(otherGiftInfo_.totalPage);
                    }
                    break;
                default:
                    Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                    break;
            }
        }

        //前のページへ送りボタン
        public void OnBackPageButton()
        {
            // Stops at page 1: from page 2 it requests page 1, from page 1 nothing is sent.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    if (allGiftInfo_.currentPage > 1)
                    {
                        GetAllTabPage(allGiftInfo_.currentPage - 1);
                    }
                    break;
                case GiftTabMode.Girl:
                    if (girlGiftInfo_.currentPage > 1)
                    {
                        GetGirlTabPage(girlGiftInfo_.currentPage - 1);
                    }
                    break;
                case GiftTabMode.Costume:
                    if (costumeGiftInfo_.currentPage > 1)
                    {
                        GetCostumeTabPage(costumeGiftInfo_.currentPage - 1);
                    }
                    break;
                case GiftTabMode.Other:
                    if (otherGiftInfo_.currentPage > 1)
                    {
                        GetOtherTabPage(otherGiftInfo_.currentPage - 1);
                    }
                    break;
                default:
                    Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                    break;
            }
        }

        //最初のページへ送りボタン
        public void OnFirstPageButton()
        {
            // Requests page 1 unless the current tab is already showing it.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    if (allGiftInfo_.currentPage > 1)
                    {
                        GetAllTabPage(1);
                    }
                    break;
                case GiftTabMode.Girl:
                    if (girlGiftInfo_.currentPage > 1)
                    {
                        GetGirlTabPage(1);
                    }
                    break;
                case GiftTabMode.Costume:
                    if (costumeGiftInfo_.currentPage > 1)
                    {
                        GetCostumeTabPage(1);
                    }
                    break;
                case GiftTabMode.Other:
                    if (otherGiftInfo_.currentPage > 1)
                    {
                        GetOtherTabPage(1);
                    }
                    break;
                default:
                    Valdezo.Debug.Log.Error("nowGiftTab_の値がおかしい");
                    break;
            }
        }

        //タブ表示の初期化
        private void InitTab()
        {
            // Sets only the tab highlight objects to the all tab; OnActivateComplete pairs this
            // with setting nowGiftTab_ to All so the highlight and the paging state agree.
            allTabOn_.gameObject.SetActive(true);
            girlTabOn_.gameObject.SetActive(false);
            costumeTabOn_.gameObject.SetActive(false);
            otherTabOn_.gameObject.SetActive(false);
        }

        //全てのギフトを表示する
        public void OnAllTab()
        {
            // Changing tabs always reloads page 1 of the new tab. The all tab has no filter, so
            // both filter buttons and the filter label are hidden here.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            nowGiftTab_ = GiftTabMode.All;
            GetAllTabPage(1);
            allTabOn_.gameObject.SetActive(true);
            girlTabOn_.gameObject.SetActive(false);
            costumeTabOn_.gameObject.SetActive(false);
            otherTabOn_.gameObject.SetActive(false);
            filterOnButton_.gameObject.SetActive(false);
            filterOffButoon_.gameObject.SetActive(false);
            filterLabel_.gameObject.SetActive(false);
        }

        //女の子のギフトを表示する
        public void OnGirlTab()
        {
            // The girl tab starts at page 1 with whatever filter SortUtility has stored for it.
            // filterOffButoon_ is shown first, and CheckGirlFilterOnOffImage then switches to
            // filterOnButton_ if any stored list lacks All.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            nowGiftTab_ = GiftTabMode.Girl;
            GetGirlTabPage(1);
            allTabOn_.gameObject.SetActive(false);
            girlTabOn_.gameObject.SetActive(true);
            costumeTabOn_.gameObject.SetActive(false);
            otherTabOn_.gameObject.SetActive(false);
            filterOnButton_.gameObject.SetActive(false);
            filterOffButoon_.gameObject.SetActive(true);
            filterLabel_.gameObject.SetActive(true);

            CheckGirlFilterOnOffImage();
        }

        //衣装のギフトを表示する
        public void OnCostumeTab()
        {
            // Same sequence as the girl tab, with the costume tab's stored filter deciding which
            // filter button ends up shown.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            nowGiftTab_ = GiftTabMode.Costume;
            GetCostumeTabPage(1);
            allTabOn_.gameObject.SetActive(false);
            girlTabOn_.gameObject.SetActive(false);
            costumeTabOn_.gameObject.SetActive(true);
            otherTabOn_.gameObject.SetActive(false);
            filterOnButton_.gameObject.SetActive(false);
            filterOffButoon_.gameObject.SetActive(true);
            filterLabel_.gameObject.SetActive(true);

            CheckCostumeFilterOnOffImage();
        }

        //その他のギフトを表示する
        public void OnOtherTab()
        {
            // Same sequence for the other tab, where the single item-kind list decides the filter
            // button.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            nowGiftTab_ = GiftTabMode.Other;
            GetOtherTabPage(1);
            allTabOn_.gameObject.SetActive(false);
            girlTabOn_.gameObject.SetActive(false);
            costumeTabOn_.gameObject.SetActive(false);
            otherTabOn_.gameObject.SetActive(true);
            filterOnButton_.gameObject.SetActive(false);
            filterOffButoon_.gameObject.SetActive(true);
            filterLabel_.gameObject.SetActive(true);

            CheckOtherFilterOnOffImage();
        }

        //絞込みボタン押下
        public void OnFilterButton()
        {
            // Opens the filter popup that matches the current tab. The all tab has no filter
            // button, so nothing opens for it, and the sound plays in every case.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            //絞込みダイアログを表示する
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    //絞込みボタンは表示されないため処理なし
                    break;
                case GiftTabMode.Girl:
                    OpenGiftGirlFilterPopup();
                    break;
                case GiftTabMode.Costume:
                    OpenGiftCostumeFilterPopup();
                    break;
                case GiftTabMode.Other:
                    OpenGiftItemFilterPopup();
                    break;
                default:
                    Valdezo.Debug.Log.Error("nowGiftTabの値がおかしい");
                    break;
            }
        }

        //一括受け取りボタン押下(リクエスト発行)
        public void OnGetMultiButton()
        {
            // The bulk button is disabled first so it cannot be pressed again while the request is
            // out. It is enabled again when the reloaded page turns out to have gifts, and stays
            // disabled if the page is empty.
            MainSoundManager.Instance_.PlaySE(SeConst.ItemGet);
            SetMultiButtonEnable(false);
            // Collects the item ids of received cards; the callbacks below capture this list and
            // pass it to CardResourceDownLoad.
            var idList = new List<int>();
            switch (nowGiftTab_)
            {
                case GiftTabMode.All:
                    //一括受け取りボタンを生成 サーバからギフト情報を受け取る
                    RequestGiftGetlist callReq = new RequestGiftGetlist();
                    List<string> allIdList = new List<string>();

                    // Only the gifts on the page now shown are sent, so one press asks for that
                    // page's gifts and nothing from other pages.
                    foreach (var gift in allGiftInfo_.giftList)
                    {
                        allIdList.Add(gift.PlayerGiftId_);
                    }

                    callReq.PlayerGiftIdList = allIdList.ToArray();
                    // The request carries a page and refine values for every tab. Here only
                    // EveryPage is the tab's real page; the other pages are 1 and every refine
                    // value is 0, since the all tab is never filtered.
                    callReq.SortOrder = (int)nowSortOrder_;
                    callReq.Unit = unitLimit_;
                    callReq.EveryPage = allGiftInfo_.currentPage;
                    callReq.CardPage = 1;
                    callReq.CostumePage = 1;
                    callReq.OtherPage = 1;
                    callReq.CardRefineParam1 = 0;
                    callReq.CardRefineParam2 = 0;
                    callReq.CardRefineParam3 = 0;
                    callReq.CostumeRefineParam1 = 0;
                    callReq.CostumeRefineParam2 = 0;
                    callReq.CostumeRefineParam3 = 0;
                    callReq.OtherRefineParam1 = 0;
                    // After GiftGettaball succeeds, PurchaseGetstone runs, and only its callback
                    // reloads the page and reads the result, so both calls finish before the
                    // screen changes.
                    Singleton<ApiManager>.Instance.GiftGettaball(callReq, () =>
                    {
                        Singleton<ApiManager>.Instance.PurchaseGetstone(() =>
                        {
                            // Reloads the same page number; the server's CurrentPage in the
                            // response then decides the page actually shown.
                            GetAllTabPage(allGiftInfo_.currentPage);
                            //受け取りギフトがあった場合
                            if (DataManager.ResponseGiftGetlist.GainGiftCount > 0)
                            {
                                // Cleared before filling so no earlier result appears in the
                                // popup; each gained item becomes a GiftStatus built from its
                                // type, item id and count.
                                multiGetList_.Clear();
                                foreach (var item in DataManager.ResponseGiftGetlist.GainGiftList)
                                {                                    
                                    multiGetList_.Add(new GiftStatus(item.Type, item.ItemId, item.Count));
                                    // Card items need resources downloaded before the result popup
                                    // opens, so their ids are gathered and the popup is opened
                                    // from the download's completion path, not here.
                                    if(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(item.Type) == GiftItemType.Card)
                                    {
                                        idList.Add(item.ItemId);
                                    }
                                }
                                // The running total drops by the number of gained entries, for
                                // example 25 - 10 = 15 when ten entries come back. Only this
                                // branch adjusts giftCount_.
                                giftCount_ -= multiGetList_.Count;
                                CardResourceDownLoad(idList);
                            }

                            else
                            {
                                // A GainGiftCount of 0 means nothing was received, and the failure
                                // popup opens instead of the result popup.
                                OpenGiftGetFailItemPopup();
                            }
                        });
                    });
                    
                    break;
                case GiftTabMode.Girl:
                    //一括受け取りボタンを生成 サーバからギフト情報を受け取る
                    RequestGiftGetlist callReq2 = new RequestGiftGetlist();
                    List<string> girlIdList = new List<string>();

                    foreach (var gift in girlGiftInfo_.giftList)
                    {
                        girlIdList.Add(gift.PlayerGiftId_);
                    }

                    callReq2.PlayerGiftIdList = girlIdList.ToArray();
                    callReq2.SortOrder = (int)nowSortOrder_;
                    callReq2.Unit = unitLimit_;
                    // The girl branch sends its currentPage as CardPage and its three refine
                    // values; EveryPage, CostumePage and OtherPage are 1 and the other refine
                    // values 0.
                    callReq2.EveryPage = 1;
                    callReq2.CardPage = girlGiftInfo_.currentPage;
                    callReq2.CostumePage = 1;
                    callReq2.OtherPage = 1;
                    callReq2.CardRefineParam1 = girlRefineParameter1_;
                    callReq2.CardRefineParam2 = girlRefineParameter2_;
                    callReq2.CardRefineParam3 = girlRefineParameter3_;
                    callReq2.CostumeRefineParam1 = 0;
                    callReq2.CostumeRefineParam2 = 0;
                    callReq2.CostumeRefineParam3 = 0;
                    callReq2.OtherRefineParam1 = 0;
                    // This branch reloads and reads the result right after GiftGettaball, with no
                    // PurchaseGetstone call in between.
                    Singleton<ApiManager>.Instance.GiftGettaball(callReq2, () =>
                    {
                        GetGirlTabPage(girlGiftInfo_.currentPage);
                        //受け取りギフトがあった場合
                        if (DataManager.ResponseGiftGetlist.GainGiftCount > 0)
                        {
                            multiGetList_.Clear();
                            foreach (var item in DataManager.ResponseGiftGetlist.GainGiftList)
                            {
                                multiGetList_.Add(new GiftStatus(item.Type, item.ItemId, item.Count));
                                if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(item.Type) == GiftItemType.Card)
                                {
                                    idList.Add(item.ItemId);
                                }
                            }
                            // Card ids go to the download as in the all branch; the result popup
                            // opens from its completion path.
                            CardResourceDownLoad(idList);

                            // The menu badge is cleared here and again in
                            // CardResourceDownLoadCallBackCoroutine once the download finishes.
                            Menu_.SetMenuBadge(false);
                        }

                        else
                        {
                            OpenGiftGetFailItemPopup();
                        }
                    });
                    break;
                case GiftTabMode.Costume:
                    //一括受け取りボタンを生成 サーバからギフト情報を受け取る
                    RequestGiftGetlist callReq3 = new RequestGiftGetlist();
                    List<string> costumeIdList = new List<string>();

                    foreach (var gift in costumeGiftInfo_.giftList)
                    {
                        costumeIdList.Add(gift.PlayerGiftId_);
                    }

                    callReq3.PlayerGiftIdList = costumeIdList.ToArray();
                    callReq3.SortOrder = (int)nowSortOrder_;
                    callReq3.Unit = unitLimit_;
                    callReq3.EveryPage = 1;
                    callReq3.CardPage = 1;
                    // The costume branch sends its currentPage as CostumePage and its three
                    // costume refine values, with the other tabs' values at 1 and 0.
                    callReq3.CostumePage = costumeGiftInfo_.currentPage;
                    callReq3.OtherPage = 1;
                    callReq3.CardRefineParam1 = 0;
                    callReq3.CardRefineParam2 = 0;
                    callReq3.CardRefineParam3 = 0;
                    callReq3.CostumeRefineParam1 = costumeRefineParameter1_;
                    callReq3.CostumeRefineParam2 = costumeRefineParameter2_;
                    callReq3.CostumeRefineParam3 = costumeRefineParameter3_;
                    callReq3.OtherRefineParam1 = 0;
                    Singleton<ApiManager>.Instance.GiftGettaball(callReq3, () =>
                    {
                        GetCostumeTabPage(costumeGiftInfo_.currentPage);
                        //受け取りギフトがあった場合
                        if (DataManager.ResponseGiftGetlist.GainGiftCount > 0)
                        {
                            multiGetList_.Clear();
                            foreach (var item in DataManager.ResponseGiftGetlist.GainGiftList)
                            {
                                // No card ids are gathered in this branch, so no download runs and
                                // the result popup opens right after the list is filled.
                                multiGetList_.Add(new GiftStatus(item.Type, item.ItemId, item.Count));
                            }

                            Menu_.SetMenuBadge(false);
                            OpenGiftGetMultiPopup();
                        }

                        else
                        {
                            OpenGiftGetFailItemPopup();
                        }
                    });
                    break;
                case GiftTabMode.Other:
                    //一括受け取りボタンを生成 サーバからギフト情報を受け取る
                    RequestGiftGetlist callReq4 = new RequestGiftGetlist();
                    List<string> otherIdList = new List<string>();

                    foreach (var gift in otherGiftInfo_.giftList)
                    {
                        otherIdList.Add(gift.PlayerGiftId_);
                    }

                    callReq4.PlayerGiftIdList = otherIdList.ToArray();
                    callReq4.SortOrder = (int)nowSortOrder_;
                    callReq4.Unit = unitLimit_;
                    callReq4.EveryPage = 1;
                    callReq4.CardPage = 1;
                    callReq4.CostumePage = 1;
                    // The other branch sends OtherPage and its single refine value, and like the
                    // all branch it waits for PurchaseGetstone before reloading.
                    callReq4.OtherPage = otherGiftInfo_.currentPage;
                    callReq4.CardRefineParam1 = 0;
                    callReq4.CardRefineParam2 = 0;
                    callReq4.CardRefineParam3 = 0;
                    callReq4.CostumeRefineParam1 = 0;
                    callReq4.CostumeRefineParam2 = 0;
                    callReq4.CostumeRefineParam3 = 0;
                    callReq4.OtherRefineParam1 = otherRefineParameter_;
                    Singleton<ApiManager>.Instance.GiftGettaball(callReq4, () =>
                    {
                        Singleton<ApiManager>.Instance.PurchaseGetstone(() =>
                        {
                            GetOtherTabPage(otherGiftInfo_.currentPage);
                            //受け取りギフトがあった場合
                            if (DataManager.ResponseGiftGetlist.GainGiftCount > 0)
                            {
                                multiGetList_.Clear();
                                foreach (var item in DataManager.ResponseGiftGetlist.GainGiftList)
                                {
                                    multiGetList_.Add(new GiftStatus(item.Type, item.ItemId, item.Count));
                                }

                                Menu_.SetMenuBadge(false);
                                // The result popup opens directly, with no download step.
                                OpenGiftGetMultiPopup();
                            }

                            else
                            {
                                OpenGiftGetFailItemPopup();
                            }
                        });
                    });
                    break;
                default:
                    // Logs the unexpected tab value; no request is sent, and the bulk button keeps
                    // the disabled state set at the start of the method.
                    Valdezo.Debug.Log.Error("nowGiftTab_の値が意図しないもの。数値：" + nowGiftTab_);
                    break;
            }
        }

        //ギフト履歴画面へ移動
        public void OnGiftLogButton()
        {
            // Slides to the gift log display with no extra argument, then hides this screen's gift
            // list.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GiftLog, null);
            scrollViewGiftList_.gameObject.SetActive(false);
        }

        //======================↓↓必要な時以外は触らなくていいスクリプト↓↓===========================

        //ギフトのGET後、スクロールと表示ページは保存しない ページ数もリセットして1ページ目に戻る ソート順も初期状態に戻す
        protected override void OnAwake()
        {
            // Creates the result list and each tab's gift list; every page callback calls Clear on
            // these lists, which would throw on null if this had not run first.
            multiGetList_ = new List<GiftStatus>();
            allGiftInfo_.giftList = new List<GiftStatus>();
            girlGiftInfo_.giftList = new List<GiftStatus>();
            costumeGiftInfo_.giftList = new List<GiftStatus>();
            otherGiftInfo_.giftList = new List<GiftStatus>();
        }

        public override IEnumerator OnDeactivateStart()
        {
            // Hides the gift list as soon as this display starts to deactivate.
            scrollViewGiftList_.gameObject.SetActive(false);
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            //リストを読み込みなおす
            RequestGiftAlltab req = new RequestGiftAlltab();
            // Each activation reloads from scratch: page 1 of every tab, newest first, every
            // refine value 0. This matches the sort reset to New below.
            req.SortOrder = (int)GiftSortOrder.New;
            req.Unit = unitLimit_;
            req.EveryPage = 1;
            req.CardPage = 1;
            req.CostumePage = 1;
            req.OtherPage = 1;
            req.CardRefineParam1 = 0;
            req.CardRefineParam2 = 0;
            req.CardRefineParam3 = 0;
            req.CostumeRefineParam1 = 0;
            req.CostumeRefineParam2 = 0;
            req.CostumeRefineParam3 = 0;
            req.OtherRefineParam1 = 0;
            // GiftAlltab returns data for every tab, but only EveryTabInfo, the all tab, is read
            // here; the other tabs load when they are selected.
            Singleton<ApiManager>.Instance.GiftAlltab(req, () =>
            {
                Valdezo.Debug.Log.DebugHR("GiftAlltab成功");
                allGiftInfo_.giftList.Clear();
                // Page values come from the response; currentPage 1 and totalPage 3 give the label
                // "1/3" and hide the back and first buttons.
                allGiftInfo_.currentPage = DataManager.ResponseGiftAlltab.EveryTabInfo.CurrentPage;
                allGiftInfo_.totalPage = DataManager.ResponseGiftAlltab.EveryTabInfo.TotalPage;
                allGiftInfo_.tab = DataManager.ResponseGiftAlltab.EveryTabInfo.Tab;
                allGiftInfo_.pageGiftCount = DataManager.ResponseGiftAlltab.EveryTabInfo.GiftCount;

                foreach (var gift in DataManager.ResponseGiftAlltab.EveryTabInfo.GiftList)
                {
                    allGiftInfo_.giftList.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count, TimeUtility.GetUnixTimeToDateTime(gift.SendTime), gift.ReceiptPeriod, gift.Message));
                }

                // The list is shown with the arguments 0 and false, the same ones every page load
                // passes.
                scrollViewGiftList_.PanelActivate(allGiftInfo_.giftList, 0, false);
                pageLabel_.text = DataManager.ResponseGiftAlltab.EveryTabInfo.CurrentPage.ToString() + "/" + DataManager.ResponseGiftAlltab.EveryTabInfo.TotalPage.ToString();
                SetPageButtonVisible(allGiftInfo_.currentPage, allGiftInfo_.totalPage);

                //要素の総数を設定しておく
                giftCount_ = DataManager.ResponseGiftAlltab.EveryTabInfo.TotalCount;

                //表示対象のデータがない場合
                zeroGiftLabel_.text = ("ギフトがありません");

                //ギフトがひとつもないかどうかの判定
                if (allGiftInfo_.giftList.Count <= 0)
                {
                    // An empty page shows the no-gift label and disables bulk receive; any gift on
                    // the page hides the label and enables it.
                    zeroGiftLabel_.gameObject.SetActive(true);
                    SetMultiButtonEnable(false);
                }

                else
                {
                    zeroGiftLabel_.gameObject.SetActive(false);
                    SetMultiButtonEnable(true);
                }
                // Clears the menu badge once the list has loaded.
                Menu_.SetMenuBadge(false);
            });

            // These resets are outside the request callback, so they run whether or not the
            // response arrives: all-tab highlight, All mode, New order, hidden filter buttons and
            // label, hidden log list.
            InitTab();
            nowGiftTab_ = GiftTabMode.All;
            nowSortOrder_ = GiftSortOrder.New;
            sortButtonLabel_.text = "新しい";
            filterOnButton_.gameObject.SetActive(false);
            filterOffButoon_.gameObject.SetActive(false);
            filterLabel_.gameObject.SetActive(false);
            scrollViewGiftLogList_.gameObject.SetActive(false);
            yield break;
        }

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.GiftTop; } }

        public override IEnumerator OnTransitionEnd()
        {
            // The review popup is offered only when no dialog is open and the checker reports
            // route 403 complete; the route id, screen name and flag are passed through unchanged.
            if (!IsOpenDialogs() && Singleton<ReviewRouteChecker>.Instance.CheckCompletedRoute(403))
            {
                Singleton<ReviewRouteChecker>.Instance.OpenReviewPopup(403, "PayGachaTop", false);
            }
            yield break;
        }

        //各画面のダイアログを表示する関数
        private void OpenGiftGirlFilterPopup()
        {
            // Builds the popup fresh from its prefab on every open and replaces the field with it.
            // The OK handler is bound with EventDelegate.Set, the popup is opened, and then
            // CheckMarkSet marks the filter stored for the girl tab, so the popup starts from the
            // filter in use.
            giftGirlFilterPopup_ =
            DialogsManager.CreateDialog<GiftGirlFilterPopup>("Prefab/Dialog/Dialogs/Gift/GiftGirlFilterPopup");

            //　OKボタンの処理 下部にて実装
            EventDelegate.Set(giftGirlFilterPopup_.okButton_.onClick, OnOKButton_Girl);

            //条件でフィルタリングを掛けるためのダイアログの現在のチェックマークの状態を拾う
            SetGiftGirlFilterPopup();

            //チェックマークの状態をチェックする
            giftGirlFilterPopup_.CheckMarkSet(SortUtility.GetGiftParameter(GiftTabMode.Girl));
        }

        /// <summary>
        /// Only opens the dialog; the checkmarks are set afterwards by CheckMarkSet in
        /// OpenGiftGirlFilterPopup.
        /// </summary>
        private void SetGiftGirlFilterPopup()
        {
            giftGirlFilterPopup_.OpenDialog();
        }

        private void CloseGiftGirlFilterPopup()
        {
            giftGirlFilterPopup_.CloseDialog();
        }

        public void OnOKButton_Girl()
        {

            // The filter counts as off only when the "all" marks for attribute, rarity and kind
            // are all active; one narrowed category shows filterOnButton_.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            //絞込み条件が通常表示(全て選択されている場合)の場合は、filterOnButtonをfalseに
            if (giftGirlFilterPopup_.allAttributeCheck_.gameObject.activeSelf && giftGirlFilterPopup_.allRarityCheck_.gameObject.activeSelf && giftGirlFilterPopup_.allKindCheck_.gameObject.activeSelf)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            //絞込みがされている場合は、filterOnButtonをtrueに
            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }

            SortUtility.SetGiftParameter(GiftTabMode.Girl,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).OtherList);

            // The popup's marks are first written into SortUtility's girl lists and only then is
            // page 1 requested. This order matters because GetGirlTabPage rebuilds the refine
            // values from those lists.
            SetFilterGiftGirlParameter(giftGirlFilterPopup_);
            GetGirlTabPage(1);

            SortUtility.SetGiftParameter(GiftTabMode.Girl,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Girl).OtherList);

            // Closes the popup after the reload request has been sent.
            CloseGiftGirlFilterPopup();
        }


        private void OpenGiftCostumeFilterPopup()
        {
            // Same open sequence as the girl popup: new instance, OK bound, dialog opened, then
            // marks restored from the stored costume filter.
            giftCostumeFilterPopup_ =
            DialogsManager.CreateDialog<GiftCostumeFilterPopup>("Prefab/Dialog/Dialogs/Gift/GiftCostumeFilterPopup");

            //　OKボタンの処理 下部にて実装
            EventDelegate.Set(giftCostumeFilterPopup_.okButton_.onClick, OnOKButton_Costume);

            //条件でフィルタリングを掛けるためのダイアログの現在のチェックマークの状態を拾う
            SetGiftCostumeFilterPopup();

            //チェックマークの状態をチェックする
            giftCostumeFilterPopup_.CheckMarkSet(SortUtility.GetGiftParameter(GiftTabMode.Costume));
        }

        private void SetGiftCostumeFilterPopup()
        {
            giftCostumeFilterPopup_.OpenDialog();
        }

        private void CloseGiftCostumeFilterPopup()
        {
            giftCostumeFilterPopup_.CloseDialog();
        }

        public void OnOKButton_Costume()
        {
            // The costume filter also counts as off only when its three "all" marks are active.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            //絞込み条件が通常表示(全て選択されている場合)の場合は、filterOnButtonをfalseに
            if (giftCostumeFilterPopup_.allAttributeCheck_.gameObject.activeSelf && giftCostumeFilterPopup_.allRarityCheck_.gameObject.activeSelf && giftCostumeFilterPopup_.allKindCheck_.gameObject.activeSelf)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            //絞込みがされている場合は、filterOnButtonをtrueに
            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }

            SortUtility.SetGiftParameter(GiftTabMode.Costume,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).OtherList);

            // Lists are written before the page-1 reload so GetCostumeTabPage sends the new refine
            // values.
            SetFilterGiftCostumeParameter(giftCostumeFilterPopup_);
            GetCostumeTabPage(1);

            SortUtility.SetGiftParameter(GiftTabMode.Costume,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Costume).OtherList);

            CloseGiftCostumeFilterPopup();
        }

        private void OpenGiftItemFilterPopup()
        {
            // Same open sequence for the item popup, restored from the stored other-tab filter.
            giftItemFilterPopup_ =
            DialogsManager.CreateDialog<GiftItemFilterPopup>("Prefab/Dialog/Dialogs/Gift/GiftItemFilterPopup");

            //　OKボタンの処理 下部にて実装
            EventDelegate.Set(giftItemFilterPopup_.okButton_.onClick, OnOKButton_Item);

            //条件でフィルタリングを掛けるためのダイアログの現在のチェックマークの状態を拾う
            SetGiftItemFilterPopup();

            //チェックマークの状態をチェックする
            giftItemFilterPopup_.CheckMarkSet(SortUtility.GetGiftParameter(GiftTabMode.Other));
        }

        private void SetGiftItemFilterPopup()
        {
            giftItemFilterPopup_.OpenDialog();
        }

        private void CloseGiftItemFilterPopup()
        {
            giftItemFilterPopup_.CloseDialog();
        }

        public void OnOKButton_Item()
        {
            // The item filter has a single category, so its "all kinds" mark alone decides the
            // filter button.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            //絞込み条件が通常表示(全て選択されている場合)の場合は、filterOnButtonをfalseに
            if (giftItemFilterPopup_.allKindCheck_.gameObject.activeSelf)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            //絞込みがされている場合は、filterOnButtonをtrueに
            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }

            SortUtility.SetGiftParameter(GiftTabMode.Other,
            SortUtility.GetGiftParameter(GiftTabMode.Other).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList);

            // Lists are written before the page-1 reload so GetOtherTabPage sends the new
            // item-kind sum.
            SetFilterOtherParameter(giftItemFilterPopup_);
            GetOtherTabPage(1);

            SortUtility.SetGiftParameter(GiftTabMode.Other,
            SortUtility.GetGiftParameter(GiftTabMode.Other).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList);

            CloseGiftItemFilterPopup();
        }

        private void OpenGiftGetMultiPopup()
        {
            // Creates a new result popup and copies each gained entry into its list as a new
            // GiftStatus of type, item id and count. multiGetList_ is then emptied, so the next
            // bulk receive starts from nothing; the popup opens with a null argument.
            giftGetMultiPopup_ =
            DialogsManager.CreateDialog<GiftGetMultiPopup>("Prefab/Dialog/Dialogs/Gift/GiftGetMultiPopup");

            foreach (var giftStatus in multiGetList_)
            {
                giftGetMultiPopup_.getGiftList_.Add(new GiftStatus(giftStatus.Type_, giftStatus.ItemId_, giftStatus.Count_));
            }

            multiGetList_.Clear();

            giftGetMultiPopup_.OpenDialog(null);
        }

        private void CloseGiftGetMultiPopup()
        {
            giftGetMultiPopup_.CloseDialog();
        }

        private void OpenGiftGetFailItemPopup()
        {
            // Creates and opens a new failure popup each time a bulk receive gains nothing.
            giftGetFailItemPopup_ =
            DialogsManager.CreateDialog<GiftGetFailItemPopup>("Prefab/Dialog/Dialogs/Gift/GiftGetFailItemPopup");

            giftGetFailItemPopup_.OpenDialog();
        }

        private void CloseGiftGetFailItemPopup()
        {
            giftGetFailItemPopup_.CloseDialog();
        }

        //全ギフト リスト表示する ソート内容に沿って、指定ページのギフト情報を表示する
        public void GetAllTabPage(int page)
        {
            // currentPage is set before the request because the request reads it; the callback
            // then overwrites it with the server's CurrentPage.
            allGiftInfo_.currentPage = page;

            RequestGiftTabpage callReq = new RequestGiftTabpage();
            callReq.SortOrder = (int)nowSortOrder_;
            callReq.Unit = unitLimit_;
            // Tab is GiftTabMode.All (0) and every refine value is 0, so this tab is always sent
            // unfiltered.
            callReq.Tab = (int)GiftTabMode.All;
            callReq.Page = allGiftInfo_.currentPage;
            callReq.RefineParam1 = 0;
            callReq.RefineParam2 = 0;
            callReq.RefineParam3 = 0;

            Singleton<ApiManager>.Instance.GiftTabpage(callReq, () =>
            {
                // The list is cleared and refilled from the response; each gift's SendTime is
                // converted from Unix time to a DateTime.
                allGiftInfo_.giftList.Clear();
                allGiftInfo_.currentPage = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage;
                allGiftInfo_.totalPage = DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage;
                allGiftInfo_.tab = DataManager.ResponseGiftTabpage.GiftTabInfo.Tab;
                allGiftInfo_.pageGiftCount = DataManager.ResponseGiftTabpage.GiftTabInfo.GiftCount;

                foreach (var gift in DataManager.ResponseGiftTabpage.GiftTabInfo.GiftList)
                {
                    allGiftInfo_.giftList.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count, TimeUtility.GetUnixTimeToDateTime(gift.SendTime), gift.ReceiptPeriod, gift.Message));
                }

                //主に今回取得するページと次に取得するページが同じ場合にやる処理
                scrollViewGiftList_.PanelActivate(allGiftInfo_.giftList, 0, false);
                // The label reads current/total, for example "2/4".
                pageLabel_.text = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage.ToString() + "/" + DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage.ToString();
                // With 2 of 4 all four page buttons stay visible; see SetPageButtonVisible for the
                // edge pages.
                SetPageButtonVisible(allGiftInfo_.currentPage, allGiftInfo_.totalPage);

                //表示対象のデータがない場合の処理
                zeroGiftLabel_.text = ("ギフトがありません");

                //ギフトがひとつもないかどうかの判定
                if (allGiftInfo_.giftList.Count <= 0)
                {
                    // Same empty-page rule as OnActivateComplete: no gifts shows the label and
                    // disables bulk receive.
                    zeroGiftLabel_.gameObject.SetActive(true);
                    SetMultiButtonEnable(false);
                }

                else
                {
                    zeroGiftLabel_.gameObject.SetActive(false);
                    SetMultiButtonEnable(true);
                }
            });
        }

        //女の子のギフト リスト表示する ソート内容に沿って、指定ページのギフト情報を表示する
        private void GetGirlTabPage(int page)
        {
            // The page is stored first, as in GetAllTabPage, and replaced with the server's
            // CurrentPage in the callback.
            girlGiftInfo_.currentPage = page;

            // Rebuilds the three girl refine values from SortUtility's lists before they are
            // copied into the request. For example, Pink and Blue with all rarities and kinds
            // gives 17, 0 and 0.
            SetGirlRefineParam();
            RequestGiftTabpage callReq = new RequestGiftTabpage();
            callReq.SortOrder = (int)nowSortOrder_;
            callReq.Unit = unitLimit_;
            callReq.Tab = (int)GiftTabMode.Girl;
            callReq.Page = girlGiftInfo_.currentPage;
            callReq.RefineParam1 = girlRefineParameter1_;
            callReq.RefineParam2 = girlRefineParameter2_;
            callReq.RefineParam3 = girlRefineParameter3_;

            Singleton<ApiManager>.Instance.GiftTabpage(callReq, () =>
            {
                girlGiftInfo_.giftList.Clear();
                girlGiftInfo_.currentPage = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage;
                girlGiftInfo_.totalPage = DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage;
                girlGiftInfo_.tab = DataManager.ResponseGiftTabpage.GiftTabInfo.Tab;
                girlGiftInfo_.pageGiftCount = DataManager.ResponseGiftTabpage.GiftTabInfo.GiftCount;

                foreach (var gift in DataManager.ResponseGiftTabpage.GiftTabInfo.GiftList)
                {
                    girlGiftInfo_.giftList.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count, TimeUtility.GetUnixTimeToDateTime(gift.SendTime), gift.ReceiptPeriod, gift.Message));
                }

                //主に今回取得するページと次に取得するページが同じ場合にやる処理
                scrollViewGiftList_.PanelActivate(girlGiftInfo_.giftList, 0, false);
                // Unlike GetAllTabPage, this does not reset the zero-gift label text; it only
                // shows or hides the label.
                pageLabel_.text = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage.ToString() + "/" + DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage.ToString();
                SetPageButtonVisible(girlGiftInfo_.currentPage, girlGiftInfo_.totalPage);

                //ギフトがひとつもないかどうかの判定
                if (girlGiftInfo_.giftList.Count <= 0)
                {
                    zeroGiftLabel_.gameObject.SetActive(true);
                    SetMultiButtonEnable(false);
                }

                else
                {
                    zeroGiftLabel_.gameObject.SetActive(false);
                    SetMultiButtonEnable(true);
                }
            });
        }

        //衣装系のギフト リスト表示する ソート内容に沿って、指定ページのギフト情報を表示する
        private void GetCostumeTabPage(int page)
        {
            costumeGiftInfo_.currentPage = page;

            // Rebuilds the costume refine values first. For example, Rare and SRare with all
            // attributes and kinds gives 0, 6 and 0.
            SetCostumeRefineParam();
            RequestGiftTabpage callReq = new RequestGiftTabpage();
            callReq.SortOrder = (int)nowSortOrder_;
            callReq.Unit = unitLimit_;
            callReq.Tab = (int)GiftTabMode.Costume;
            callReq.Page = costumeGiftInfo_.currentPage;
            callReq.RefineParam1 = costumeRefineParameter1_;
            callReq.RefineParam2 = costumeRefineParameter2_;
            callReq.RefineParam3 = costumeRefineParameter3_;

            Singleton<ApiManager>.Instance.GiftTabpage(callReq, () =>
            {
                costumeGiftInfo_.giftList.Clear();
                costumeGiftInfo_.currentPage = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage;
                costumeGiftInfo_.totalPage = DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage;
                costumeGiftInfo_.tab = DataManager.ResponseGiftTabpage.GiftTabInfo.Tab;
                costumeGiftInfo_.pageGiftCount = DataManager.ResponseGiftTabpage.GiftTabInfo.GiftCount;

                foreach (var gift in DataManager.ResponseGiftTabpage.GiftTabInfo.GiftList)
                {
                    costumeGiftInfo_.giftList.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count, TimeUtility.GetUnixTimeToDateTime(gift.SendTime), gift.ReceiptPeriod, gift.Message));
                }

                //主に今回取得するページと次に取得するページが同じ場合にやる処理
                pageLabel_.text = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage.ToString() + "/" + DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage.ToString();
                // Here the label and page buttons are updated before PanelActivate, while the
                // other tabs call PanelActivate first.
                SetPageButtonVisible(costumeGiftInfo_.currentPage, costumeGiftInfo_.totalPage);
                scrollViewGiftList_.PanelActivate(costumeGiftInfo_.giftList, 0, false);

                //ギフトがひとつもないかどうかの判定
                if (costumeGiftInfo_.giftList.Count <= 0)
                {
                    zeroGiftLabel_.gameObject.SetActive(true);
                    SetMultiButtonEnable(false);
                }

                else
                {
                    zeroGiftLabel_.gameObject.SetActive(false);
                    SetMultiButtonEnable(true);
                }
            });
        }

        //その他のギフト リスト表示する ソート内容に沿って、指定ページのギフト情報を表示する
        private void GetOtherTabPage(int page)
        {
            otherGiftInfo_.currentPage = page;

            // The other tab uses only RefineParam1. LuckStone and Gall give 1 + 2 = 3, and the
            // other two refine values are always 0.
            SetOtherRefineParam();
            RequestGiftTabpage callReq = new RequestGiftTabpage();
            callReq.SortOrder = (int)nowSortOrder_;
            callReq.Unit = unitLimit_;
            callReq.Tab = (int)GiftTabMode.Other;
            callReq.Page = otherGiftInfo_.currentPage;
            callReq.RefineParam1 = otherRefineParameter_;
            callReq.RefineParam2 = 0;
            callReq.RefineParam3 = 0;

            Singleton<ApiManager>.Instance.GiftTabpage(callReq, () =>
            {
                otherGiftInfo_.giftList.Clear();
                otherGiftInfo_.currentPage = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage;
                otherGiftInfo_.totalPage = DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage;
                otherGiftInfo_.tab = DataManager.ResponseGiftTabpage.GiftTabInfo.Tab;
                otherGiftInfo_.pageGiftCount = DataManager.ResponseGiftTabpage.GiftTabInfo.GiftCount;

                foreach (var gift in DataManager.ResponseGiftTabpage.GiftTabInfo.GiftList)
                {
                    otherGiftInfo_.giftList.Add(new GiftStatus(gift.PlayerGiftId, gift.Type, gift.ItemId, gift.Count, TimeUtility.GetUnixTimeToDateTime(gift.SendTime), gift.ReceiptPeriod, gift.Message));
                }

                //主に今回取得するページと次に取得するページが同じ場合にやる処理
                scrollViewGiftList_.PanelActivate(otherGiftInfo_.giftList, 0, false);
                pageLabel_.text = DataManager.ResponseGiftTabpage.GiftTabInfo.CurrentPage.ToString() + "/" + DataManager.ResponseGiftTabpage.GiftTabInfo.TotalPage.ToString();
                SetPageButtonVisible(otherGiftInfo_.currentPage, otherGiftInfo_.totalPage);

                //ギフトがひとつもないかどうかの判定
                if (otherGiftInfo_.giftList.Count <= 0)
                {
                    zeroGiftLabel_.gameObject.SetActive(true);
                    SetMultiButtonEnable(false);
                }

                else
                {
                    zeroGiftLabel_.gameObject.SetActive(false);
                    SetMultiButtonEnable(true);
                }
            });
        }

        //ギフトパネルのGetボタンの有効化,無効化を行う関数
        public void AllGetButtonDeactive()
        {
            // Disables every UIButton under the scroll view, then every UIButton under this
            // display, which includes the page, tab, sort and bulk buttons.
            foreach (var btn in scrollViewGiftList_.GetComponentsInChildren<UIButton>())
            {
                btn.isEnabled = false;
            }

            foreach (var btn in GetComponentsInChildren<UIButton>())
            {
                btn.isEnabled = false;
            }
        }

        public void AllGetButtonActive()
        {
            // Enables every button found by the same two searches, including the bulk button,
            // whether or not the current page has gifts.
            foreach (var btn in scrollViewGiftList_.GetComponentsInChildren<UIButton>())
            {
                btn.isEnabled = true;
            }

            foreach (var btn in GetComponentsInChildren<UIButton>())
            {
                btn.isEnabled = true;
            }
        }

        //絞込み条件セッティング
        public void SetFilterGiftGirlParameter(GiftGirlFilterPopup popup)
        {
            // Each category is rebuilt from scratch: its list is cleared and its refine value
            // zeroed, then the active "all" mark adds All (value 0), or each checked mark adds its
            // value. Green and Yellow give the list [Green, Yellow] and 8 + 4 = 12.
            SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Clear();
            girlRefineParameter1_ = 0;

            // The "all" mark takes precedence: when it is active the individual colour marks are
            // not read at all.
            if (popup.allAttributeCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.All);
            }

            else
            {
                if (popup.blueAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.Blue);
                    girlRefineParameter1_ += (int)FilterCondition_Attribute.Blue;
                }
                if (popup.greenAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.Green);
                    girlRefineParameter1_ += (int)FilterCondition_Attribute.Green;
                }
                if (popup.yellowAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.Yellow);
                    girlRefineParameter1_ += (int)FilterCondition_Attribute.Yellow;
                }
                if (popup.orangeAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.Orange);
                    girlRefineParameter1_ += (int)FilterCondition_Attribute.Orange;
                }
                if (popup.pinkAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.Add(FilterCondition_Attribute.Pink);
                    girlRefineParameter1_ += (int)FilterCondition_Attribute.Pink;
                }
            }

            // Rarity follows the same rule; Normal and SSRare give 1 + 8 = 9.
            SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Clear();
            girlRefineParameter2_ = 0;

            if (popup.allRarityCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Add(FilterCondition_Rarity.All);
            }

            else
            {
                if (popup.normalCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Add(FilterCondition_Rarity.Normal);
                    girlRefineParameter2_ += (int)FilterCondition_Rarity.Normal;
                }
                if (popup.rareCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Add(FilterCondition_Rarity.Rare);
                    girlRefineParameter2_ += (int)FilterCondition_Rarity.Rare;
                }
                if (popup.srareCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Add(FilterCondition_Rarity.SRare);
                    girlRefineParameter2_ += (int)FilterCondition_Rarity.SRare;
                }
                if (popup.ssrareCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.Add(FilterCondition_Rarity.SSRare);
                    girlRefineParameter2_ += (int)FilterCondition_Rarity.SSRare;
                }
            }

            // Lesson kinds follow the same rule; both Only and NotOnly give 1 + 2 = 3.
            SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.Clear();
            girlRefineParameter3_ = 0;

            if (popup.allKindCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.Add(FilterCondition_IsLessonOnly.All);
            }

            else
            {
                // If neither the "all" mark nor any single mark is active, LessonList stays empty
                // and the value is 0; CheckGirlFilterOnOffImage then treats the tab as filtered
                // because no All entry is present.
                if (popup.lessonOnlyCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.Add(FilterCondition_IsLessonOnly.Only);
                    girlRefineParameter3_ += (int)FilterCondition_IsLessonOnly.Only;
                }
                if (popup.notLessonOnlyCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.Add(FilterCondition_IsLessonOnly.NotOnly);
                    girlRefineParameter3_ += (int)FilterCondition_IsLessonOnly.NotOnly;
                }
            }

            // The girl tab has no power-up or item-kind filter, so those two lists are reset to
            // All.
            SortUtility.GetGiftParameter(GiftTabMode.Girl).PowerupList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Girl).PowerupList.Add(FilterCondition_IsPowerUpOnly.All);
            SortUtility.GetGiftParameter(GiftTabMode.Girl).OtherList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Girl).OtherList.Add(FilterCondition_Other.All);
        }

        //絞込み条件セッティング
        public void SetFilterGiftCostumeParameter(GiftCostumeFilterPopup popup)
        {
            // Same rebuild pattern for the costume attributes; Blue alone gives 16.
            SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Clear();
            costumeRefineParameter1_ = 0;

            if (popup.allAttributeCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.All);
            }

            else
            {
                if (popup.blueAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.Blue);
                    costumeRefineParameter1_ += (int)FilterCondition_Attribute.Blue;
                }
                if (popup.greenAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.Green);
                    costumeRefineParameter1_ += (int)FilterCondition_Attribute.Green;
                }
                if (popup.yellowAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.Yellow);
                    costumeRefineParameter1_ += (int)FilterCondition_Attribute.Yellow;
                }
                if (popup.orangeAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.Orange);
                    costumeRefineParameter1_ += (int)FilterCondition_Attribute.Orange;
                }
                if (popup.pinkAttributeCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.Add(FilterCondition_Attribute.Pink);
                    costumeRefineParameter1_ += (int)FilterCondition_Attribute.Pink;
                }
            }

            SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.Clear();
            costumeRefineParameter2_ = 0;

            if (popup.allRarityCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.Add(FilterCondition_Rarity.All);
            }

            else
            {
                // The costume rarity marks offered here are only Rare and SRare; both checked give
                // 2 + 4 = 6.
                if (popup.rareCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.Add(FilterCondition_Rarity.Rare);
                    costumeRefineParameter2_ = (int)FilterCondition_Rarity.Rare;
                }
                if (popup.srareCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.Add(FilterCondition_Rarity.SRare);
                    costumeRefineParameter2_ += (int)FilterCondition_Rarity.SRare;
                }
            }

            // Power-up kinds give 1, 2 or 3 in the same way as the girl tab's lesson kinds.
            SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.Clear();
            costumeRefineParameter3_ = 0;

            if (popup.allKindCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.Add(FilterCondition_IsPowerUpOnly.All);
            }

            else
            {
                if (popup.powerUpOnlyCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.Add(FilterCondition_IsPowerUpOnly.Only);
                    costumeRefineParameter3_ += (int)FilterCondition_IsPowerUpOnly.Only;
                }
                if (popup.notPowerUpOnlyCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.Add(FilterCondition_IsPowerUpOnly.NotOnly);
                    costumeRefineParameter3_ += (int)FilterCondition_IsPowerUpOnly.NotOnly;
                }
            }

            // The costume tab has no lesson or item-kind filter, so those lists are reset to All.
            SortUtility.GetGiftParameter(GiftTabMode.Costume).LessonList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Costume).LessonList.Add(FilterCondition_IsLessonOnly.All);
            SortUtility.GetGiftParameter(GiftTabMode.Costume).OtherList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Costume).OtherList.Add(FilterCondition_Other.All);
        }

        //絞込み条件セッティング
        public void SetFilterOtherParameter(GiftItemFilterPopup popup)
        {
            // OtherList is cleared before the marks are read, then rebuilt below from either the
            // "all" mark or the single kinds.
            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Clear();
            SortUtility.SetGiftParameter(GiftTabMode.Other,
            SortUtility.GetGiftParameter(GiftTabMode.Other).AttributeList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).RarityList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).LessonList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).PowerupList,
            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList);

            // The item-kind sum starts at 0 and each checked kind adds its flag.
            otherRefineParameter_ = 0;

            if (popup.allKindCheck_.gameObject.activeSelf)
            {
                SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.All);
            }

            else
            {
                // Kinds are added one by one; FriendPoint, MensHeart and Other together give 4 + 8
                // + 32 = 44.
                if (popup.friendPtCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.FriendPoint);
                    otherRefineParameter_ += (int)FilterCondition_Other.FriendPoint;
                }
                if (popup.gallCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.Gall);
                    otherRefineParameter_ += (int)FilterCondition_Other.Gall;
                }
                if (popup.luckStoneCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.LuckStone);
                    otherRefineParameter_ += (int)FilterCondition_Other.LuckStone;
                }
                if (popup.mensHeartCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.MensHeart);
                    otherRefineParameter_ += (int)FilterCondition_Other.MensHeart;
                }
                if (popup.miracleSenseCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.MiracleSence);
                    otherRefineParameter_ += (int)FilterCondition_Other.MiracleSence;
                }
                if (popup.otherCheck_.gameObject.activeSelf)
                {
                    SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.Add(FilterCondition_Other.Other);
                    otherRefineParameter_ += (int)FilterCondition_Other.Other;
                }
            }

            // The other tab uses only the item-kind list, so attribute, rarity, lesson and
            // power-up lists are reset to All.
            SortUtility.GetGiftParameter(GiftTabMode.Other).AttributeList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Other).AttributeList.Add(FilterCondition_Attribute.All);

            SortUtility.GetGiftParameter(GiftTabMode.Other).RarityList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Other).RarityList.Add(FilterCondition_Rarity.All);

            SortUtility.GetGiftParameter(GiftTabMode.Other).LessonList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Other).LessonList.Add(FilterCondition_IsLessonOnly.All);

            SortUtility.GetGiftParameter(GiftTabMode.Other).PowerupList.Clear();
            SortUtility.GetGiftParameter(GiftTabMode.Other).PowerupList.Add(FilterCondition_IsPowerUpOnly.All);
        }

        //絞込みボタンの表示が（全選択もしくは初期状態）なのか、（一つでも絞っているか）を判断する関数
        public void CheckGirlFilterOnOffImage()
        {
            // Each flag becomes true if All appears anywhere in its list, so [All, Blue] counts as
            // all, while an empty list leaves the flag false and the tab is shown as filtered.
            bool isAttributeAll = false;
            bool isRarityAll = false;
            bool isLessonAll = false;

            SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.ForEach((attribute) =>
            {
                if (attribute == FilterCondition_Attribute.All)
                {
                    isAttributeAll = true;
                }
            });

            SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.ForEach((rarity) =>
            {
                if (rarity == FilterCondition_Rarity.All)
                {
                    isRarityAll = true;
                }
            });

            SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.ForEach((lesson) =>
            {
                if (lesson == FilterCondition_IsLessonOnly.All)
                {
                    isLessonAll = true;
                }
            });

            //適用されているのがAllのみだった場合の処理
            if (isAttributeAll && isRarityAll && isLessonAll)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }
        }

        //絞込みボタンの表示が（全選択もしくは初期状態）なのか、（一つでも絞っているか）を判断する関数
        public void CheckCostumeFilterOnOffImage()
        {
            // Same check for the costume tab, over attribute, rarity and power-up lists.
            bool isAttributeAll = false;
            bool isRarityAll = false;
            bool isPowerUpAll = false;

            SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.ForEach((attribute) =>
            {
                if (attribute == FilterCondition_Attribute.All)
                {
                    isAttributeAll = true;
                }
            });

            SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.ForEach((rarity) =>
            {
                if (rarity == FilterCondition_Rarity.All)
                {
                    isRarityAll = true;
                }
            });

            SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.ForEach((power) =>
            {
                if (power == FilterCondition_IsPowerUpOnly.All)
                {
                    isPowerUpAll = true;
                }
            });

            //適用されているのがAllのみだった場合の処理
            if (isAttributeAll && isRarityAll && isPowerUpAll)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }
        }

        //絞込みボタンの表示が（全選択もしくは初期状態）なのか、（一つでも絞っているか）を判断する関数
        public void CheckOtherFilterOnOffImage()
        {
            // The other tab is treated as unfiltered when OtherList contains All.
            bool isItemAll = false;

            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.ForEach((other) =>
            {
                if (other == FilterCondition_Other.All)
                {
                    isItemAll = true;
                }
            });

            //適用されているのがAllのみだった場合の処理
            if (isItemAll)
            {
                filterOnButton_.gameObject.SetActive(false);
                filterOffButoon_.gameObject.SetActive(true);
            }

            else
            {
                filterOnButton_.gameObject.SetActive(true);
                filterOffButoon_.gameObject.SetActive(false);
            }
        }

        //サーバに渡す女の子ギフトの詳細条件を調節する処理
        private void SetGirlRefineParam()
        {
            // Sums the enum ints of each stored list. Since All is 0, [All] gives 0, the same
            // value as no filter; [Pink, Orange] gives 1 + 2 = 3.
            girlRefineParameter1_ = girlRefineParameter2_ = girlRefineParameter3_ = 0;
            SortUtility.GetGiftParameter(GiftTabMode.Girl).AttributeList.ForEach((att) => { girlRefineParameter1_ += (int)att; });
            SortUtility.GetGiftParameter(GiftTabMode.Girl).RarityList.ForEach((rare) => { girlRefineParameter2_ += (int)rare; });
            SortUtility.GetGiftParameter(GiftTabMode.Girl).LessonList.ForEach((power) => { girlRefineParameter3_ += (int)power; });
        }

        //サーバに渡す衣装のギフトの詳細条件を調節する処理
        private void SetCostumeRefineParam()
        {
            // Same summation for costume; the third value comes from PowerupList, so [Only] gives
            // 1.
            costumeRefineParameter1_ = costumeRefineParameter2_ = costumeRefineParameter3_ = 0;
            SortUtility.GetGiftParameter(GiftTabMode.Costume).AttributeList.ForEach((att) => { costumeRefineParameter1_ += (int)att; });
            SortUtility.GetGiftParameter(GiftTabMode.Costume).RarityList.ForEach((rare) => { costumeRefineParameter2_ += (int)rare; });
            SortUtility.GetGiftParameter(GiftTabMode.Costume).PowerupList.ForEach((power) => { costumeRefineParameter3_ += (int)power; });
        }

        //サーバに渡すその他ギフトの詳細条件を調節する処理
        private void SetOtherRefineParam()
        {
            // Sums the item kinds; [All] gives 0, and [Gall, MiracleSence] gives 2 + 16 = 18.
            otherRefineParameter_ = 0;
            SortUtility.GetGiftParameter(GiftTabMode.Other).OtherList.ForEach((other) => { otherRefineParameter_ += (int)other; });
        }

        //ページボタン用の処理
        public void SetPageButtonVisible(int currntPage, int lastPage)
        {
            //一旦表示させる
            beforePageButton_.gameObject.SetActive(true);
            FirstPageButton_.gameObject.SetActive(true);
            nextPageButton_.gameObject.SetActive(true);
            lastPageButton_.gameObject.SetActive(true);

            //ページ戻りは１ページ目には必要ないため非表示にする
            if (currntPage == 1)
            {
                // Back and first are hidden on page 1. On a single-page tab (1 of 1) both checks
                // match and all four page buttons are hidden.
                beforePageButton_.gameObject.SetActive(false);
                FirstPageButton_.gameObject.SetActive(false);
            }

            //ページ送りは最終ページには必要ないため非表示にする
            if (lastPage == currntPage)
            {
                // Next and last are hidden on the final page: 4 of 4 hides them, while 1 of 4
                // hides back and first instead.
                nextPageButton_.gameObject.SetActive(false);
                lastPageButton_.gameObject.SetActive(false);
            }
        }

        public void SetTotalCountLabel()
        {
        }

        #region デバッグボタン
        public void OnDebugButton()
        {
            // Only when CheckSomeOpen returns true is a new manager built and OpenPopups called
            // with two nulls.
            if (LevelUpAndReleasePopupManager.CheckSomeOpen())
            {
                m = new LevelUpAndReleasePopupManager();
                m.OpenPopups(null, null);
            }
        }

        private LevelUpAndReleasePopupManager m;
        #endregion

        public void CardResourceDownLoad(List<int> cardIdList)
        {
            // With no card ids nothing is downloaded: the completion coroutine starts with a zero
            // wait, so the result popup still opens.
            if(cardIdList.Count <= 0)
            {
                StartCoroutine(CardResourceDownLoadCallBackCoroutine(0f));
                return;
            }
            // Each call adds another GameObjectDownLoader component to this object and passes the
            // card ids with two true flags; its completion runs CardResourceDownLoadCallBack.
            var gameObjectDownLoader = gameObject.AddComponent<GameObjectDownLoader>();
            gameObjectDownLoader.Initialize(cardIdList, true, true);
            gameObjectDownLoader.Execute(CardResourceDownLoadCallBack, DownloadShow.Full);
        }

        void CardResourceDownLoadCallBack()
        {
            // After the download finishes, the popup opens after a 0.2-second wait.
            Debug.Log.DebugHR("ダウンロード完了");
            StartCoroutine(CardResourceDownLoadCallBackCoroutine(0.2f));
        }

        IEnumerator CardResourceDownLoadCallBackCoroutine(float waitTime)
        {
            // Even a zero wait yields once before the lines below run.
            yield return new WaitForSeconds(waitTime);

            Debug.Log.Debug("_________________________________PlayerGift:" + DataManager.PlayerData.PlayerInfo.GiftCount);
            // Clears the menu badge and opens the result popup from multiGetList_, which the
            // bulk-receive callback has already filled.
            Menu_.SetMenuBadge(false);
            OpenGiftGetMultiPopup();
        }

        public void SetMultiButtonEnable(bool flag)
        {
            // The flash child named "GetMultiButton_Flash" follows the button's enabled state.
            // Transform.Find returns null when that child is missing, and the next line would then
            // throw.
            Transform effect = getMultiButton_.transform.Find("GetMultiButton_Flash");
            effect.gameObject.SetActive(flag);
            getMultiButton_.isEnabled = flag;
        }
    }
}
