/*
 * Decides whether a stats entry may be shown: every entry passes unless
 * AppFeatureHelper.IsNotRuStore is true.
 */
using System.Linq;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Stats.Infrastructure
{
    public static class FreeStatsHelper
    {
        private static readonly int[] AllowedStats =
        {
            0,
            1,
            2,
            4,
            6
        };
        
        public static bool IsStatsAllowed(int statsType, bool isEvents)
        {
            // && binds tighter than ||, so under IsNotRuStore an event stat fails even when its
            // type is in AllowedStats.
            return !AppFeatureHelper.IsNotRuStore
                   || !isEvents && AllowedStats.Contains(statsType);
        }
    }
}
