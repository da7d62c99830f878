/*
 * Keeps an in-memory cache of master voice-line rows per card group and talks to the server
 * through ApiManager in two directions. GetCharacterVoiceLibrary fetches line lists for card
 * groups that have nothing cached. The SendServer coroutines report lines for a player card,
 * skipping lines that are already cached. Both server callbacks rebuild the cache the same way:
 * response line ids are mapped to MasterLinesCard rows, each card group seen is wiped, then the
 * rows are added. Coroutines run on the singleton itself, which persists across scene loads, and
 * caller callbacks fire only after the cache is updated or when nothing needed sending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

namespace Valdezo.Card
{
    public class CardVoiceLibraryManager : Singleton<CardVoiceLibraryManager>
    {
        /// <summary>
        /// Flat list searched linearly by card group or by lines card id; every entry is added
        /// through SetCache, which replaces any entry with the same lines card id, so each id
        /// appears at most once.
        /// </summary>
        private List<CacheData> CachedCardVoiceLibrary = new List<CacheData>();

        public override void OnInitialize()
        {
            // Keeps the manager alive across scene loads, so the cache survives scene changes.
            GameObject.DontDestroyOnLoad(this);
        }

        public override void OnFinalize() { }

        /// <summary>
        /// Holds one master line row; both cache lookups key off this row's Card_group_id and
        /// Lines_card_id.
        /// </summary>
        [Serializable]
        private class CacheData
        {
            [SerializeField]
            public MasterLinesCard masterLinesCard;

            public CacheData(MasterLinesCard masterLinesCard)
            {
                this.masterLinesCard = masterLinesCard;
            }
        }

        /// <summary>
        /// Only groups with no cached entries are requested: for ids {3, 5} where group 5 already
        /// has lines cached, the request carries {3}. When every group is cached, apiEndCallback
        /// runs at once and no server call is made.
        /// </summary>
        public IEnumerator GetCharacterVoiceLibrary(int[] targetCardGroupIds, Action apiEndCallback = null)
        {
            List<int> apiRequestTargetList = new List<int>();

            for (int i = 0; i < targetCardGroupIds.Length; ++i)
            {
                List<CacheData> cachedDataList = GetCacheListByCardGroupId(targetCardGroupIds[i]);
                if (cachedDataList == null || cachedDataList.Count <= 0)
                {
                    apiRequestTargetList.Add(targetCardGroupIds[i]);
                }
            }

            if (apiRequestTargetList.Count <= 0)
            {
                if (apiEndCallback != null)
                {
                    apiEndCallback();
                }
                yield break;
            }

            // Set by the API callback; the loop below polls it each frame, so the coroutine
            // finishes only after the cache has been refreshed.
            bool apiEnd = false;

            var param = new RequestVoiceGetcardlist();
            param.CardGroupIdList = apiRequestTargetList.ToArray();
            Singleton<ApiManager>.Instance.VoiceGetcardlist(param, () =>
            {
                //キャッシュ更新
                var cachedList = new List<CacheData>();

                // The callback takes no arguments; the response is read from
                // DataManager.ResponseVoiceGetcardlist.
                foreach (var cardGroupVoiceInfo in Valdezo.Data.DataManager.ResponseVoiceGetcardlist.CardGroupVoiceList)
                {
                    foreach (var linesCardId in cardGroupVoiceInfo.LinesCardIdList)
                    {
                        // One response line id can match several master rows; each becomes its own
                        // cache entry.
                        var masterLinesCardList = Valdezo.Data.DataManager.MasterData.MasterLinesCard.FindAll(obj => obj.Lines_card_id == linesCardId);
                        foreach (var masterLinesCard in masterLinesCardList)
                        {
                            var cacheData = new CacheData(masterLinesCard);
                            cachedList.Add(cacheData);
                        }
                    }
                }

                // Collects the distinct card groups of the new rows, so rows in groups 3, 3, 7
                // give {3, 7}. Those groups are wiped before re-adding, which drops stale lines
                // for any group in the response while leaving groups absent from the response
                // untouched.
                var resetCacheList = new List<int>();

                foreach (var cacheData in cachedList)
                {
                    if (resetCacheList.Contains(cacheData.masterLinesCard.Card_group_id))
                    {
                        continue;
                    }
                    resetCacheList.Add(cacheData.masterLinesCard.Card_group_id);
                }

                foreach (var resetCacheId in resetCacheList)
                {
                    CacheResetBy(resetCacheId);
                }

                // Adding after the reset means new rows land in freshly emptied groups; SetCache
                // still replaces any row with the same lines card id.
                foreach (var cacheData in cachedList)
                {
                    SetCache(cacheData);
                }

                apiEnd = true;
            });

            // Waits one frame at a time; only the VoiceGetcardlist callback ends this loop.
            while (!apiEnd)
            {
                yield return null;
            }

            if (apiEndCallback != null)
            {
                apiEndCallback();
            }
        }

        /// <summary>
        /// Single-group form; it runs the array version as a nested coroutine, so callers can yield
        /// on it the same way.
        /// </summary>
        public IEnumerator GetCharacterVoiceLibrary(int target, Action apiEndCallback = null)
        {
            yield return StartCoroutine(GetCharacterVoiceLibrary(new int[] { target }, apiEndCallback));
        }

        private List<CacheData> GetCacheListByCardGroupId(int cardGroupId)
        {
            // Returns an empty list, not null, when nothing matches.
            return CachedCardVoiceLibrary.FindAll(obj => obj.masterLinesCard.Card_group_id == cardGroupId);
        }

        private CacheData GetCacheByLinesCardId(int linesCardId)
        {
            // Returns the first match, or null.
            return CachedCardVoiceLibrary.Find(obj => obj.masterLinesCard.Lines_card_id == linesCardId);
        }

        private void SetCache(CacheData data)
        {
            // Rows with no master data are skipped and never cached.
            if (data.masterLinesCard == null)
            {
                return;
            }

            //検索し、あったら削除
            var cache = GetCacheByLinesCardId(data.masterLinesCard.Lines_card_id);
            if (cache != null)
            {
                CachedCardVoiceLibrary.Remove(cache);
            }

            //保存
            CachedCardVoiceLibrary.Add(data);
        }

        /// <summary>
        /// Public, so callers can force a group to be fetched again by GetCharacterVoiceLibrary,
        /// which only requests groups with no entries.
        /// </summary>
        public void CacheResetBy(int cardGroupId)
        {
            CachedCardVoiceLibrary.RemoveAll(obj => obj.masterLinesCard.Card_group_id == cardGroupId);
        }

        /// <summary>
        /// With isAll false, entries are kept only for card groups of the cards in My2dCardView's
        /// target card list, and all others are removed. For example, target cards whose master
        /// cards are in groups 4 and 9 keep those two groups. Target cards with no MasterCard row
        /// add no group, and an empty target list clears the whole cache.
        /// </summary>
        public void ClearData(bool isAll = false)
        {
            if (isAll)
            {
                CachedCardVoiceLibrary.Clear();
            }
            else
            {
                List<int> ignoreCardGroupIds = new List<int>();

                var targetCardList = Common.My2dCardView.My2dCardViewObj.GetTargetCardList();
                foreach (var row in targetCardList)
                {
                    MasterCard targetCard = Valdezo.Data.DataManager.MasterData.MasterCard.Find(obj => obj.Card_id == row.CardId);
                    if (targetCard != null)
                    {
                        ignoreCardGroupIds.Add(targetCard.Group_id);
                    }
                }

                int[] ignoreCardGroupIdsArray = ignoreCardGroupIds.ToArray();

                int loopCount = 0;
                // The predicate returns false to keep an entry whose group is in the ignore list,
                // and true to remove it.
                CachedCardVoiceLibrary.RemoveAll(obj =>
                {
                    for (loopCount = 0; loopCount < ignoreCardGroupIdsArray.Length; ++loopCount)
                    {
                        if (obj.masterLinesCard.Card_group_id == ignoreCardGroupIdsArray[loopCount])
                        {
                            return false;
                        }
                    }
                    return true;
                });
            }
        }

        /// <summary>
        /// Starts the coroutine and returns at once; completion is signalled only through
        /// endCallback.
        /// </summary>
        public void ApiSendServer(PlayerCardInfo playerCardInfo, MainSoundManager.SpeechSound speechSound, Action endCallback = null)
        {
            StartCoroutine(SendServer(playerCardInfo, speechSound, endCallback));
        }

        /// <summary>
        /// If no master line matches the card group, line group and index, nothing is sent and
        /// endCallback is invoked at once.
        /// </summary>
        private IEnumerator SendServer(PlayerCardInfo playerCardInfo, MainSoundManager.SpeechSound speechSound, Action endCallback = null)
        {
            // A missing sound or an empty cue name skips the lookup and just runs endCallback.
            if (speechSound != null && !(string.IsNullOrEmpty(speechSound.CueName)))
            {
                List<MasterLinesCard> masterLinesCardList = new List<MasterLinesCard>();

                // Picks the first master line whose card group, line group and line group index
                // all match the spoken sound.
                var targetMasterData = Valdezo.Data.DataManager.MasterData.MasterLinesCard.Find(
                    obj => obj.Card_group_id == playerCardInfo.MasterCard.Group_id
                    && obj.Lines_group_id == speechSound.LinesGroupID && obj.Lines_group_idx_id == speechSound.LinesGroupIdxID);

                if (targetMasterData != null)
                {
                    masterLinesCardList.Add(targetMasterData);

                    // Wraps the single row in a SendCardVoiceData and waits for the list-based
                    // SendServer, which calls endCallback itself.
                    yield return StartCoroutine(CardVoiceLibraryManager.Instance.SendServer(new SendCardVoiceData(playerCardInfo, masterLinesCardList), endCallback));
                }
                else if (endCallback != null)
                {
                    endCallback();
                }
            }
            else
            {
                if (endCallback != null)
                {
                    endCallback();
                }
            }
        }

        private IEnumerator SendServer(List<SendCardVoiceData> sendDataList, Action endCallback = null)
        {
            if (sendDataList.Count <= 0)
            {
                if (endCallback != null)
                {
                    endCallback();
                }
                yield break;
            }

            // Builds one request entry per send item; items whose conversion returns null, or
            // whose lines are all cached, are dropped.
            RequestVoiceNoticecardlist param = new RequestVoiceNoticecardlist();
            List<RequestCardVoiceInfo> CardVoiceList = new List<RequestCardVoiceInfo>();
            foreach (var row in sendDataList)
            {
                var info = row.ConvertRequestVoiceNoticecardlist();
                if (info != null)
                {
                    // Works on a copy while walking the original array backwards and removing
                    // cached ids by value: an item with ids {10, 11} where 11 is cached sends only
                    // {10}.
                    var linesCardIdList = new List<int>(info.LinesCardIdList_);
                    //送る前にキャッシュチェック、キャッシュがあったら送らない
                    for (int i = linesCardIdList.Count - 1; i >= 0; --i)
                    {
                        var cacheData = GetCacheByLinesCardId(info.LinesCardIdList_[i]);
                        if (cacheData != null)
                        {
                            linesCardIdList.Remove(info.LinesCardIdList_[i]);
                        }
                    }

                    info.LinesCardIdList_ = linesCardIdList.ToArray();
                    if (info.LinesCardIdList_.Length > 0)
                    {
                        CardVoiceList.Add(info);
                    }
                }
            }
            param.CardVoiceList = CardVoiceList.ToArray();
            // When nothing is left after filtering, no request is made, but the callback still
            // runs.
            if (param.CardVoiceList.Length <= 0)
            {
                if (endCallback != null)
                {
                    endCallback();
                }
                yield break;
            }

            bool apiEnd = false;
            // Response handling mirrors GetCharacterVoiceLibrary: ids are mapped to master rows,
            // each group seen is wiped, then the rows are added. Reported lines thus become
            // cached, and later sends skip them.
            Singleton<ApiManager>.Instance.VoiceNoticecardlist(param, () =>
            {
                //キャッシュ更新
                var cachedList = new List<CacheData>();

                foreach (var row in Valdezo.Data.DataManager.ResponseVoiceNoticecardlist.CardVoiceList)
                {
                    foreach (int linesCardId in row.LinesCardIdList)
                    {
                        var masterLinesCardList = Valdezo.Data.DataManager.MasterData.MasterLinesCard.FindAll(obj => obj.Lines_card_id == linesCardId);
                        foreach (var masterLinesCard in masterLinesCardList)
                        {
                            var cacheData = new CacheData(masterLinesCard);
                            cachedList.Add(cacheData);
                        }
                    }
                }

                var resetCacheList = new List<int>();

                foreach (var cacheData in cachedList)
                {
                    if (resetCacheList.Contains(cacheData.masterLinesCard.Card_group_id))
                    {
                        continue;
                    }
                    resetCacheList.Add(cacheData.masterLinesCard.Card_group_id);
                }

                foreach (var resetCacheId in resetCacheList)
                {
                    CacheResetBy(resetCacheId);
                }

                foreach (var cacheData in cachedList)
                {
                    SetCache(cacheData);
                }

                apiEnd = true;
            });

            while (!apiEnd)
            {
                yield return null;
            }

            if (endCallback != null)
            {
                endCallback();
            }
        }

        /// <summary>
        /// Single-item form that wraps the item in a one-element list.
        /// </summary>
        private IEnumerator SendServer(SendCardVoiceData sendData, Action endCallback = null)
        {
            List<SendCardVoiceData> sendDataList = new List<SendCardVoiceData>();
            sendDataList.Add(sendData);
            yield return StartCoroutine(SendServer(sendDataList, endCallback));
        }

        public void ApiSendServer(SendCardVoiceData sendData, Action endCallback = null)
        {
            StartCoroutine(SendServer(sendData, endCallback));
        }

        /// <summary>
        /// True when any cached entry has this row's lines card id; it checks only the cache and
        /// never calls the server.
        /// </summary>
        public bool HasVoiceLibrary(MasterLinesCard linesCard)
        {
            var cache = GetCacheByLinesCardId(linesCard.Lines_card_id);
            return cache != null;
        }
    }

    /// <summary>
    /// Pairs a player card with the master lines to report for it.
    /// </summary>
    public class SendCardVoiceData
    {
        public PlayerCardInfo playerCardInfo { get; private set; }
        public List<MasterLinesCard> masterLinesCardList { get; private set; }

        public SendCardVoiceData(PlayerCardInfo playerCardInfo, List<MasterLinesCard> masterLinesCardList)
        {
            this.playerCardInfo = playerCardInfo;
            this.masterLinesCardList = masterLinesCardList;
        }

        /// <summary>
        /// Returns null, so SendServer skips the item, when the line list is empty or the card id
        /// is not in the player's card list. Otherwise the request carries the player card id, the
        /// card id and the lines card ids in list order.
        /// </summary>
        public RequestCardVoiceInfo ConvertRequestVoiceNoticecardlist()
        {
            if (masterLinesCardList.Count <= 0)
            {
                return null;
            }

            var targetInCardInfo = Data.DataManager.PlayerData.CardList.Find(obj => obj.CardInfo.CardId == playerCardInfo.CardInfo.CardId);
            if (targetInCardInfo == null)
            {
                return null;
            }

            RequestCardVoiceInfo info = new RequestCardVoiceInfo();

            info.PlayerCardId_ = playerCardInfo.CardInfo.PlayerCardId;
            info.CardId_ = playerCardInfo.CardInfo.CardId;

            List<int> linesCardIdList = new List<int>();
            foreach (var masterLinesCard in masterLinesCardList)
            {
                linesCardIdList.Add(masterLinesCard.Lines_card_id);
            }
            info.LinesCardIdList_ = linesCardIdList.ToArray();

            return info;
        }
    }
}
