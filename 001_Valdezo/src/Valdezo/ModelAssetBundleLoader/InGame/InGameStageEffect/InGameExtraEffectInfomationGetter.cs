/*
 * Holds a process-wide map from stage asset name to the name of that stage's extra effect, filled
 * from a downloaded CSV. InGameExtraEffectLoader looks names up here, and until
 * LoadExtraEffectInfo has filled the map every lookup returns empty, so no extra effect is loaded.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame.InGameStageEffect
{
    /// <summary>
    /// ステージ追加エフェクト情報.
    /// Read from ExtraEffectInfomation.csv, one row a stage: stage asset name, effect asset name.
    /// </summary>
    public class InGameExtraEffectInfomationGetter
    {
        private static InGameExtraEffectInfomationGetter instance_;

        private Dictionary<string, string> effectDictionary_ = new Dictionary<string, string>();

        public static InGameExtraEffectInfomationGetter Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new InGameExtraEffectInfomationGetter();
                }
                return instance_;
            }
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public void LoadExtraEffectInfo(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    // Cleared only in the row callback, so a failed download leaves the earlier
                    // map in place.
                    effectDictionary_.Clear();
                    foreach (string[] row in rows)
                    {
                        if (row.Length >= 2)
                        {
                            // Rows shorter than two columns are ignored, a repeated stage name
                            // keeps its last effect, and extra columns are unused.
                            effectDictionary_[row[0]] = row[1];
                        }
                    }
                },
                endAction,
                CSVFormat.ExtraEffectInfomation);
        }

        /// <summary>ステージの追加エフェクト名 (none: empty).</summary>
        public string GetExtraEffectName(string stageAssetName)
        {
            string effectName;
            // Keys match case-sensitively under the default string comparer; a null name returns
            // empty instead of reaching TryGetValue, which would throw.
            return stageAssetName != null && effectDictionary_.TryGetValue(stageAssetName, out effectName) ? effectName : string.Empty;
        }
    }
}
