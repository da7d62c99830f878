namespace Valdezo.Data
{
    /// <summary>
    /// Values that request properties take.
    /// </summary>
    public static class RequestPropertyValue
    {
        /// <summary>
        /// The protect flag of a card or costume (ProtectFlg).
        /// </summary>
        public enum PROTECTION : int
        {
            OFF = 0,
            ON = 1,
        }
    }
}
