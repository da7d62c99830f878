namespace ViewModel
{
    /// <summary>
    /// Values of master data flag columns.
    /// </summary>
    public static class MasterType
    {
        /// <summary>MasterLinesCard.Has_voice: whether the line has audio.</summary>
        public enum HasVoice
        {
            NO = 0,
            YES = 1,
            /// <summary>The name the result screen's heart lines use for YES.</summary>
            ExistAndUnlock = YES,
        }

        /// <summary>MasterLinesCard.Book_repeat: whether the line can be replayed from the voice library.</summary>
        public enum BookRepeat
        {
            NO = 0,
            YES = 1,
        }
    }
}
