using System;

namespace BabySleepTracker.Infrastructure.Extensions
{
    /// <summary>
    /// Sign tests of a duration or offset.
    /// </summary>
    public static class TimeSpanExtensions
    {
        public static bool IsZero(this TimeSpan value) => value == TimeSpan.Zero;

        public static bool IsGreatThanZero(this TimeSpan value) => value > TimeSpan.Zero;

        public static bool IsGreatOrEqualsThanZero(this TimeSpan value) => value >= TimeSpan.Zero;

        public static bool IsLessThanZero(this TimeSpan value) => value < TimeSpan.Zero;
    }
}
