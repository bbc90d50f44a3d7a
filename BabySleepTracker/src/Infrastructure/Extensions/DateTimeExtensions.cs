/*
 * The two Trim methods rebuild the value from its parts, so 14:37:52.5 becomes 14:00:00 or
 * 14:37:00 with Kind Unspecified; IsEqualsByDate compares only calendar dates.
 */
using System;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime TrimMinutes(this DateTime date) => 
            new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
        
        public static DateTime TrimSeconds(this DateTime date) => 
            new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        
        public static bool IsEqualsByDate(this DateTime date, DateTime value) => date.Date == value.Date;
        
        public static DateTime Yesterday(this DateTime date) => date.AddDays(-1);
        
        public static DateTime Tomorrow(this DateTime date) => date.AddDays(+1);
    }
}
