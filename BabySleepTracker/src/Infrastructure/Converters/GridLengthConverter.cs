using System;
using System.Globalization;

namespace BabySleepTracker.Infrastructure.Converters
{
    /// <summary>
    /// Column width from a flag: the column takes its content's width when the flag is on and
    /// none when it is off.
    /// </summary>
    public sealed class GridLengthConverter : GenericConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? Xamarin.Forms.GridLength.Auto : new Xamarin.Forms.GridLength(0);
        }
    }
}
