/*
 * Combines bound values into one bool: true when every value is a bool and all are true, or, with
 * parameter "i", when all are false.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public class AllTrueMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool[] res = values.OfType<bool>().ToArray();
            // A null or non-bool entry makes res shorter than values, so the result is false; an
            // empty values array yields true.
            var result = parameter?.ToString() == "i" ? res.Length == values.Length && res.All(x => x == false) :
                res.Length == values.Length && res.All(x => x);

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
