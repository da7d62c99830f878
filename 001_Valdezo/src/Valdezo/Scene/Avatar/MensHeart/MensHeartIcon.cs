/*
 * MensHeartIcon is one material icon. Every setter for type, category, rarity, held count or
 * required count re-renders it through ViewContainer.SetUp. That call picks one of 15 textures by
 * category and rarity, from the star list for the three MIRACLE_SENSE types or the normal list
 * otherwise. It writes the count labels and shows either the normal or the "lack" number base
 * depending on type. Setting the click delegate enables or disables the collider, and OnClick
 * forwards to that delegate. In the editor, OnValidate checks the references and refreshes the
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.Scene.Avatar.MensHeart
{
    [RequireComponent(typeof(UIWidget))]
    public sealed class MensHeartIcon : MonoBehaviour
    {
        #region SerializeField
        /// <summary>
        /// Checked only by Valid. The delegate setter toggles GetComponent&lt;Collider&gt;()
        /// instead.
        /// </summary>
        [SerializeField] BoxCollider colider;
        [SerializeField] ViewContainer container;
        /// <summary>
        /// Serialized together with the fields below, so the editor preview via FixView reflects
        /// inspector values.
        /// </summary>
        [SerializeField] IconType type = IconType.DEFAULT;
        [SerializeField] LevelUpMaterialCategory category;
        [SerializeField] LevelUpMaterialRarity rarity;
        /// <summary>
        /// Not clamped here; AvatarMensHeartList clamps negatives before assigning.
        /// </summary>
        [SerializeField] int haveNumber;
        #endregion
        
        //--- アイコンの種類。
        public enum IconType
        {
            DEFAULT,                    //デフォルトのアイコンの見た目。
            LACK,                       //数不足時のみ見た目が変わるアイコン。
            MIRACLE_SENSE,              //奇跡時のデフォルトのアイコンの見た目。
            MIRACLE_SENSE_LACK,         //奇跡時、数不足時のみ見た目が変わるアイコン。
            MIRACLE_SENSE_ONLY_TEXTURE, //奇跡時、 数不足時のみ見た目が変わるアイコンのテクスチャのみ。
        }

        //--- 必要数。
        private int requireNumber = 0;

        //--- タップ時に呼ばれるデリゲート。
        private MensHeartOnClilckDelegate mensHeartOnClick;
        /// <summary>
        /// Receives the clicked icon so one handler can serve every icon.
        /// </summary>
        public delegate void MensHeartOnClilckDelegate(MensHeartIcon icon);


        /// <summary>
        /// Each setter triggers a full re-render. Setting several properties in a row renders once
        /// per property.
        /// </summary>
        public IconType Type {
            get
            {
                return type;
            }
            set
            {
                type = value;
                // Re-renders with the new type.
                SetUp();
            }
        }

        public LevelUpMaterialCategory Category {
            get
            {
                return category;
            }
            set
            {
                category = value;
                // Re-renders with the new category.
                SetUp();
            }
        }

        public LevelUpMaterialRarity Rarity {
            get
            {
                return rarity;
            }
            set
            {
                rarity = value;
                // Re-renders with the new rarity.
                SetUp();
            }
        }

        public int HaveNumber {
            get
            {
                return haveNumber;
            }
            set
            {
                haveNumber = value;
                // Re-renders with the new held count.
                SetUp();
            }
        }

        public int RequireNumber {
            get
            {
                return requireNumber;
            }
            set
            {
                requireNumber = value;
                // Re-renders with the new required count.
                SetUp();
            }
        }

        public MensHeartOnClilckDelegate MensHeartOnClick {
            get
            {
                return mensHeartOnClick;
            }
            set
            {
                mensHeartOnClick = value;
                // With its collider disabled, the icon no longer receives NGUI touch events, so
                // null means not tappable.
                if (mensHeartOnClick == null)
                {
                    GetComponent<Collider>().enabled = false;
                }
                else
                {
                    GetComponent<Collider>().enabled = true;
                }
            }
        }

        private void SetUp()
        {
            // Passes the current property values; the container keeps no state besides its
            // references.
            container.SetUp(Type, Category, Rarity, HaveNumber, RequireNumber);
        }

        //--- OK.
        private bool Valid()
        {
            // The container is checked before the collider, and only the first failure is logged.
            if (!container.Valid())
            {
                Valdezo.Debug.Log.Error("container is not valid.");
                return false;
            }
            
            if (colider == null)
            {
                Valdezo.Debug.Log.Error("colider is not set.");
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
                    // The view is refreshed only when every reference is set, which avoids null
                    // dereferences while fields are still being assigned.
                    if (Valid())
                    {
                        FixView();
                    }
                }
            }
        }

        //--- FixView.
        [ContextMenu("FixView")]
        private void FixView()
        {
            // The context menu has the same guard, so FixView does nothing in play mode or on
            // inactive objects.
            if (!Application.isPlaying)
            {
                if (NGUITools.GetActive(this))
                {
                    SetUp();
                }
            }
        }

        /// <summary>
        /// NGUI sends OnClick to the object whose collider was hit.
        /// </summary>
        private void OnClick()
        {
            // Guards clicks that arrive before a delegate is set.
            if (MensHeartOnClick == null)
            {
                return;
            }

            MensHeartOnClick(this);
        }
    }

    //--- アイコンの見た目の表示の仕方。
    [System.Serializable]
    public sealed class ViewContainer
    {
        //--- シーンに存在するgameobjectやtextureを登録。
        #region SerializeField
        [SerializeField] List<Texture2D> iconList;
        /// <summary>
        /// Indexed the same way as iconList, with star variants for the MIRACLE_SENSE types.
        /// </summary>
        [SerializeField] List<Texture2D> starIconList;
        /// <summary>
        /// The texture swapped to the selected icon.
        /// </summary>
        [SerializeField] UITexture baseIcon;
        /// <summary>
        /// Number base shown for DEFAULT and MIRACLE_SENSE.
        /// </summary>
        [SerializeField] UIWidget numBase;
        [SerializeField] UILabel numText;
        /// <summary>
        /// Number base shown for LACK and MIRACLE_SENSE_LACK. It holds the held count and the
        /// required count.
        /// </summary>
        [SerializeField] UIWidget numBaseLack;
        [SerializeField] UILabel numTextLack;
        [SerializeField] UILabel numRequireTextLack;
        #endregion

        /// <summary>
        /// Requires exactly 15 non-null textures in each list and every widget assigned. It stops
        /// and logs at the first problem.
        /// </summary>
        public bool Valid()
        {
            if (iconList.Count != 15) //見た目毎の15種類（レアリティidxがデータにないため固定文字列数で回してる）。
            {
                Valdezo.Debug.Log.Error("iconList count is not 15.");
                return false;
            } 

            if (starIconList.Count != 15) //見た目毎の15種類（レアリティidxがデータにないため固定文字列数で回してる）。
            {
                Valdezo.Debug.Log.Error("miracleSenseIconList count is not 15.");
                return false;
            } 

            foreach (var icon in iconList)
            {
                if (icon == null)
                {
                    Valdezo.Debug.Log.Error("iconList is not set.");
                    return false;
                }
            }

            foreach (var icon in starIconList)
            {
                if (icon == null)
                {
                    Valdezo.Debug.Log.Error("starIconList is not set.");
                    return false;
                }
            }

            if (baseIcon == null || numBase == null || numText == null || numBaseLack == null || numTextLack == null || numRequireTextLack == null)
            {
                Valdezo.Debug.Log.Error("Something object is not set.");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The texture is set first, then the label text, then which number base is visible.
        /// </summary>
        public void SetUp(MensHeartIcon.IconType type, LevelUpMaterialCategory category, LevelUpMaterialRarity rarity, int haveNumber, int requireNumber)
        {
            SetUpBaseIcon(type, category, rarity);
            SetUpNumber(haveNumber, requireNumber);
            SetUpIconType(type);
        }

        private void SetUpBaseIcon(MensHeartIcon.IconType type, LevelUpMaterialCategory category, LevelUpMaterialRarity rarity)
        {
            //--- 本当はデータにレアリティidxが欲しかったです。
            int idx = -1;
            if (category == LevelUpMaterialCategory.BLUE)
            {
                if (rarity == LevelUpMaterialRarity.NORMAL)
                {
                    idx = 0;
                }
                else if (rarity == LevelUpMaterialRarity.RARE)
                {
                    idx = 1;
                }
                else if (rarity == LevelUpMaterialRarity.SUPER_RARE)
                {
                    idx = 2;
                }
            }
            else if (category == LevelUpMaterialCategory.GREEN)
            {
                if (rarity == LevelUpMaterialRarity.NORMAL)
                {
                    idx = 3;
                }
                else if (rarity == LevelUpMaterialRarity.RARE)
                {
                    idx = 4;
                }
                else if (rarity == LevelUpMaterialRarity.SUPER_RARE)
                {
                    idx = 5;
                }
            }
            else if (category == LevelUpMaterialCategory.ORANGE)
            {
                if (rarity == LevelUpMaterialRarity.NORMAL)
                {
                    idx = 6;
                }
                else if (rarity == LevelUpMaterialRarity.RARE)
                {
                    idx = 7;
                }
                else if (rarity == LevelUpMaterialRarity.SUPER_RARE)
                {
                    idx = 8;
                }
            }
            else if (category == LevelUpMaterialCategory.PURPLE)
            {
                if (rarity == LevelUpMaterialRarity.NORMAL)
                {
                    idx = 9;
                }
                else if (rarity == LevelUpMaterialRarity.RARE)
                {
                    idx = 10;
                }
                else if (rarity == LevelUpMaterialRarity.SUPER_RARE)
                {
                    idx = 11;
                }
            }
            else if (category == LevelUpMaterialCategory.YELLOW)
            {
                if (rarity == LevelUpMaterialRarity.NORMAL)
                {
                    idx = 12;
                }
                else if (rarity == LevelUpMaterialRarity.RARE)
                {
                    idx = 13;
                }
                else if (rarity == LevelUpMaterialRarity.SUPER_RARE)
                {
                    idx = 14;
                }
            }

            // An unmapped combination keeps the previous texture. Numbers and visibility are still
            // updated by SetUp.
            if (idx < 0)
            {
                Valdezo.Debug.Log.Error("icon is not find.");
                return;
            }

            // All three miracle types use the star textures, including ONLY_TEXTURE.
            if (type == MensHeartIcon.IconType.MIRACLE_SENSE || type == MensHeartIcon.IconType.MIRACLE_SENSE_LACK || type == MensHeartIcon.IconType.MIRACLE_SENSE_ONLY_TEXTURE)
            {
                baseIcon.mainTexture = starIconList[idx];
            }
            else
            {
                baseIcon.mainTexture = iconList[idx];
            }
        } 

        private void SetUpNumber(int haveNumber, int requireNumber)
        {
            // Both labels show the held count, so whichever base is visible shows it.
            numText.text = "" + haveNumber;
            numTextLack.text = "" + haveNumber;
            // The required count appears only in the lack base.
            numRequireTextLack.text = "" + requireNumber;
        }

        private void SetUpIconType(MensHeartIcon.IconType type)
        {
            // DEFAULT and MIRACLE_SENSE show the normal base. LACK and MIRACLE_SENSE_LACK show the
            // lack base. ONLY_TEXTURE hides both.
            if (type == MensHeartIcon.IconType.DEFAULT || type == MensHeartIcon.IconType.MIRACLE_SENSE)
            {
                numBase.gameObject.SetActive(true);
                numBaseLack.gameObject.SetActive(false);
            }
            else if (type == MensHeartIcon.IconType.LACK || type == MensHeartIcon.IconType.MIRACLE_SENSE_LACK)
            {
                numBase.gameObject.SetActive(false);
                numBaseLack.gameObject.SetActive(true);
            }
            else if (type == MensHeartIcon.IconType.MIRACLE_SENSE_ONLY_TEXTURE)
            {
                numBase.gameObject.SetActive(false);
                numBaseLack.gameObject.SetActive(false);
            }
            else
            {
                // Reached only by enum values outside the declared five (e.g. an int cast). Both
                // bases are hidden and an error is logged.
                numBase.gameObject.SetActive(false);
                numBaseLack.gameObject.SetActive(false);
                Valdezo.Debug.Log.Error("invalid IconType.");
                return;
            }
        }
    }
}
