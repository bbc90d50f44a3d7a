/*
 * Parses a hex color string into a Color, using white when the bound value is null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null gets the default; any other value's ToString text goes straight to
            // Color.FromHex.
            var stringValue = value?.ToString() ?? "#FFFFFF";
            return Color.FromHex(stringValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
