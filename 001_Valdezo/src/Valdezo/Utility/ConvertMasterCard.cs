/*
 * Extensions that map a MasterCard's integer Category to a ValdezoAttribute and its integer Rarity
 * to a Rarity through the matching converters.
 */
namespace Valdezo.Utility
{
    public static class ConvertMasterCard
    {
        public static ValdezoAttribute ConvertAttribute(this MasterCard masterCard)
        {
            // A null card logs an error and yields the None member instead of throwing; the same
            // holds in ConvertRarity.
            if (masterCard == null)
            {
                Debug.Log.Error("Not Found MasterCard");
                return ValdezoAttribute.None;
            }

            return ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category);
        }

        public static Rarity ConvertRarity(this MasterCard masterCard)
        {
            if (masterCard == null)
            {
                Debug.Log.Error("Not Found MasterCard");
                return Rarity.None;
            }

            return RarityConverter.ConvertRarityFromInt(masterCard.Rarity);
        }
    }
}
