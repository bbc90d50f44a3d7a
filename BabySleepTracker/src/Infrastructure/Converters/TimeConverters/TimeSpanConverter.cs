/*
 * Formats a nullable TimeSpan as hours:minutes text, or returns null when there is no value.
 */
using System;
using System.Globalization;

namespace BabySleepTracker.Infrastructure.Converters.TimeConverters
{
    public sealed class TimeSpanConverter : GenericConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var time = (TimeSpan?)value;
            // Days are dropped from the output: 26 hours gives "02:00".
            return time?.ToString(@"hh\:mm");
        }
    }
}
