/*
 * Holds one model information record per avatar ID, built from CSV rows that AssetDownloadManager
 * fetches. Callers run LoadAvatarIdModelInfomationList first, then look records up by ID or
 * enumerate them all. A lookup made before the load has filled the dictionary finds nothing and
 * returns null.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.Data.AvatarIdCharacterModelInfomationData
{
    /// <summary>
    /// アバターIDごとのモデル情報 (CharacterModelInfomationList.csv, one row an avatar).
    /// </summary>
    public class AvatarModelInfomations
    {
        private static AvatarModelInfomations instance_;

        /// <summary>
        /// Keyed by avatarId_. If the CSV repeats an ID, the indexer assignment keeps the record
        /// from the later row.
        /// </summary>
        private Dictionary<int, AvatarIdCharacterModelInfomation> infomationDictionary_ = new Dictionary<int, AvatarIdCharacterModelInfomation>();

        public static AvatarModelInfomations Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new AvatarModelInfomations();
                }
                return instance_;
            }
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public void LoadAvatarIdModelInfomationList(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    // Clearing first makes a reload replace the old entries instead of merging
                    // with them.
                    infomationDictionary_.Clear();
                    foreach (string[] row in rows)
                    {
                        AvatarIdCharacterModelInfomation infomation = AvatarIdCharacterModelInfomation.CreateFromCSVColumn(row);
                        infomationDictionary_[infomation.avatarId_] = infomation;
                    }
                },
                endAction,
                CSVFormat.CharacterModelInfomationList);
        }

        /// <summary>null when the avatar is not in the list.</summary>
        public AvatarIdCharacterModelInfomation GetCharacterModelInfomation(int avatarId)
        {
            AvatarIdCharacterModelInfomation infomation;
            if (!infomationDictionary_.TryGetValue(avatarId, out infomation))
            {
                // On a miss, TryGetValue leaves infomation at its default, so the error is logged
                // and null is returned.
                Debug.Log.Error("No model infomation for avatar " + avatarId);
            }
            return infomation;
        }

        /// <summary>
        /// Returning the dictionary's struct enumerator lets foreach run over the instance
        /// directly. Changing the dictionary during such a loop, for example by reloading, makes
        /// the enumerator throw.
        /// </summary>
        public Dictionary<int, AvatarIdCharacterModelInfomation>.Enumerator GetEnumerator()
        {
            return infomationDictionary_.GetEnumerator();
        }
    }
}
