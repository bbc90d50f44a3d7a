/*
 * Formats a nullable DateTime as text: empty for null, otherwise with the parameter as the format
 * string or "dd.MM.yyyy" by default.
 */
using System;
using System.Globalization;

namespace BabySleepTracker.Infrastructure.Converters.DateConverters
{
    public sealed class DateTimeConverter : GenericConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null or a boxed DateTime can be unboxed here; any other type throws.
            var date = (DateTime?)value;
            if (date == null)
            {
                return string.Empty;
            }
            var format = parameter?.ToString()??"dd.MM.yyyy";
            return date?.ToString(format);
        }
    }
}
