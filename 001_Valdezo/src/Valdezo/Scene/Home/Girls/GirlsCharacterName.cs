/*
 * Fills the girls screen name header from either a player card or a costume, setting the attribute
 * icon, the title label and a name label that pairs the name with its rarity. FirstSetting then
 * shows either the screen title or a back button. When the back button shows, the animated widget
 * is made transparent and animated through GirlsUtility.moveXAnimation; on the first show after
 * isInit_ is cleared, it starts 200 units to the left. Each back handler plays a sound, moves the
 * widget back off to the left and switches the display to the girls list or the costume list.
 */
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Utility;
using UnityEngine;
using Valdezo.Card;

namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// Girls画面キャラクター名表記
    /// </summary>
    public class GirlsCharacterName : MonoBehaviour
    {
        /// <summary>
        /// キャラクター画面タイトルラベル
        /// </summary>
        [SerializeField] private UILabel displayTitle_;

        /// <summary>
        /// 戻るボタン
        /// </summary>
        [SerializeField] private UIButton backButton_;

        /// <summary>
        /// 属性アイコン
        /// </summary>
        [SerializeField] private ElementIcon elementIcon_;

        /// <summary>
        /// キャラクタータイトルラベル
        /// </summary>
        [SerializeField] private UILabel characterTitleLabel_;

        /// <summary>
        /// キャラクター名ラベル
        /// </summary>
        [SerializeField] private UILabel characterNameLabel_;

        /// <summary>
        /// The widget that slides and fades along with the back button state.
        /// </summary>
        [SerializeField] private UIWidget animTarget_;

        /// <summary>
        /// False until the first back-button show. It decides whether the slide starts offset or at
        /// rest, and clearInitFlag resets it.
        /// </summary>
        private bool isInit_ = false;

        /// <summary>
        /// The offset in local units used as the slide-in start and as the hide target.
        /// </summary>
        private float distance = 200f;

        /// <summary>
        /// タイトルのテキストセット
        /// </summary>
        public void SetGirlName(PlayerCardInfo card, bool isTitle = false, bool isBackButton = false)
        {
            GirlsUtility GirlsUtility = new GirlsUtility();
            this.elementIcon_.Attribute = (ValdezoAttribute)card.MasterCard.Category;
            this.characterTitleLabel_.text = card.MasterCard.Name;
            string characterName = GirlsUtility.GetCharacterName(card);
            // The rarity lookup can return null, which is handled below.
            MasterCardRarity rarity = GirlsUtility.GetMasterCardRarity(card.MasterCard.Rarity);

            if (rarity != null)
            {
                this.characterNameLabel_.text = characterName + " | " + rarity.Name;
            }
            else
            {
                // If no rarity is found, the name label shows only the character name.
                this.characterNameLabel_.text = characterName;
            }

            FirstSetting(isTitle, isBackButton);
        }

        public void SetCostumeName(PlayerCostumeInfo costume, bool isTitle = false, bool isBackButton = false)
        {
            // The costume path joins the name and rarity with a full-width separator and takes the
            // rarity text from RarityConverter instead of a master rarity record.
            this.characterNameLabel_.text = costume.MasterCostume.Name + "｜" + RarityConverter.ConvertRarityToString(costume.MasterCostume.Rarity);
            this.characterTitleLabel_.text = costume.MasterCostume.Series_name;
            this.elementIcon_.Attribute = (ValdezoAttribute)costume.MasterCostume.Category;

            FirstSetting(isTitle, isBackButton);
        }

        public void clearInitFlag()
        {
            isInit_ = false;
        }

        public void HideName()
        {
            if (isInit_)
            {
                HideNameAnimation(false);
            }
        }

        private void FirstSetting(bool isTitle, bool isBackButton)
        {
            // A title always hides the back button, so the two never show at once.
            if (isTitle)
            {
                isBackButton = false;
            }

            if (isBackButton)
            {
                // For example, the first call places the widget at x -200, while later calls start
                // it at 0, so only the fade plays.
                if (!isInit_)
                {
                    isInit_ = true;
                    animTarget_.transform.localPosition = Vector3.left * distance;
                }
                else
                {
                    animTarget_.transform.localPosition = Vector3.zero;
                }

                // Alpha 0 makes the show animation start from fully transparent.
                animTarget_.color = new Color(1, 1, 1, 0);

                ShowNameAnimation();
            }

            displayTitle_.gameObject.SetActive(isTitle);
            backButton_.gameObject.SetActive(isBackButton);
        }

        private void ShowNameAnimation()
        {
            GirlsUtility GirlsUtility = new GirlsUtility();
            GirlsUtility.moveXAnimation(animTarget_, 0.0f, 1.0f, 0.3f);
        }

        private void HideNameAnimation(bool toList = true)
        {
            GirlsUtility GirlsUtility = new GirlsUtility();
            if (toList)
            {
                // Puts the widget back at -distance, but only when toList is true.
                GirlsUtility.moveXAnimation(animTarget_, -distance, 0.0f, 0.0f);
            }
        }

        /// <summary>
        /// Plays the confirm sound, moves the name widget out and then starts the slide transition
        /// to the girls list display.
        /// </summary>
        public void OnBackButtonToGirlList()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            HideNameAnimation(true);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsGirlList);
        }

        public void OnBackButtonToCostumeList()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            HideNameAnimation(true);
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumeCostumeList);
        }
    }
}
