/*
 * Maps the five BeGoodAt sort conditions, Pink through Blue, to the integers 1 to 5 in that order.
 */
namespace Valdezo.Utility
{
    public class ValdezoSortConditionConverter
    {
        #region enumMethod
        /// <summary>
        /// 数値に変換
        /// </summary>
        /// <param name="condition">enumの内容</param>
        /// <returns>変換結果</returns>
        public static int ConvertIntFromSortCondition(SortCondition condition)
        {
            if (condition == SortCondition.BeGoodAtPink)
            {
                return 1;
            }
            else if (condition == SortCondition.BeGoodAtOrange)
            {
                return 2;
            }
            else if (condition == SortCondition.BeGoodAtYellow)
            {
                return 3;
            }
            else if (condition == SortCondition.BeGoodAtGreen)
            {
                return 4;
            }
            else if (condition == SortCondition.BeGoodAtBlue)
            {
                return 5;
            }

            // Every other condition shares 0, so 0 does not identify a single condition.
            return 0;
        }
        #endregion
    }
}
