/*
 * Keeps one shared copy of gacha state for the scene, loads it from ApiManager responses and
 * serves it to the screens. GetGachaStatus fetches every gacha status and sorts each one by its
 * Type into the pay, free or ticket store. The GetPay, GetFree and GetTicket methods then send a
 * draw through CallGachaLot, which stores the results, downloads assets for them, re-reads the
 * stones and only then runs the caller's callback. A second group joins master character, avatar
 * and choice data with the player's avatars and level. GetMasterAvatarList must run before the
 * methods that read AvatarCharacters, AvatarsDictionary or MstAvatarsList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.CharacterInfo;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Scene.Gacha
{
    public class GachaParameter : Singleton<GachaParameter>
    {
        public enum TicketPlatform
        {
            Non, Both, OnlyGirls, OnlyCostumes
        }

        /// <summary>
        /// Each Get*GachaCard method sets this first, so it names the kind of the most recent draw
        /// request, even if that draw has not finished.
        /// </summary>
        public enum GachaType
        {
            Non, Pay, Free, Ticket
        }

        //GachaStatus参照用
        [SerializeField]
        private List<GachaStatus> payGachaStatusList = new List<GachaStatus>();

        [SerializeField]
        private GachaStatus freeGachaStatus = null;
        [SerializeField]
        private List<GachaStatus> ticketGachaStatusList = new List<GachaStatus>();
        /// <summary>
        /// Null until a draw response or a type 3 status sets it, which is why GetGachaStatus
        /// checks for null before clearing it.
        /// </summary>
        private List<TicketInfo> ticketInfoList = null;
        /// <summary>
        /// Overwritten from the status response's Gacha11 field on every GetGachaStatus call.
        /// </summary>
        [SerializeField]
        private int gacha11 = 0;

        /// <summary>
        /// Replaced by each draw response that carries a result list, or rebuilt by
        /// ExecTutorialGachaLots with Category 1 for cards and 2 for costumes.
        /// </summary>
        [SerializeField]
        public List<GachaResult> GachaResultList;
        /// <summary>
        /// Lot count of the last pay or ticket draw; free draws leave the previous value in place.
        /// </summary>
        private int gachaLotNum = 0;
        public int SelectCharacterID = 0;
        public GachaType gachaTypeName = GachaType.Pay;

        //API追加データ
        private List<List<ScriptObjectClass>> payGachaSObjsList = new List<List<ScriptObjectClass>>();
        /// <summary>
        /// Receives pay statuses that have a nonzero EventFlag and are not Type 4, keeping them out
        /// of the pay list and its script objects.
        /// </summary>
        private List<GachaStatus> EventGachaStatus = new List<GachaStatus>();

        public List<GachaStatus> PayGachaStatusList
        {
            get { return this.payGachaStatusList; }
        }

        /// <summary>
        /// Parallel to PayGachaStatusList: SetPayGachaStatus adds to both lists together, so entry
        /// n here holds the script objects built from pay status n.
        /// </summary>
        public List<List<ScriptObjectClass>> PayGachaScriptObjectsList
        {
            get { return this.payGachaSObjsList; }
        }

        public GachaStatus FreeGachaStatus
        {
            get { return this.freeGachaStatus; }
        }

        public List<GachaStatus> TicketGachaStatusList
        {
            get { return this.ticketGachaStatusList; }
        }

        public List<TicketInfo> TicketInfoList
        {
            get { return this.ticketInfoList; }
        }

        public int Gacha11
        {
            get { return this.gacha11; }
        }

        public GachaType GachaTypeName
        {
            get { return this.gachaTypeName; }
        }

        public int GachaLotNum
        {
            get { return this.gachaLotNum; }
        }

        /// <summary>
        /// ガチャリクエスト（有料）.
        /// </summary>
        public void GetPayGachaCard(int gachaId, int countLot, bool dailyFlag, System.Action callback, int pageDisplayTime = 0)
        {
            this.gachaTypeName = GachaType.Pay;
            // Stored before the request is sent, so GachaLotNum already shows the new count while
            // the response is pending.
            this.gachaLotNum = countLot;
            var requestGachaLot = new RequestGachaLot();
            requestGachaLot.GachaId = gachaId;
            requestGachaLot.LotCount = countLot;
            requestGachaLot.DailyFlag = dailyFlag;
            // pageDisplayTime defaults to 0 and is sent as GachaDisplayTime only on pay draws; the
            // free and ticket requests leave DailyFlag and GachaDisplayTime unset.
            requestGachaLot.GachaDisplayTime = pageDisplayTime;

            this.CallGachaLot(requestGachaLot, callback);
        }

        /// <summary>
        /// ガチャリクエスト（無料）.
        /// </summary>
        public void GetFreeGachaCard(int lot_count, System.Action callback)
        {
            this.gachaTypeName = GachaType.Free;
            var requestGachaLot = new RequestGachaLot();
            // Reads the id from FreeGachaStatus, so GetGachaStatus must have stored a Type 2
            // status first, or this line throws a NullReferenceException.
            requestGachaLot.GachaId = this.FreeGachaStatus.GachaId;
            requestGachaLot.LotCount = lot_count;
            this.CallGachaLot(requestGachaLot, callback);
        }

        /// <summary>
        /// ガチャリクエスト（チケット）.
        /// </summary>
        public void GetTicketGachaCard(int gachaId, int countLot, System.Action callback)
        {
            this.gachaTypeName = GachaType.Ticket;
            this.gachaLotNum = countLot;
            var requestGachaLot = new RequestGachaLot();
            requestGachaLot.GachaId = gachaId;
            requestGachaLot.LotCount = countLot;
            this.CallGachaLot(requestGachaLot, callback);
        }

        /// <summary>
        /// Shared by all three draw kinds: sends the request, and on response stores the results,
        /// downloads assets, then refreshes stones through GetLackStone before handing control back
        /// to the caller.
        /// </summary>
        private void CallGachaLot(RequestGachaLot requestGachaLot, System.Action callback)
        {
            ApiManager.Instance.GachaLot(requestGachaLot,
                () =>
                {
                // With no result list the handler stops here: the stored results stay as they
                // were, nothing is downloaded and the caller's callback is never run.
                if (DataManager.ResponseGachaLot.GachaResultList == null)
                {
                    return;
                }

                this.GachaResultList = DataManager.ResponseGachaLot.GachaResultList;
                this.ticketInfoList = DataManager.ResponseGachaLot.TicketInfoList;

                // A new downloader component is added to this GameObject on every draw that
                // returns results.
                GameObjectDownLoader gameObjectDownload = this.gameObject.AddComponent<GameObjectDownLoader>();

                List<int> CharacterMasterIDList = new List<int>();
                CharacterMasterIDList.Clear();
                foreach (var gardResult in DataManager.ResponseGachaLot.GachaResultList)
                {
                    // Category 2 results, which the tutorial path uses for costumes, are left out
                    // of the download list; only the remaining MasterIds are passed on.
                    if (gardResult.Category == 2)
                    {
                        continue;
                    }
                    CharacterMasterIDList.Add(gardResult.MasterId);
                }
                gameObjectDownload.Initialize(CharacterMasterIDList, true, true);
                // The caller's callback runs only after the download finishes and the stones left
                // are read again, not when the draw response arrives.
                gameObjectDownload.Execute(() => GetLackStone(callback), DownloadShow.Full);
            });

            // Runs right after the request is handed to ApiManager, before the response lambda has
            // run.
            Dbg.Info("CallGachaLot. GachaId:" + requestGachaLot.GachaId + ", lotCount:" + requestGachaLot.LotCount + ", DailyFlag:" + requestGachaLot.DailyFlag + ", GachaDisplayTime:" + requestGachaLot.GachaDisplayTime);
        }

        /// <summary>
        /// GACHA  ステータスリクエスト.
        /// </summary>
        public void GetGachaStatus(System.Action callback)
        {
            ApiManager.Instance.GachaGetstatus(
                () =>
                {
                    Valdezo.Debug.Log.Debug("gacha get status - Get - ...");

                    // The response handler rebuilds every gacha store from scratch, then runs the
                    // callback once the loop ends.
                    this.gacha11 = DataManager.ResponseGachaGetstatus.Gacha11;

                    // Clearing these lists before the loop keeps repeated calls from piling up
                    // duplicates; the pay list and the script-object list are cleared together so
                    // their indexes stay aligned.
                    this.payGachaSObjsList.Clear();
                    this.payGachaStatusList.Clear();
                    this.ticketGachaStatusList.Clear();
                    if (this.ticketInfoList != null)
                    {
                        this.ticketInfoList.Clear();
                    }

                    //DataManager.ResponseGachaGetstatus から ガチャ情報をゲット
                    foreach (GachaStatus status in DataManager.ResponseGachaGetstatus.GachaStatusList)
                    {
                        Debug.Log.Debug("GetGachaStatus - Status Type : " + status.Type + " / Gacha ID : " + status.GachaId);

                        // Types 1 and 4 are treated as pay gachas, 2 replaces the single free
                        // status, 3 is a ticket gacha, and any other type is logged and dropped.
                        switch (status.Type)
                        {
                            case 1:
                            case 4: //追加のガチャ（特別な入手方法でのみ入手できる限定ガチャ）
                                this.SetPayGachaStatus(status);
                                break;
                            case 2:
                                this.freeGachaStatus = status;
                                break;
                            case 3:
                                this.SetTicketGachaStatus(status);
                                break;
                            default:
                                Valdezo.Debug.Log.Debug("Error GachaStatus Type No : " + status.Type);
                                break;
                        }
                    }
                    callback();
                }
            );
        }

        private void SetPayGachaStatus(GachaStatus status)
        {
            //通常ガチャ　or　ガチャ開放アイテムで入手できるガチャ
            if (status.EventFlag == 0 || status.Type == 4)
            {
                // A status with no script ids is still added after logging, so its script-object
                // list is empty but the two pay lists keep the same length.
                if (status.ScriptIdCount < 1)
                {
                    Valdezo.Debug.Log.Error("1つのガチャを構成する為の情報がありません。");
                }
                this.payGachaStatusList.Add(status);
                List<ScriptObjectClass> scriptObjs = this.GetScriptObjects(status);
                this.payGachaSObjsList.Add(scriptObjs);
            }
            else //イベント非対応のガチャを省く
            {
                this.EventGachaStatus.Add(status);
            }

            // Checked after every status, so it also logs when the first pay status seen is an
            // event one and nothing has been stored yet.
            if (this.payGachaSObjsList.Count == 0)
            {
                Valdezo.Debug.Log.Error("Gachaのmasterデータに問題あります。有料ガチャが適切に設定されていません。");
                return;
            }
        }

        private void SetTicketGachaStatus(GachaStatus status)
        {
            this.ticketGachaStatusList.Add(status);
            // Replaces the ticket info reference with the status response's list on each Type 3
            // status, so the last one wins, though all carry the same list.
            this.ticketInfoList = DataManager.ResponseGachaGetstatus.TicketInfoList;
        }

        /// <summary>
        /// Builds one ScriptObjectClass per script id in the status, copying gacha-wide fields into
        /// each and the per-series fields by index.
        /// </summary>
        private List<ScriptObjectClass> GetScriptObjects(GachaStatus status)
        {
            List<ScriptObjectClass> socList = new List<ScriptObjectClass>();

            // ScriptIdList, SeriesTexIdList and, when present, SeriesInfoList must each hold at
            // least ScriptIdCount entries, or indexing throws ArgumentOutOfRangeException.
            for (int i = 0; status.ScriptIdCount > i; i++)
            {
                ScriptObjectClass soc = new ScriptObjectClass();
                soc.gacha_id = status.GachaId;
                soc.script_id = status.ScriptIdList[i].ToString();
                soc.series_image = status.SeriesTexIdList[i].ToString();
                soc.backgroundFileName = status.BackGroundFileName;
                soc.dailyCost = status.DailyCost;
                soc.dailyOpenFlag = status.DailyOpenFlag;

                // Without a series info list the costumeSp fields keep their defaults: 0 for the
                // numbers and an empty string for the description.
                if (status.SeriesInfoList != null)
                {
                    Valdezo.Debug.Log.Debug(i + " " + status.SeriesInfoList.Count);
                    SeriesInfo seriesInfo = status.SeriesInfoList[i];
                    soc.costumeSpType = seriesInfo.CostumeSpType;
                    soc.costumeSpDescription = seriesInfo.CostumeSpDescription;
                    soc.costumeSpResouceId = seriesInfo.CostumeSpResouceId;
                }
                socList.Add(soc);
            }
            return socList;
        }

        //リストから指定のデータを返す
        public GachaStatus GetPayGachaStatus(int index)
        {
            // Returns null for an index at or past the end; for example, with two pay statuses,
            // index 2 gives null.
            if (index >= this.payGachaStatusList.Count)
            {
                return null;
            }
            return this.payGachaStatusList[index];
        }

        public GachaStatus GetTicketGachaStatus(int index)
        {
            if (index >= this.TicketGachaStatusList.Count)
            {
                return null;
            }
            return this.TicketGachaStatusList[index];
        }

        //ガチャを構成するスクリプトのIDリストを返す
        public List<int> GetScriptIDList()
        {
            var list = new List<int>();
            // Flattens the script objects of every pay gacha in order and keeps only script_id
            // strings that parse as int; the rest are skipped silently.
            foreach (var scriptIdString in this.payGachaSObjsList.SelectMany(socList => socList).Select(soc => soc.script_id))
            {
                int scriptId;
                if (int.TryParse(scriptIdString, out scriptId))
                {
                    list.Add(scriptId);
                }
            }
            return list;
        }

        /// <summary>
        /// 石獲得リクエスト.
        /// </summary>
        public void GetLackStone(System.Action callback)
        {
            Debug.Log.Debug(" ---------- GetLackStone ");

            // Used by CallGachaLot as the last step of a draw, so the stone count is fetched again
            // before the caller's callback runs.
            ApiManager.Instance.PurchaseGetstone(
                () =>
                {
                    Debug.Log.Debug(" ---------- reuturn ApiManager.Instance.PurchaseGetstone ");
                    callback();
                }
            );
        }

        /// <summary>
        /// チケット情報をIDで検索
        /// </summary>
        public bool HasTicketInfoByTicketId(int ticketItemId)
        {
            // Looks in the player's ticket list, not the ticketInfoList field; a null or empty
            // list means no ticket.
            var list = DataManager.PlayerData.GachaTicketInfoList;
            if (list == null || list.Count < 1)
            {
                return false;
            }
            return list.Any(info => (info.TicketItemId == ticketItemId));
        }

        /// <summary>
        /// チケット情報をIDでゲット）
        /// </summary>
        public TicketInfo GetTicketInfoByTicketId(int ticketItemId)
        {
            if (this.HasTicketInfoByTicketId(ticketItemId))
            {
                var list = DataManager.PlayerData.GachaTicketInfoList;
                // Only reached after HasTicketInfoByTicketId found a match, so First does not
                // throw here; a missing id returns null instead.
                return list.First(i => (i.TicketItemId == ticketItemId));
            }
            return null;
        }

        /// <summary>
        /// チケット情報を持っているかどうか.
        /// </summary>
        public bool HasAnyAvailableTicket()
        {
            // Returns true at the first ticket gacha whose ticket count covers its Cost1; for
            // example, 3 tickets against a Cost1 of 1 is true, while 0 tickets against a Cost1 of
            // 1 moves on to the next gacha.
            foreach(var gs in this.TicketGachaStatusList)
            	{
            		var ticket = this.GetTicketInfoByTicketId(gs.TicketItemId);
            		if (ticket == null) continue;
            	
            		if (ticket.TicketCount >= gs.Cost1)
            		{
            			return true;
            		}
            	}
            return false;
        }

        /// <summary>
        /// Character.masterから情報取得.
        /// </summary>
        [SerializeField]
        private List<MasterCharacter> avatar_characters;

        public List<MasterCharacter> AvatarCharacters
        {
            get
            {
                return this.avatar_characters;
            }
            set
            {
                this.avatar_characters = value;
            }
        }

        [SerializeField]
        private List<MasterAvatarChoices> avatar_choices;

        public List<MasterAvatarChoices> AvatarChoices
        {
            get
            {
                return this.avatar_choices;
            }
            set
            {
                this.avatar_choices = value;
            }
        }

        public void GetMasterAvatarList()
        {
            // Cross join of the three master tables that keeps a character for each avatar and
            // choice row pair matching its id; a character with no avatar or no choice row is left
            // out.
            var list = from MstCharacter in DataManager.MasterData.MasterCharacter
                       from MstAvatar in DataManager.MasterData.MasterAvatar
                       from MstAvatarChoices in DataManager.MasterData.MasterAvatarChoices
                       where (MstCharacter.Character_id == MstAvatar.Character_id) && (MstAvatarChoices.Avatar_id == MstAvatar.Avatar_id)
                       select MstCharacter;

            this.AvatarCharacters = new List<MasterCharacter>();
            this.AvatarsDictionary = new Dictionary<int, MasterCharacter>();
            foreach (MasterCharacter character in list)
            {
                this.AvatarCharacters.Add(character);
                // Dictionary.Add throws ArgumentException on a repeated Character_id, so each
                // character must match only one avatar and choice pair.
                this.AvatarsDictionary.Add(character.Character_id, character);
            }
            // Sorts ascending by the Sort value of each character's avatar; for example, avatars
            // with Sort 2 and 5 put the Sort 2 character first.
            this.AvatarCharacters.Sort(delegate (MasterCharacter a, MasterCharacter b) { return this.CharaDic.GetMstAvatarOnCharacterID(a.Character_id).Sort - this.CharaDic.GetMstAvatarOnCharacterID(b.Character_id).Sort; });

            // Stored here because IsCharacterOnPlayerAvatarList joins against this list.
            this.MstAvatarsList = DataManager.MasterData.MasterAvatar;
        }

        public MasterCharacter GetCharacterInfoOnID(int character_id)
        {
            // Needs GetMasterAvatarList to have filled AvatarsDictionary; an id that was not added
            // throws KeyNotFoundException.
            return this.AvatarsDictionary[character_id];
        }

        /// <summary>
        /// プレイヤー所持アバターリスト.
        /// </summary>
        [SerializeField]
        public List<AvatarInfo> AvatarInfoList = new List<AvatarInfo>();

        [SerializeField]
        private List<MasterAvatar> MstAvatarsList;
        /// <summary>
        /// Used to map between character ids and avatar ids and to read an avatar's Sort value.
        /// </summary>
        private CharacterInfoDictionary CharaDic = new CharacterInfoDictionary();

        [SerializeField]
        public Dictionary<int, MasterCharacter> AvatarsDictionary;

        public void GetPlayerAvatarList(System.Action callback)
        {
            ApiManager.Instance.GetAvatarList(
                () =>
                {
                    // Replaces the owned avatar list, then removes owned characters from
                    // AvatarCharacters, so it holds only characters the player does not have yet.
                    this.AvatarInfoList = DataManager.ResponseAvatarList.AvatarList;

                    for (int i = 0; i < this.AvatarInfoList.Count; i++)
                    {
                        for (int j = 0; j < this.AvatarCharacters.Count; j++)
                        {
                            // The break after a match removes at most one character per owned
                            // avatar, and ends the inner loop just after the list has changed.
                            if (this.AvatarCharacters[j].Character_id == this.CharaDic.GetCharacterIDOnAvatarID(this.AvatarInfoList[i].AvatarId))
                            {
                                this.AvatarCharacters.Remove(this.AvatarCharacters[j]);
                                break;
                            }
                        }
                    }

                    callback();
                }
            );
        }

        /// <summary>
        /// Avatar_choices.master より取得.
        /// </summary>
        public void GetMstAvatarChoices()
        {
            this.avatar_choices = DataManager.MasterData.MasterAvatarChoices;
        }

        public bool IsCharacterOnPlayerAvatarList(int character_id)
        {
            // Joins owned avatars to master avatars by Avatar_id, then tests whether any matched
            // avatar belongs to the given character.
            var Avatars = from Avatar in this.AvatarInfoList
                          from MstAvatar in this.MstAvatarsList
                          where Avatar.AvatarId == MstAvatar.Avatar_id && MstAvatar.Character_id == character_id
                          select MstAvatar.Character_id;

            if (Avatars.Count() == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 通常コマンドの　開放条件を満たしているか
        /// </summary>
        public bool IsInvitationJudgement(int character_id)
        {
            if (this.IsCharacterOnChoices(character_id))
            {
                return true;
            }
            return false;
        }

        public bool IsCharacterOnChoices(int character_id)
        {
            int avatar_id = this.CharaDic.GetAvatarIDOnCharacterID(character_id);
            int player_level = DataManager.PlayerData.PlayerInfo.Level;
            // True only when a choice row exists for the character's avatar at or below the
            // player's level; for example, a row at level 10 and a player at level 12 is true, at
            // level 9 false.
            var Avatars = from choice in this.avatar_choices
                          where (choice.Avatar_id == avatar_id && choice.Player_level <= player_level)
                          select choice.Avatar_id;
            if (Avatars.Count() == 0)
            {
                return false;
            }

            return true;
        }

        public int GetGirlInvitationLevel(int avatar_id)
        {
            // Reloads the choices from master data each time, then returns the level of the first
            // row for the avatar, or 0 if none matches.
            this.GetMstAvatarChoices();
            foreach (MasterAvatarChoices a in this.avatar_choices)
            {
                if (a.Avatar_id == avatar_id)
                {
                    return a.Player_level;
                }
            }
            return 0;
        }

        /// <summary>
        /// アテンドできる最大の人数.
        /// </summary>
        public int GetInvitationMaxAvatar()
        {
            // Grouping by Avatar_max then taking the largest key gives the highest Avatar_max in
            // the level table; Max throws InvalidOperationException if the table is empty.
            int max = (from pl in DataManager.MasterData.MasterPlayerLevel
                       group pl by pl.Avatar_max into level_group
                       select level_group.Key).Max();
            Valdezo.Debug.Log.Debug("<color=red>GetInvitationMaxAvatar : </color>" + max.ToString());
            return max;
        }

        /// <summary>
        /// 次にアテンドできる人数が増えるレベル（最大値）.
        /// </summary>
        public int GetInvitationNextLevel()
        {
            int player_level = DataManager.PlayerData.PlayerInfo.Level;
            int current_avatar_max = FindData.GetMasterPlayerLevel(player_level).Avatar_max;
            // Smallest level above the player's whose Avatar_max beats the current one; for
            // example, at level 5 with max 3 and rows 6→3, 8→4, 10→5 it gives 8, and with no such
            // row DefaultIfEmpty makes it 0.
            int next_level = (from pl in DataManager.MasterData.MasterPlayerLevel
                              where (pl.Player_level > player_level && pl.Avatar_max > current_avatar_max)
                              group pl by pl.Player_level into level_group
                              select level_group.Key).DefaultIfEmpty().Min();
            return next_level;
        }

        /// <summary>
        /// 次の増加する人数（最大値）.
        /// </summary>
        public int GetNextInvitationCount(int level)
        {
            // Returns the Avatar_max of the first row at exactly this level, or 0 when no row has
            // that level.
            var check_array = from pl in DataManager.MasterData.MasterPlayerLevel
                              where pl.Player_level == level
                              select pl.Avatar_max;
            return check_array.FirstOrDefault();
        }

        /// <summary>
        /// チュートリアル情報入手
        /// </summary>
        public void ExecTutorialGachaLots(System.Action Calllback)
        {
            ApiManager.Instance.TutorialGachalots(
                delegate () {
                    // With no cards and no costumes the handler returns early: the results stay as
                    // they were, the tutorial status is not sent and the callback does not run.
                    if (DataManager.ResponseTutorialGachalots.AddCardCount == 0 && DataManager.ResponseTutorialGachalots.AddCostumeCount == 0)
                    {
                        return;
                    }
                    this.GachaResultList = new List<GachaResult>();
                    foreach (CardInfo card in DataManager.ResponseTutorialGachalots.AddCardList)
                    {
                        GachaResult gacha = new GachaResult();
                        gacha.Category = 1;
                        gacha.MasterId = card.CardId;
                        this.GachaResultList.Add(gacha);
                    }
                    foreach (CostumeInfo costume in DataManager.ResponseTutorialGachalots.AddCostumeList)
                    {
                        GachaResult gacha = new GachaResult();
                        gacha.Category = 2;
                        gacha.MasterId = costume.CostumeId;
                        this.GachaResultList.Add(gacha);
                    }
                    //チュートリアルの情報更新
                    RequestTutorialSetstatus reqTS = new RequestTutorialSetstatus();
                    reqTS.Status = 6600;
                    // Only after the server accepts the tutorial status is the local tutorial
                    // state advanced and saved, and then the callback runs.
                    ApiManager.Instance.TutorialSetstatus(reqTS, () =>
                    {
                        DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialCenterGirl;
                        UserPreferenceUtility.Save(DataManager.UserPreference);
                        Calllback();
                    });
                    Debug.Log.Debug("- Tutorial Gacha Lots Success -");
                }
            );
        }

        public bool IsInviteFull;
        public string InvitePlayerAvatarID = string.Empty;
        public bool IsTutorial;

        //画面遷移用
        public class ScriptObjectClass
        {
            /// <summary>
            /// Filled by GetScriptObjects from one GachaStatus at one script index, with the ids
            /// turned to strings; GetScriptIDList parses script_id back into an int.
            /// </summary>
            public int gacha_id;
            public string script_id = string.Empty;
            public string series_image = string.Empty;
            public string costumeSpDescription = string.Empty;
            public int costumeSpType;
            public int costumeSpResouceId;
            public string backgroundFileName = string.Empty;
            public int dailyCost;
            public bool dailyOpenFlag;
        }
    }//end class
}
