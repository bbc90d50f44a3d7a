/*
 * Combines bound values into one bool: true when every value is a bool and at least one is true,
 * or, with parameter "i", at least one is false.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class AnyMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool[] res = values.OfType<bool>().ToArray();
            // Any non-bool entry forces false; {true, false} gives true in both modes, and an
            // empty values array gives false.
            var result = parameter?.ToString() == "i" ? res.Length == values.Length && res.Any(x => x == false) :
                res.Length == values.Length && res.Any(x => x);

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
