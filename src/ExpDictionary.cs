/*
 * Holds three static lookup tables that turn short text labels into integer indexes; they are
 * filled once when the class is first used and shared by all callers, so changing an entry affects
 * every lookup.
 */
using System.Collections.Generic;

namespace eLeReSConfigurator
{
    internal class ExpDictionary
    {
        /// <summary>
        /// Maps "Exp" to 0 and "Thr" through "Ch16" to 1 through 15 in listed order; keys are
        /// case-sensitive, and reading a missing key through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        internal static Dictionary<string, int> Dictionary1 = new Dictionary<string, int>()
        {
            {"Exp", 0 },
            {"Thr", 1 },
            {"Ele", 2 },
            {"Ail", 3 },
            {"Rud", 4 },
            {"Ch6", 5 },
            {"Ch7", 6 },
            {"Ch8", 7 },
            {"Ch9", 8 },
            {"Ch10", 9 },
            {"Ch11", 10 },
            {"Ch12", 11 },
            {"Ch13", 12 },
            {"Ch14", 13 },
            {"Ch15", 14 },
            {"Ch16", 15 },
        };

        /// <summary>
        /// Maps "Exp" to 0 and the seven other labels to 1 through 7 in listed order.
        /// </summary>
        internal static Dictionary<string, int> Dictionary2 = new Dictionary<string, int>()
        {
            {"Exp", 0 },
            {"V", 1 },
            {"L", 2 },
            {"C", 3 },
            {"R", 4 },
            {"Roll", 5 },
            {"Pitch", 6 },
            {"Yaw", 7 },
        };

        /// <summary>
        /// Same keys as Dictionary1 with every value one lower, so "Thr" gives 0 and "Exp" gives
        /// -1, which is not a valid array index.
        /// </summary>
        internal static Dictionary<string, int> Dictionary3 = new Dictionary<string, int>()
        {
            {"Exp", -1 },
            {"Thr", 0 },
            {"Ele", 1 },
            {"Ail", 2 },
            {"Rud", 3 },
            {"Ch6", 4 },
            {"Ch7", 5 },
            {"Ch8", 6 },
            {"Ch9", 7 },
            {"Ch10", 8 },
            {"Ch11", 9 },
            {"Ch12", 10 },
            {"Ch13", 11 },
            {"Ch14", 12 },
            {"Ch15", 13 },
            {"Ch16", 14 },
        };
    }
}
