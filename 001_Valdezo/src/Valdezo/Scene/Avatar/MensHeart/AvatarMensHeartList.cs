/*
 * At Awake, collects every MensHeartIcon found among the grid's children. SetUp then walks one of
 * two player data lists: level-up materials normally, or costume limit materials when
 * isMiracleSence is true. For each entry it finds the first collected icon with a matching
 * category and rarity, then sets its held count and click delegate. Icons with no matching entry
 * keep their previous count and delegate. Awake must therefore have run before SetUp.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

//--- アバター・MensHeartリスト用スクリプト。
namespace Valdezo.Scene.Avatar.MensHeart
{
    public sealed class AvatarMensHeartList : MonoBehaviour
    {
        #region SerializeField
        /// <summary>
        /// Only children carrying a MensHeartIcon are used.
        /// </summary>
        [SerializeField] UIGrid grid;  //表示したいアイコンを登録したグリッド。
        #endregion

        //--- 引数によってレアリティのとれるアイコンを入れてる。
        private List<MensHeartIcon> containerList = new List<MensHeartIcon>();


        //--- OK.
        private bool Valid()
        {
            // Only logs in the editor. Awake still dereferences grid without a null check.
            if (grid == null)
            {
                Valdezo.Debug.Log.Error("grid is not set.");
                return false;
            }  

            return true;
        }
        
        //--- インスペクターで値が変更された時に呼ばれる。
        private void OnValidate()
        {
            if (!Application.isPlaying)
            {
                if (NGUITools.GetActive(this))  //アクティブかチェック。
                {
                    Valid();
                }
            }
        }

        //--- MensHeartIconをリストにつめる。
        private void Awake()
        {
            // Only the child list returned by the grid is inspected. Objects without a
            // MensHeartIcon are skipped at the next step.
            var list = grid.GetChildList();
            foreach (var child in list)
            {
                var container = child.GetComponent<MensHeartIcon>();
                if (container != null)
                {
                    containerList.Add(container);
                }   
            }
        }

        //--- 所持数とタップ時の処理をアイコンに設定する。
        public void SetUp(MensHeartIcon.MensHeartOnClilckDelegate clickDelegate = null, bool isMiracleSence = false)
        {
            // False reads the level-up material list; true reads the costume limit material list.
            // Both branches apply identical per-entry logic.
            if (!isMiracleSence)  //通常時。
            {
                foreach (var item in Valdezo.Data.DataManager.PlayerData.AvatarLevelupMaterialList)
                {
                    // Category and rarity are stored as ints in player data and converted to enums
                    // before matching.
                    var targetIcon = FindMensHeartIcon(LevelUpMaterialConverter.ConvertIntToLevelUpMaterialCategory(item.AvatarLevelupMaterialInfo.Category), LevelUpMaterialConverter.ConvertIntToLevelUpMaterialRarity(item.AvatarLevelupMaterialInfo.Rarity));
                    if (targetIcon == null)
                    {
                        // Entries with no matching icon are logged and skipped; the remaining
                        // entries are still processed.
                        Valdezo.Debug.Log.Error("icon is not find.");
                        continue;
                    }

                    var amount = item.Count;
                    // Negative counts are shown as zero, e.g. -3 displays as 0.
                    if (amount < 0)
                    {
                        amount = 0;
                    }

                    // Each setter re-renders the icon.
                    targetIcon.HaveNumber = amount;
                    // Passing a null delegate disables the icon's collider through the
                    // MensHeartClick setter.
                    targetIcon.MensHeartOnClick = clickDelegate;
                }
            }
            else  //奇跡時。
            {
                foreach (var item in Valdezo.Data.DataManager.PlayerData.CostumeLimitMaterialList)
                {
                    // Same lookup as above, but category and rarity come from the costume limit
                    // master data.
                    var targetIcon = FindMensHeartIcon(LevelUpMaterialConverter.ConvertIntToLevelUpMaterialCategory(item.MasterCostumeLimitMaterial.Category), LevelUpMaterialConverter.ConvertIntToLevelUpMaterialRarity(item.MasterCostumeLimitMaterial.Rarity));
                    if (targetIcon == null)
                    {
                        Valdezo.Debug.Log.Error("icon is not find.");
                        continue;
                    }

                    var amount = item.Count;
                    if (amount < 0)
                    {
                        amount = 0;
                    }

                    targetIcon.HaveNumber = amount;
                    targetIcon.MensHeartOnClick = clickDelegate;
                }
            }
        }

        private MensHeartIcon FindMensHeartIcon(LevelUpMaterialCategory category, LevelUpMaterialRarity rarity)
        {
            // List.Find returns the first match or null. If two icons share a category and rarity,
            // only the first is ever updated.
            MensHeartIcon container = containerList.Find(x => x.Category == category && x.Rarity == rarity);
            return container;
        }
    }
}
