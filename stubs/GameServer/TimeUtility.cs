// A stand-in for the game's server: the one TimeUtility value the linked ConvertUtility reads (the game's TimeUtility needs the whole DataManager).
using System;

namespace Valdezo.Utility
{
    public static class TimeUtility
    {
        public static readonly DateTime EPOCH_TIME = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
