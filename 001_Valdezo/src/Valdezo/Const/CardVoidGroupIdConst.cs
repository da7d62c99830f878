namespace Valdezo.Const
{
    /// <summary>
    /// Voice group numbers for in-game voice lines. The values run from 15 to 18.
    /// </summary>
    public static class CardVoidGroupIdConst
    {
        /// <summary>
        /// インゲーム入室時
        /// </summary>
        public const int InGameEnter_ = 15;

        /// <summary>
        /// 回復呼びかけ
        /// </summary>
        public const int HealCallOut_ = 16;

        /// <summary>
        /// スコア呼びかけ
        /// </summary>
        public const int ScoreCallOut_ = 17;

        /// <summary>
        /// 体力低下呼びかけ
        /// </summary>
        public const int LoaseCallOut_ = 18;
    }
}
