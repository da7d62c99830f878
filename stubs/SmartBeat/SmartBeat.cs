// Stand-in for the SmartBeat crash-report SDK: keeps the extra data it is given; nothing is sent.
using System.Collections.Generic;

namespace SmartBeat
{
    public static class SmartBeat
    {
        private static readonly Dictionary<string, string> extraData_ = new Dictionary<string, string>();

        public static void addExtraData(string key, string value)
        {
            extraData_[key] = value;
        }
    }
}
