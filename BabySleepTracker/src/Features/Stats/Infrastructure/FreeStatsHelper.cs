/*
 * Decides which statistics a free-tier user may see: event statistics never, others only when
 * their exact type key is in a fixed list of sleep and wake durations.
 */
using System.Linq;

namespace BabySleepTracker.Features.Stats.Infrastructure
{
    public static class FreeStatsHelper
    {
        private static readonly string[] AllowedStats = new[]
        {
            "ss_sleep_and_wake_duration",
            "ss_sleep_duration",
            "ss_day_sleep_duration",
            "ss_night_sleep_duration",
            "ss_wake_duration",
            "ss_day_wake_duration",
            "ss_night_wake_duration"
        };

        public static bool IsStatsAllowed(string statsType, bool isEvents)
        {
            if (isEvents)
                return false;

            // A null or unknown key is not in the list, so it returns false.
            return AllowedStats.Contains(statsType);
        }
    }
}
