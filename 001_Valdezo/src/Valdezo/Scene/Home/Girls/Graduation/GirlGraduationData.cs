/*
 * Holds the graduation sale selection: the cards to sell, one chosen card and a gal amount.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.Home.Girls.Graduation
{
    public class GirlGraduationData
    {
        public List<PlayerCardInfo> sellGirlList_ { get; set; }
        public PlayerCardInfo chosenGirl_ { get; set; }
        public int acquisitionGal_ { get; set; }

        public GirlGraduationData()
        {
            sellGirlList_ = new List<PlayerCardInfo>();
        }

        /// <summary>
        /// Clears the list in place, so anyone holding sellGirlList_ sees it emptied rather than
        /// replaced.
        /// </summary>
        public void ResetSellData()
        {
            sellGirlList_.Clear();
            chosenGirl_ = null;
            acquisitionGal_ = 0;
        }
    }
}
