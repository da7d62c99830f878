/*
 * Display registry for the other-menu screens, adding nothing to BaseDialogDisplayManager.
 */
using UnityEngine;
using Valdezo.Scene.HomeDialog.Settings;
using Valdezo.Scene.HomeDialog.OtherInfromation;

namespace Valdezo.Scene.HomeDialog.OtherMenu
{
    public class OtherMenuDisplayManager : BaseDialogDisplayManager
    {
    }
}
