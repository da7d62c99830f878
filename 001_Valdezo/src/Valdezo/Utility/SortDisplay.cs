/*
 * Lists the displays that keep their own sort settings. Each member takes its number from the
 * member of the same name in GameManager.Displays, which is why Valdezo.Scene is imported.
 */
using Valdezo.Scene;

namespace Valdezo.Utility
{
    /// <summary>
    /// The display a sort setting belongs to, numbered as GameManager.Displays.
    /// </summary>
    public enum SortDisplay : int
    {
        /// <summary>
        /// The values are constants copied from GameManager.Displays, so a SortDisplay member and
        /// its display always share one number. A display with no member here has no named
        /// SortDisplay value, and changing a number there changes it here on the next build.
        /// </summary>
        GirlsLessonBaseSelect = GameManager.Displays.GirlsLessonBaseSelect,
        GirlsLessonMaterialSelect = GameManager.Displays.GirlsLessonMaterialSelect,
        GirlsAdvanceBaseSelect = GameManager.Displays.GirlsAdvanceBaseSelect,
        GirlsAdvanceMaterialSelect = GameManager.Displays.GirlsAdvanceMaterialSelect,
        GirlsGraduationSelect = GameManager.Displays.GirlsGraduationSelect,
        GirlsGirlList = GameManager.Displays.GirlsGirlList,
        FormUnitSelectGirl = GameManager.Displays.FormUnitSelectGirl,
        FormUnitChangeCostume = GameManager.Displays.FormUnitChangeCostume,
        CostumePowerUpBaseSelect = GameManager.Displays.CostumePowerUpBaseSelect,
        CostumePowerUpMaterialSelect = GameManager.Displays.CostumePowerUpMaterialSelect,
        CostumeSellSelect = GameManager.Displays.CostumeSellSelect,
        CostumeCostumeList = GameManager.Displays.CostumeCostumeList,
        CostumeExceedLimitBaseSelect = GameManager.Displays.CostumeExceedLimitBaseSelect,
        Avatar_DressUp = GameManager.Displays.Avatar_DressUp,
    }
}
