/*
 * Rebuilds the value from its parts with the same Offset, so 21:45:30 +03:00 becomes 00:00:00
 * +03:00 or 21:45:00 +03:00.
 */
using System;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class DateTimeOffsetExtensions
    {
        public static DateTimeOffset TrimTime(this DateTimeOffset date) => 
            new DateTimeOffset(date.Year, date.Month, date.Day, 0, 0, 0, date.Offset);
        
        public static DateTimeOffset TrimSeconds(this DateTimeOffset date) => 
            new DateTimeOffset(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0, date.Offset);
    }
}
