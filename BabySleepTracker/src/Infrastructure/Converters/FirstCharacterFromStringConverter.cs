/*
 * Returns whatever StringHelper.GetFullNameAbbreviation makes of the bound value's text.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class FirstCharacterFromStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value reaches the helper as a null string, so the helper alone decides what
            // null yields.
            return StringHelper.GetFullNameAbbreviation(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
