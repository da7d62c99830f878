/*
 * Shows a confirmation for a ticket-paid gacha, or an alert in its place when the player holds too
 * few tickets. SetUp looks up the ticket by the status's TicketItemId and compares the held count
 * with Cost1 or Cost11, depending on the draw type. It then fills one of two containers and hides
 * the other. Confirming closes the dialog with a callback that requests the ticket draw, and the
 * result goes back through OnCallbackToParent. A texture is loaded under a fixed cache key, and
 * that key is cleared when the object is destroyed.
 */
using UnityEngine;

using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.GachaAnimation;

namespace Valdezo.Dialog.Gacha {
public class TicketGachaPopup : GachaPopupBase {
    public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/TicketGachaPopup";

    private const int GACHA_INDEX = 0;
    /// <summary>
    /// Key under which the ticket texture is cached. OnDestroy clears everything stored under it.
    /// </summary>
    private const string CACHE_KEY = "TicketGachaPopup";
    private const string explanationKey = "Gacha_Ticket_Popup_Explanation";
    private const string lotCountKey = "Gacga_Lot_Count";
    private const string lotCountManyKey = "Gacga_Lot_Count_Many";

    [SerializeField]
    private GameObject popupContainer;
    [SerializeField]
    private UILabel gachaExplanation;
    [SerializeField]
    private UILabel ticketNameLabel;
    [SerializeField]
    private UILabel ticketCountLabel;
    [SerializeField]
    private UILabel costCountLabel;
    [SerializeField]
    private UILabel lotCountLabel;
    [SerializeField]
    private UITextureCacher ticketOnePointTexture;
    [SerializeField]
    private UIButton executeButton;
    [SerializeField]
    private UIButton cancelButton;

    [SerializeField]
    private GameObject alertPopupContainer;
    [SerializeField]
    private UILabel alertGachaExplanation;
    [SerializeField]
    private UILabel alertTicketNameLabel;
    [SerializeField]
    private UILabel alertTicketCountLabel;
    [SerializeField]
    private UIButton alertOkButton;

    /// <summary>
    /// Clears every texture cached under CACHE_KEY and drops the cacher reference when the popup is
    /// destroyed.
    /// </summary>
    private void OnDestroy() {
        TextureCacher.ClearByKey(CACHE_KEY);
        ticketOnePointTexture = null;
    }

    public void SetUp(GachaAnimationDisplay.GType type, GachaStatus status) {
        // Without ticket info for this ticket id, the method logs and returns before either
        // container is toggled or any button is wired.
        if (!Singleton<GachaParameter>.Instance.HasTicketInfoByTicketId(status.TicketItemId)) {
            Log.Error("GachaStatus or TicketInfo is null");
            return;
        }

        TicketInfo info = Singleton<GachaParameter>.Instance.GetTicketInfoByTicketId(status.TicketItemId);

        // Goes to the alert when the held count is below the cost for the chosen type. For
        // example, 5 tickets against a Cost11 of 10 on TicketEleven shows the alert. A type that
        // is neither TicketOnce nor TicketEleven always gets the normal popup.
        if ((type == GachaAnimationDisplay.GType.TicketOnce && info.TicketCount < status.Cost1) ||
            (type == GachaAnimationDisplay.GType.TicketEleven && info.TicketCount < status.Cost11)) {
                InitializeAlertPopup(type, status, info);
            }
        else {
            InitializePopup(type, status, info);
        }
    }

    private void InitializePopup(GachaAnimationDisplay.GType type, GachaStatus status, TicketInfo info) {
        // Exactly one of the two containers is left active.
        popupContainer.SetActive(true);
        alertPopupContainer.SetActive(false);

        ticketNameLabel.text = info.TicketName;
        ticketCountLabel.text = info.TicketCount.ToString();

        // TicketOnce uses Cost1 and the single-count text. Any other type uses Cost11 and the
        // many-count text with 11 as its argument.
        if (type == GachaAnimationDisplay.GType.TicketOnce) {
            costCountLabel.text = status.Cost1.ToString();
            gachaExplanation.text = string.Format(Localization.Get(explanationKey), info.TicketName, status.Cost1);
            lotCountLabel.text = Localization.Get(lotCountKey);
        }
        else {
            costCountLabel.text = status.Cost11.ToString();
            gachaExplanation.text = string.Format(Localization.Get(explanationKey), info.TicketName, status.Cost11);
            lotCountLabel.text = string.Format(Localization.Get(lotCountManyKey), 11);
        }

        // The container key is set before loading, so the texture is stored under CACHE_KEY, where
        // OnDestroy can clear it. The gacha id is the texture's name.
        ticketOnePointTexture.ContainerKey_ = CACHE_KEY;
        ticketOnePointTexture.LoadTexture(status.GachaId.ToString());

        // EventDelegate.Set replaces any handler already on the button, so calling SetUp again
        // does not stack clicks. The lambda captures this status's GachaId.
        EventDelegate.Set(executeButton.onClick, () => { OnPressGacha(status.GachaId); });
        EventDelegate.Set(cancelButton.onClick, () => {
            CloseDialog(null, null, true);
        });
    }

    private void InitializeAlertPopup(GachaAnimationDisplay.GType type, GachaStatus status, TicketInfo info) {
        popupContainer.SetActive(false);
        alertPopupContainer.SetActive(true);

        alertTicketNameLabel.text = info.TicketName;
        alertTicketCountLabel.text = info.TicketCount.ToString();
        if (type == GachaAnimationDisplay.GType.TicketOnce) {
            alertGachaExplanation.text = string.Format(Localization.Get(explanationKey), info.TicketName, status.Cost1);
        }
        else {
            alertGachaExplanation.text = string.Format(Localization.Get(explanationKey), info.TicketName, status.Cost11);
        }

        // The alert's only action closes the dialog without drawing.
        EventDelegate.Set(alertOkButton.onClick, () => { CloseDialog(null, null, true); });
    }

    private void OnPressGacha(int gachaId) {
        // Plays the confirm sound before closing. The draw count is PlayNum from the base class,
        // not derived from the type passed to SetUp.
        MainSoundManager.Instance_.PlaySE("se_001_ok", null);

        CloseDialog(null, () => {
            Singleton<GachaParameter>.Instance.GetTicketGachaCard(gachaId, PlayNum, OnCallbackToParent);
        }, false);
    }
}

}  // namespace Valdezo.Dialog.Gacha
