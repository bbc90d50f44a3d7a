using System;
using BabySleepTracker.Infrastructure.Helpers;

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

        /// <summary>
        /// As TimeSpanHelper.ToSumString; a zero value gives zeroText when one is given.
        /// </summary>
        public static string ToSumString(this TimeSpan value, string zeroText = null) =>
            value == TimeSpan.Zero && zeroText != null ? zeroText : TimeSpanHelper.ToSumString(value);

        /// <summary>
        /// As TimeSpanHelper.ToTimeString; a zero value gives zeroText when one is given.
        /// </summary>
        public static string ToTimeString(this TimeSpan value, string zeroText = null) =>
            value == TimeSpan.Zero && zeroText != null ? zeroText : TimeSpanHelper.ToTimeString(value);
    }
}
