/*
 * Chooses a text color for a bound background Color by handing it to
 * ThemeColorsHelper.GetTextColorByColor.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class DynamicTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a Color; null or any other type makes the unboxing cast
            // throw.
            return ThemeColorsHelper.GetTextColorByColor((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
