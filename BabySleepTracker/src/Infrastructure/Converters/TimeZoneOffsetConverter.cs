/*
 * Formats a UTC offset TimeSpan as a label such as "UTC+03" or "UTC-05:30", and as plain "UTC" for
 * zero. Current hands out one shared instance that is created on first access.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Extensions;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class TimeZoneOffsetConverter : GenericConverter
    {
        private static TimeZoneOffsetConverter _current;
        public static TimeZoneOffsetConverter Current => _current ??= new TimeZoneOffsetConverter();

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "UTC";
            var timeZoneOffset = (TimeSpan)value;
            if (timeZoneOffset.IsZero() == false)
            {
                // Absolute values are used because the sign is written separately: -5:30 has Hours
                // -5 and Minutes -30, which gives "UTC-05:30".
                var h = Math.Abs(timeZoneOffset.Hours);
                var m = Math.Abs(timeZoneOffset.Minutes);
                result += timeZoneOffset.IsLessThanZero() ? "-" : "+";
                result += $"{h:D2}";
            
                // Whole-hour offsets leave out the minutes, so +3:00 gives "UTC+03".
                if (m != 0)
                {
                    result += $":{m:D2}"; 
                }                
            }

            return result;
        }
    }
}
