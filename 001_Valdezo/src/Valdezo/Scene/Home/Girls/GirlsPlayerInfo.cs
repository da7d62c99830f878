/*
 * Shows the player's card count against the card limit and the player's gal total in a panel that
 * starts hidden. Awake hides the panel. Callers then call Activate with flags that pick a tall
 * layout, with a required-or-acquired gal row, or a compact one. They fill the labels through
 * UpdateGirlsPlayerInfo and SetGeneralGal. Both gal amounts go through
 * GirlsUtility.AddCommaToMessage to get thousands separators.
 */
using Valdezo.Data;

namespace Valdezo.Scene.Home.Girls
{
    public class GirlsPlayerInfo : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        UnityEngine.GameObject playerInfoObject_;
        [UnityEngine.SerializeField]
        UIWidget galWidget_;
        [UnityEngine.SerializeField]
        UISprite backgroundSprite_;
        [UnityEngine.SerializeField]
        UISprite dotSprite_;
        [UnityEngine.SerializeField]
        UIWidget generalGalWidget_;
        [UnityEngine.SerializeField]
        UILabel generalGalLabel_;
        [UnityEngine.SerializeField]
        UIWidget possessGalWidget_;
        [UnityEngine.SerializeField]
        UILabel possessGalLabel_;
        [UnityEngine.SerializeField]
        UILabel girlCountLabel_;
        [UnityEngine.SerializeField]
        UISprite necessaryGalSprite_;
        [UnityEngine.SerializeField]
        UISprite acquisitionGalSprite_;
        GirlsUtility girlUtility_ = new GirlsUtility();

        /// <summary>
        /// Exposes the background sprite as the panel's widget, the same one whose anchor and
        /// height Activate changes.
        /// </summary>
        public UIWidget CachedWidget {
            get { return backgroundSprite_; }
        }

        void Awake()
        {
            Deactivate();
        }

        /// <summary>
        /// Sets the layout first and shows the panel last. With isShowReuqireGal the background is
        /// 130 high and anchored at -400, leaving room for the gal row; without it the background
        /// is 65 high and anchored at 460. The acquisition sprite replaces the necessary sprite
        /// only when both isShowReuqireGal and isAcquisitionGal are true.
        /// </summary>
        public void Activate(bool isShowReuqireGal, bool isShowGirlCount, bool isAcquisitionGal = false, bool isShowGal = true)
        {
            if (isShowReuqireGal) {
                backgroundSprite_.topAnchor.absolute = -400;
                backgroundSprite_.height = 130;
            }
            else {
                backgroundSprite_.topAnchor.absolute = 460;
                backgroundSprite_.height = 65;
            }

            if (isShowReuqireGal && isAcquisitionGal != false) {
                necessaryGalSprite_.gameObject.SetActive(false);
                acquisitionGalSprite_.gameObject.SetActive(true);
            }
            else {
                necessaryGalSprite_.gameObject.SetActive(true);
                acquisitionGalSprite_.gameObject.SetActive(false);
            }

            dotSprite_.cachedGameObject.SetActive(isShowReuqireGal);
            generalGalWidget_.cachedGameObject.SetActive(isShowReuqireGal);
            // Anchors are reset and updated after the changes above, so the count label and
            // background lay out with the new values before the panel becomes visible.
            girlCountLabel_.ResetAnchors();
            girlCountLabel_.UpdateAnchors();
            girlCountLabel_.cachedGameObject.SetActive(isShowGirlCount);
            galWidget_.cachedGameObject.SetActive(isShowGal);
            backgroundSprite_.ResetAnchors();
            backgroundSprite_.UpdateAnchors();
            playerInfoObject_.SetActive(true);
        }

        public void Deactivate()
        {
            playerInfoObject_.SetActive(false);
        }

        /// <summary>
        /// Passing -1, the default, uses the size of the player's card list; any other value is
        /// shown as the count instead.
        /// </summary>
        public void UpdateGirlsPlayerInfo(int currentCardCount = -1)
        {
            int cardCount = 0;

            if (currentCardCount != -1) {
                cardCount = currentCardCount;
            }
            else {
                cardCount = DataManager.PlayerData.CardList.Count;
            }

            int cardMaxCount = DataManager.PlayerData.PlayerInfo.CardLimit;

            // Only a count above the limit is tinted, using NGUI colour markup: 52 of 50 gives
            // "[ffff00]52[-]/50", while 50 of 50 stays plain "50/50".
            if (cardCount > cardMaxCount) {
                girlCountLabel_.text = "[ffff00]" + cardCount.ToString() + "[-]/" + cardMaxCount.ToString();
            }
            else {
                girlCountLabel_.text = cardCount.ToString() + "/" + cardMaxCount.ToString();
            }

            girlCountLabel_.fontStyle = UnityEngine.FontStyle.Normal;
            possessGalLabel_.text = girlUtility_.AddCommaToMessage(DataManager.PlayerData.PlayerInfo.GalCount.ToString());
        }

        public void SetGeneralGal(int generalGal)
        {
            generalGalLabel_.text = girlUtility_.AddCommaToMessage(generalGal.ToString());
        }
    }
}
