/*
 * Wires the menu button so that a tap opens the title menu popup with an open sound. On start, it
 * also fills the version label with the app version and the short commit string.
 */
using UnityEngine;

using Valdezo;
using Valdezo.Scene;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Dialog;

/// <summary>
/// タイトルとホームで共通の部品
/// </summary>
public class TitleCommonParts : MonoBehaviour
{
    [SerializeField] private UIButton menuBtn = null;
	[SerializeField] private UILabel versionLabel = null;
        
    void Start()
    {
        EventDelegate.Set(menuBtn.onClick, OnMenuClick);
		// The label reads "ver." then the app version, a space, and the short commit string.
		versionLabel.text = string.Format("ver.{0} {1}", DeviceUtility.AppVersion, ApplicationVersion.GetGitShortCommitNo ());
    }

    void OnMenuClick()
    {
        var popup = DialogsManager.CreateDialog<TitleMenuPopup>("Prefab/Dialog/Dialogs/Title/TitleMenuPopup");
        popup.OpenDialog(null, null);
        MainSoundManager.Instance_.PlayStaticSE (SeConst.PopupOpen);
    }

}
