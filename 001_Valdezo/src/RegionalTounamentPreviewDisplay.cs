/*
 * Shows a display that activates its serialized preview object when it starts, and whose four
 * activation and deactivation hooks finish at once without doing anything. Its private back
 * handler fades to the paid gacha top display on black.
 */
using Valdezo.EventScript;
using Valdezo.Scene;
using System.Collections;
using UnityEngine;

public class RegionalTounamentPreviewDisplay : DisplayBase
{

    [SerializeField]
    private GameObject RegionalTounamentPreviewObj;
    /// <summary>
    /// Identifies this display to the base class as the regional tournament preview.
    /// </summary>
    protected override GameManager.Displays Displays_ { get { return GameManager.Displays.RegionalTounamentPreview; } }

    void Start()
    {
        RegionalTounamentPreviewObj.SetActive(true);
    }

    public override IEnumerator OnDeactivateStart() { yield break; }
    public override IEnumerator OnDeactivateComplete() { yield break; }
    public override IEnumerator OnActivateStart() { yield break; }
    public override IEnumerator OnActivateComplete() { yield break; }

    private void OnBackButton()
    {
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black, false);
    }
}
