/*
 * Lists the player's limit materials whose count is above zero. On activation, one icon per
 * material is cloned from iconPrefab_ under grid_, set up as a miracle sense icon with its master
 * category, rarity and count. The grid is then repositioned. The empty label shows when no
 * material qualifies. The clones are kept in iconList_ and destroyed on deactivation, so each
 * activation builds the grid afresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// The miracle sense materials (the costume limit materials) the player owns, one icon each.
    /// </summary>
    public class CostumeMiracleSenceListDisplay : CostumeDisplayBase
    {
        [SerializeField]
        private UIGrid grid_;

        [SerializeField]
        private MensHeartIcon iconPrefab_;

        [SerializeField]
        private GameObject noMaterialLabel_;

        private readonly List<GameObject> iconList_ = new List<GameObject>();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeMiracleSenceList; }
        }

        public override IEnumerator OnActivateStart()
        {
            // Entries with a zero count are left out.
            List<PlayerCostumeLimitMaterialInfo> materials = DataManager.PlayerData.CostumeLimitMaterialList
                .FindAll(x => x.Count > 0);
            foreach (PlayerCostumeLimitMaterialInfo material in materials)
            {
                GameObject obj = Instantiate(iconPrefab_.gameObject);
                // Setting parent keeps the world transform, so the local scale is reset to one to
                // match the grid.
                obj.transform.parent = grid_.transform;
                obj.transform.localScale = Vector3.one;
                MensHeartIcon icon = obj.GetComponent<MensHeartIcon>();
                icon.Type = MensHeartIcon.IconType.MIRACLE_SENSE;
                icon.Category = (LevelUpMaterialCategory)material.MasterCostumeLimitMaterial.Category;
                icon.Rarity = (LevelUpMaterialRarity)material.MasterCostumeLimitMaterial.Rarity;
                icon.HaveNumber = material.Count;
                iconList_.Add(obj);
            }
            // Repositioning once after all icons are added lays them out in a single pass.
            grid_.Reposition();
            noMaterialLabel_.SetActive(materials.Count == 0);
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            foreach (GameObject obj in iconList_)
            {
                // Destroying the clones and clearing the list keeps the next activation from
                // adding icons beside the old ones.
                Destroy(obj);
            }
            iconList_.Clear();
            yield break;
        }
    }
}
