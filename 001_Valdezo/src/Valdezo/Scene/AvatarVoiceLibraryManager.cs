/*
 * Grants avatar voices into the player's voice library by comparing master library entries with
 * the voices the player already holds, then reporting the missing ones to the server. Static
 * tables group script IDs by how they unlock: days since the avatar was obtained, avatar level
 * bands, visiting the detail screen and finishing a dress-up. Every entry point builds
 * NotRegistData rows for script and avatar pairs that are not yet held. The shared
 * SaveVoiceLibrary groups those rows per avatar into one VoiceNoticeavatarlist request, or calls
 * the end callback at once when nothing is left to send. Coroutine wrappers wait for that callback
 * one frame at a time.
 */
using Valdezo.Avatar;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene
{
    /// <summary>
    /// Has no per-instance fields; every rule lives in the static script ID tables and in the
    /// player and master data read through DataManager.
    /// </summary>
    public class AvatarVoiceLibraryManager : MonoBehaviour
    {
        /// <summary>
        /// ボイスライブラリに未登録のスクリプトID、アバターID、プレイヤーアバターID
        /// </summary>
        private class NotRegistData
        {
            /// <summary>
            /// One script and avatar pair still missing from the library, together with the player
            /// avatar ID the request needs.
            /// </summary>
            public NotRegistData(int scriptId, int avatarId, string playerAvatarId)
            {
                this.scriptId = scriptId;
                this.avatarId = avatarId;
                this.playerAvatarId = playerAvatarId;
            }

            /// <summary>
            /// Set only by the constructor, so a row cannot change after it is queued.
            /// </summary>
            public int scriptId { get; private set; }
            public int avatarId { get; private set; }
            public string playerAvatarId { get; private set; }
        }

        /// <summary>
        /// アバター取得からの日数により取得できるアバターIDとスクリプトID
        /// </summary>
        private static readonly Dictionary<int, int> ids1 = new Dictionary<int, int>()
        {
            { AvatarBehaviourConst.Script_14,1 },
            { AvatarBehaviourConst.Script_15,2},
            { AvatarBehaviourConst.Script_16,3 },
            { AvatarBehaviourConst.Script_17,4 },
            { AvatarBehaviourConst.Script_18,5 },
            { AvatarBehaviourConst.Script_19,6},
            { AvatarBehaviourConst.Script_20,7},
            { AvatarBehaviourConst.Script_21,14},
            { AvatarBehaviourConst.Script_22,30},
            { AvatarBehaviourConst.Script_23,90},
            { AvatarBehaviourConst.Script_24,365}
        };

        /// <summary>
        /// 本から生み出されたアバターが読書するとボイスを取得できるボイスリスト
        /// </summary>
        public static readonly int[] ReadGetIds = {
            AvatarBehaviourConst.Script_30,
            AvatarBehaviourConst.Script_31,
            AvatarBehaviourConst.Script_32,
            AvatarBehaviourConst.Script_33,
            AvatarBehaviourConst.Script_34,
            AvatarBehaviourConst.Script_35,
            AvatarBehaviourConst.Script_36,
            AvatarBehaviourConst.Script_37,
        };

        /// <summary>
        /// デフォルトアバターレベル21以降で取得できるボイスリスト
        /// </summary>
        private static readonly int[] ids2 = new int[3] { AvatarBehaviourConst.Script_38, AvatarBehaviourConst.Script_39, AvatarBehaviourConst.Script_40 };

        /// <summary>
        /// デフォルトアバターレベル41以降で取得できるボイスリスト
        /// </summary>
        private static readonly int[] ids3 = new int[3] { AvatarBehaviourConst.Script_42, AvatarBehaviourConst.Script_43, AvatarBehaviourConst.Script_44 };

        /// <summary>
        /// デフォルトアバターレベル61以降で取得できるボイスリスト
        /// </summary>
        private static readonly int[] ids4 = new int[3] { AvatarBehaviourConst.Script_46, AvatarBehaviourConst.Script_47, AvatarBehaviourConst.Script_48 };

        /// <summary>
        /// デフォルトアバターレベル81以降で取得できるボイスリスト
        /// </summary>
        private static readonly int[] ids5 = new int[3] { AvatarBehaviourConst.Script_50, AvatarBehaviourConst.Script_51, AvatarBehaviourConst.Script_52 };

        /// <summary>
        /// 新バトル開始以降のレベル帯アップで取得できるボイスリスト
        /// </summary>        
        private static readonly int[] ids6 = new int[16]{ 
            AvatarBehaviourConst.Script_105,
            AvatarBehaviourConst.Script_106, 
            AvatarBehaviourConst.Script_107,
            AvatarBehaviourConst.Script_108,
            AvatarBehaviourConst.Script_109,
            AvatarBehaviourConst.Script_110,
            AvatarBehaviourConst.Script_111,
            AvatarBehaviourConst.Script_112,
            AvatarBehaviourConst.Script_113,
            AvatarBehaviourConst.Script_114,
            AvatarBehaviourConst.Script_115,
            AvatarBehaviourConst.Script_116,
            AvatarBehaviourConst.Script_121,
            AvatarBehaviourConst.Script_122,
            AvatarBehaviourConst.Script_123,
            AvatarBehaviourConst.Script_124
        };

        /// <summary>
        /// アバター詳細画面訪問で取得できるボイス（読む）
        /// </summary>
        private static readonly int[] ids7 = new int[1] { AvatarBehaviourConst.Script_151 };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（話そう）
        /// </summary>
        private static readonly int[] ids8 = new int[3] { AvatarBehaviourConst.Script_154, AvatarBehaviourConst.Script_155, AvatarBehaviourConst.Script_156 };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（謎を解く）
        /// </summary>
        private static readonly int[] ids9 = new int[3] { AvatarBehaviourConst.Script_157, AvatarBehaviourConst.Script_158, AvatarBehaviourConst.Script_159 };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（見る）
        /// </summary>
        private static readonly int[] ids10 = new int[6] { 
            AvatarBehaviourConst.Script_178,
            AvatarBehaviourConst.Script_179,
            AvatarBehaviourConst.Script_180,
            AvatarBehaviourConst.Script_181,
            AvatarBehaviourConst.Script_182,
            AvatarBehaviourConst.Script_183 
        };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（依頼する）
        /// </summary>
        private static readonly int[] ids11 = new int[2] { 
            AvatarBehaviourConst.Script_184,  
            AvatarBehaviourConst.Script_185 
        };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（招く）
        /// </summary>
        private static readonly int[] ids12 = new int[2] { 
            AvatarBehaviourConst.Script_186,
            AvatarBehaviourConst.Script_187 
        };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（遊ぶ）
        /// </summary>
        private static readonly int[] ids13 = new int[2] { 
            AvatarBehaviourConst.Script_188,  
            AvatarBehaviourConst.Script_189 
        };

        /// <summary>
        /// 新バトル開始以降のレベルアップで取得できるボイスリスト（約束する）
        /// </summary>
        private static readonly int[] ids14 = new int[2] { 
            AvatarBehaviourConst.Script_190,  
            AvatarBehaviourConst.Script_191 
        };

        /// <summary>
        /// 着せ替え完了画面訪問で取得できるボイス（みんなで選んだアバター着ました）
        /// </summary>
        private static readonly int[] ids15 = new int[1] { AvatarBehaviourConst.Script_208 };

        /// <summary>
        /// 招待キャラがレベル１から取得できるボイスリスト
        /// </summary>
        private static readonly int[] ids16 = new int[]{ 
            AvatarBehaviourConst.Script_264,
            AvatarBehaviourConst.Script_265,
            AvatarBehaviourConst.Script_266
        };

        /// <summary>
        /// ボイスライブラリの差分データ(ScriptId,AvatarId)があるならボイスを取得する
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="avatarId"></param>
        public void CheckAndSaveVoiceLibrary(int scriptId, int avatarId,string playerAvatarId,Action apiEndCallback)
        {
            // Pairs already held skip the request and run the callback at once. A pair with no
            // master entry counts as not held, but SaveVoiceLibrary then drops it and runs the
            // callback without an API call.
            if (!IsAllreadyGeted(scriptId, avatarId))
            {
                SaveVoiceLibrary(new NotRegistData(scriptId, avatarId, playerAvatarId), apiEndCallback);
            }
            else
            {
                if (apiEndCallback != null)
                {
                    apiEndCallback.Invoke();
                }
            }
        }

        /// <summary>
        /// 現在再生の予約を取得して、ボイスライブラリに保存する
        /// </summary>
        /// <param name="data"></param>
        private void SaveVoiceLibrary(NotRegistData data, Action apiEndCallback)
        {
            // Wraps the single row in a list so one-off grants share the grouping and request path
            // used by bulk saves.
            List<NotRegistData> datas = new List<NotRegistData>();
            datas.Add(data);
            SaveVoiceLibrary(datas, apiEndCallback);
        }

        /// <summary>
        /// 現在再生の予約を取得して、ボイスライブラリに保存する
        /// </summary>
        /// <param name="datas"></param>
        private void SaveVoiceLibrary(List<NotRegistData> datas, Action apiEndCallback)
        {
            // Rows are grouped per avatar: each avatar gets one notice entry, and its voice list
            // holds master Avatar_library_id values, not script IDs.
            List<AvatarVoiceNoticeInfo> avatarVoiceNoticeInfoList = new List<AvatarVoiceNoticeInfo>();

            foreach (NotRegistData row in datas)
            {
                // Null rows and pairs with no master library entry are skipped without an error.
                if (row == null)
                {
                    continue;
                }
                var findMaster = GetMasterAvatarLibrary(row.scriptId, row.avatarId);
                if (findMaster == null)
                {
                    continue;
                }

                // For example, rows (script A, avatar 5), (script B, avatar 5) and (script C,
                // avatar 7) give two entries: avatar 5 with two library IDs and avatar 7 with one.
                // The PlayerAvatarId stored is the one from the first row seen for that avatar.
                AvatarVoiceNoticeInfo avatarVoiceNoticeInfo = avatarVoiceNoticeInfoList.Find(obj => obj.AvatarId == row.avatarId);
                if (avatarVoiceNoticeInfo == null)
                {
                    avatarVoiceNoticeInfo = new AvatarVoiceNoticeInfo();
                    avatarVoiceNoticeInfo.PlayerAvatarId = row.playerAvatarId;
                    avatarVoiceNoticeInfo.AvatarId = row.avatarId;
                    avatarVoiceNoticeInfo.VoiceNoList = new List<int>();
                    avatarVoiceNoticeInfoList.Add(avatarVoiceNoticeInfo);
                }
                avatarVoiceNoticeInfo.VoiceNoList.Add(findMaster.Avatar_library_id);
            }

            // The callback goes to ApiManager only when something is sent. With nothing to send it
            // runs synchronously here, before this method returns.
            if(avatarVoiceNoticeInfoList.Count > 0 )
            {
                var req = new RequestVoiceNoticeavatarlist();
                req.AvatarVoiceNoticeList = avatarVoiceNoticeInfoList;
                // APIの呼び出し
                ApiManager.Instance.VoiceNoticeavatarlist(req, apiEndCallback);
            }
            else
            {
                if (apiEndCallback != null)
                {
                    apiEndCallback.Invoke();
                }
            }
        }

        /// <summary>
        /// マスターとプレイヤーデータを比較して、差分データを検索する
        /// </summary>
        private List<NotRegistData> SearchNotRegistVoiceSaveData()
        {
            // Builds the missing list for every owned avatar from two sources: level-band and
            // elapsed-day script IDs, and master library rows whose local behaviour flag lists the
            // avatar.
            List<NotRegistData> notRegistDataList = new List<NotRegistData>();
            foreach (PlayerAvatarInfo playerAvatarInfo in DataManager.PlayerData.AvatarList)
            {
                // The master avatar ID keys the library lookups, while the player avatar ID goes
                // into the request.
                int targetAvatarId = playerAvatarInfo.MasterAvatar.Avatar_id;
                string playerAvatarId = playerAvatarInfo.AvatarInfo.PlayerAvatarId;
                List<int> commonScriptIds = new List<int>();
                // Level bands use this avatar's own level. The elapsed-day list comes back already
                // limited to scripts not held.
                commonScriptIds.AddRange(GetLevelIdList(playerAvatarInfo.AvatarInfo.Level));
                commonScriptIds.AddRange(GetAvatarGetedAfterCheckIdList(playerAvatarInfo.MasterAvatar.Avatar_id));
                foreach (int scriptId in commonScriptIds)
                {
                    // Each candidate script is kept only if this avatar does not hold it yet.
                    if (!IsAllreadyGeted(scriptId, targetAvatarId))
                    {
                        notRegistDataList.Add(new NotRegistData(scriptId, targetAvatarId,playerAvatarId));
                    }
                }

                // Scans every master library row for this avatar. Only scripts that are not held
                // and whose local flag lists this avatar are added, and the Find stops a second
                // row for a pair that was already added above.
                List<MasterAvatarLibrary> masterList = DataManager.MasterData.MasterAvatarLibrary.FindAll(
                    obj => obj.Avatar_id == targetAvatarId);
                foreach (MasterAvatarLibrary master in masterList)
                {
                    if (!IsAllreadyGeted(master.Script_id, targetAvatarId))
                    {
                        if (IsExistLocalFlag(master.Script_id, targetAvatarId))
                        {
                            NotRegistData exist = notRegistDataList.Find(obj => obj.avatarId == targetAvatarId && obj.scriptId == master.Script_id);
                            if (exist == null)
                            {
                                notRegistDataList.Add(new NotRegistData(master.Script_id, targetAvatarId, playerAvatarId));
                            }
                        }
                    }
                }
            }

            // A pair with no master entry can appear here, because IsAllreadyGeted reports false
            // for it; SaveVoiceLibrary later drops such rows.
            return notRegistDataList;
        }

        /// <summary>
        /// ボイスライブラリの差分データを取得して保存する
        /// </summary>
        public void SearchAndSaveDiffData(Action endCallback)
        {
            // The search and the save run back to back in the same call, and the API result
            // arrives through endCallback.
            List<NotRegistData> datas = SearchNotRegistVoiceSaveData();
            SaveVoiceLibrary(datas, endCallback);
        }

        /// <summary>
        /// ボイスライブラリの差分データを取得して保存する
        /// </summary>
        public IEnumerator SearchAndSaveDiffDataCoroutine()
        {
            // The callback sets the flag. The do-while yields at least one frame even when nothing
            // was sent and the callback already ran synchronously, and the coroutine ends only
            // after the callback has run.
            var isApiEnd = false;
            SearchAndSaveDiffData(()=>
            {
                isApiEnd = true;
            });
            do
            {
                yield return null;
            } while (!isApiEnd);
        }

        /// <summary>
        /// アバターボイス要素が取得済みか判定する
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="avatarId"></param>
        /// <returns></returns>
        private bool IsAllreadyGeted(int scriptId, int avatarId)
        {
            // A pair counts as held when the player's voice list has an entry for this avatar
            // whose VoiceNoList contains the master row's Avatar_library_id. Without a master row
            // the answer is false.
            var findMaster = GetMasterAvatarLibrary(scriptId, avatarId);
            if (findMaster == null)
            {
                return false;
            }

            var findVoice = DataManager.PlayerData.AvatarVoiceList.Find(
                obj => obj.AvatarVoiceInfo.AvatarId == avatarId &&
                    obj.AvatarVoiceInfo.VoiceNoList.Contains(findMaster.Avatar_library_id));

            if (findVoice == null)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// ローカルフラグの判定
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="avatarId"></param>
        /// <returns></returns>
        private bool IsExistLocalFlag(int scriptId, int avatarId)
        {
            // Only the first flag entry with this script ID is checked. The result is true only
            // when its IdList is non-null and contains the avatar ID.
            var flag = DataManager.UserPreference.AvatarBehaviourFlagDataList.Find(obj=>
            obj.ScriptId == scriptId);
            if (flag == null)
            {
                return false;
            }
            if (flag.IdList == null)
            {
                return false;
            }
            if (!flag.IdList.Contains(avatarId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 該当する挙動ボイス保存情報の必要要素がそろうか判定する
        /// 保持しているならボイス取得を行う（モーション実行のあとに実行し、Singleton<AvatarManager>.Instance.IsPlayingAvatarBehaviourPlayManager()でチェック）
        /// </summary>
        public void CheckAndSaveMotionExecuteVoiceLibrary(int scriptId, int avatarId, Action apiEndCallback)
        {
            // Returns through the callback without a request when there is no master row, when the
            // voice is already held, or when the player does not own the avatar.
            var findMaster = GetMasterAvatarLibrary(scriptId, avatarId);

            if(findMaster == null || IsAllreadyGeted(scriptId, avatarId))
            {
                if(apiEndCallback != null)
                {
                    apiEndCallback.Invoke();
                }
                return;
            }

            // The owned avatar is found by AvatarInfo.AvatarId to supply the PlayerAvatarId the
            // request needs.
            PlayerAvatarInfo find = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.AvatarId == avatarId);
            if (find == null)
            {
                if (apiEndCallback != null)
                {
                    apiEndCallback.Invoke();
                }
                return;
            }

            SaveVoiceLibrary(new NotRegistData(scriptId, avatarId, find.AvatarInfo.PlayerAvatarId), apiEndCallback);
        }

        /// <summary>
        /// マスターデータから該当するVoice情報を取得
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="avatarId"></param>
        /// <returns></returns>
        private MasterAvatarLibrary GetMasterAvatarLibrary(int scriptId, int avatarId)
        {
            // Returns the first master row matching both avatar ID and script ID, or null when
            // none does.
            return DataManager.MasterData.MasterAvatarLibrary.Find(
                    obj => obj.Avatar_id == avatarId && obj.Script_id == scriptId);
        }

        /// <summary>
        /// デフォルトアバターのレベルにより取得できるIDリストを返す
        /// </summary>
        /// <param name="targetAvatarLevel"></param>
        /// <returns></returns>
        private List<int> GetLevelIdList(int targetAvatarLevel)
        {
            // Level bands are cumulative: each threshold reached adds its arrays on top of the
            // lower ones. Level 45 yields ids16, ids2, ids6, ids8, ids10, ids3, ids9 and ids11, 39
            // IDs in all. Level 100 yields 51 IDs, and a level below 1 yields an empty list.
            List<int[]> allLevelIds = new List<int[]>();

            //招待キャラ
            if (targetAvatarLevel >= 1)
            {
                // Any level of 1 or above gets ids16.
                allLevelIds.Add(ids16);
            }

            //ミカラ他
            if (targetAvatarLevel >= 21)
            {
                // Level 21 and above adds ids2, ids6, ids8 and ids10.
                allLevelIds.Add(ids2);
                allLevelIds.Add(ids6);
                allLevelIds.Add(ids8);
                allLevelIds.Add(ids10);
            }
            // Level 41 and above adds ids3, ids9 and ids11.
            if (targetAvatarLevel >= 41)
            {
                allLevelIds.Add(ids3);
                allLevelIds.Add(ids9);
                allLevelIds.Add(ids11);
            }
            // Level 61 and above adds ids4 and ids12.
            if (targetAvatarLevel >= 61)
            {
                allLevelIds.Add(ids4);
                allLevelIds.Add(ids12);
            }
            // Level 81 and above adds ids5 and ids13.
            if (targetAvatarLevel >= 81)
            {
                allLevelIds.Add(ids5);
                allLevelIds.Add(ids13);
            }
            // ids14 needs level 100 or higher.
            if (targetAvatarLevel >= 100)
            {
                allLevelIds.Add(ids14);
            }

            // Flattened into one list in the order the arrays were added.
            List<int> allLevelIdList = new List<int>();
            foreach (int[] ids in allLevelIds)
            {
                foreach (int id in ids)
                {
                    allLevelIdList.Add(id);
                }
            }

            return allLevelIdList;
        }

        /// <summary>
        /// アバター入手からの日数により取得できるIDリストを返す
        /// </summary>
        /// <param name="targetAvatarId"></param>
        /// <returns></returns>
        private List<int> GetAvatarGetedAfterCheckIdList(int targetAvatarId)
        {
            List<int> allGetedIdList = new List<int>();

            // Uses the shared ConditionGetAvatarElapsedDate instance. After Judge passes for this
            // avatar, its AvatarId must be nonzero, and its ElapsedDate is then compared with each
            // ids1 value.
            var condition = ConditionBase<ConditionGetAvatarElapsedDate>.Instance;
            if (condition.Judge(targetAvatarId))
            {
                if (condition.AvatarId != 0)
                {
                    // Keys already held are skipped. The rest qualify once their day count is at
                    // most ElapsedDate: with ElapsedDate 10, Script_14 through Script_20 (1 to 7
                    // days) are added, but Script_21 (14 days) is not.
                    foreach (KeyValuePair<int, int> row in ids1)
                    {
                        if (!IsAllreadyGeted(row.Key, targetAvatarId))
                        {
                            if (row.Value <= condition.ElapsedDate)
                            {
                                allGetedIdList.Add(row.Key);
                            }
                        }
                    }
                }
            }

            return allGetedIdList;
        }

        public IEnumerator AvatarDetailVisit(int targetAvatarId,string targetPlayerAvatarId)
        {
            // Only the ids7 detail-visit script is checked, and only for the avatar passed in.
            int[] targetScripts = ids7;
            List<NotRegistData> datas = new List<NotRegistData>();
            foreach (int row in targetScripts)
            {
                if (!IsAllreadyGeted(row, targetAvatarId))
                {
                    datas.Add(new NotRegistData(row, targetAvatarId, targetPlayerAvatarId));
                }
            }
            var isEnded = false;
            // Even with an empty list SaveVoiceLibrary runs the callback, so the loop ends after
            // one frame; otherwise it waits for the API callback.
            SaveVoiceLibrary(datas, () =>
            {
                isEnded = true;
            });
            do
            {
                yield return null;
            } while (!isEnded);
        }

        public IEnumerator AvatarDressUped(int targetAvatarId, string targetPlayerAvatarId)
        {
            // Same flow as AvatarDetailVisit, using the ids15 dress-up script instead.
            int[] targetScripts = ids15;
            List<NotRegistData> datas = new List<NotRegistData>();
            foreach (int row in targetScripts)
            {
                if (!IsAllreadyGeted(row, targetAvatarId))
                {
                    datas.Add(new NotRegistData(row, targetAvatarId, targetPlayerAvatarId));
                }
            }
            var isEnded = false;
            // Yields at least one frame, then keeps waiting until the save callback sets isEnded.
            SaveVoiceLibrary(datas, () =>
            {
                isEnded = true;
            });
            do
            {
                yield return null;
            } while (!isEnded);
        }

    }
}
