/*
 * Keeps a map from costume id to a costume-skill asset name part, filled once from a downloaded
 * CSV and shared through one lazily created instance. Lookups go by costume id, or by player
 * costume id through the player's owned costumes, and return an empty string when nothing matches.
 * Initialize empties the map so the next load downloads the CSV again.
 */
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Collections.Generic;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
    public class CostumeSkillAssetBundleInfomationLoader
    {
        /// <summary>
        /// Keys are costume ids from CSV column 0, and values are the name parts from column 1.
        /// </summary>
        Dictionary<int, string> costumeSkillAssetInfomationDictionary_ = new Dictionary<int, string>();

        static CostumeSkillAssetBundleInfomationLoader instance_;
        public static CostumeSkillAssetBundleInfomationLoader Instance
        {
            get{
                if (instance_ == null)
                    instance_ = new CostumeSkillAssetBundleInfomationLoader();
                return instance_;
            }                
        }

        public string GetCostumeSkillAssetNamePart(int id)
        {
            if (costumeSkillAssetInfomationDictionary_.ContainsKey(id))
                return costumeSkillAssetInfomationDictionary_[id];
            else
            {
                Debug.Log.DebugAO("not found costumeSkill Id: " + id);
                return string.Empty;
            }             
        }

        /// <summary>
        /// Finds the owned costume with this player costume id, then looks up its master costume
        /// id. An unknown player costume and a costume with no entry both give an empty string.
        /// </summary>
        public string GetCostumeSkillAssetNamePart(string playerCostumeId)
        {
            var result = DataManager.PlayerData.CostumeList.Find(x => x.CostumeInfo.PlayerCostumeId == playerCostumeId);

            if (result != null && costumeSkillAssetInfomationDictionary_.ContainsKey(result.MasterCostume.Costume_id))
                return costumeSkillAssetInfomationDictionary_[result.MasterCostume.Costume_id];
            else
            {
                Debug.Log.DebugAO("not found costumeSkill playerId: " + playerCostumeId);
                return string.Empty;
            }
        }

        public void Initialize()
        {
            costumeSkillAssetInfomationDictionary_.Clear();
        }

        public void LoadCostumeSkillFacialInfomation(Action onLoadEnd)
        {
			// A non-empty map counts as already loaded, so the callback runs at once. An empty CSV
			// leaves the map empty, and the next call downloads again.
			if(costumeSkillAssetInfomationDictionary_.Count > 0)
			{
				if(onLoadEnd != null)
				{
					onLoadEnd();
				}
				return;
			}
			
			costumeSkillAssetInfomationDictionary_.Clear();
			
            Singleton<AssetDownloadManager>.Instance.GetCSVFile((byte[] x)=>
            {
				var csv = ConvertUtility.ConvertByteToStringEncode(x);
                var csvList = CsvUtility.CsvToList(csv);
                foreach (var rowList in csvList)
                {
                    try {
                        // A first cell that is not an integer, or an id already present, throws
                        // here. The exception is logged and only that row is skipped.
                        int key = Int32.Parse(rowList[0]);
                        costumeSkillAssetInfomationDictionary_.Add(key, rowList[1]);
                    }catch(Exception e)
                    {
                        Debug.Log.Exception(e);
                    }
                }
                if(onLoadEnd != null)
                    onLoadEnd();
                
            }, ()=>
            {
                if (onLoadEnd != null)
                    onLoadEnd();
            }, CSVFormat.CostumeSkillFacial, string.Empty, 0);            
        }

    }
}
