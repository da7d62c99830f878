/*
 * Display registry for the settings screens, with no members of its own.
 */
using UnityEngine;

namespace Valdezo.Scene.HomeDialog.Settings
{
    public class SettingsDisplayManager : BaseDialogDisplayManager
    {
    }

}
