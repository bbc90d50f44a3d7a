/*
 * Reduces any bound value to a bool for visibility. Numbers must be positive, strings non-blank,
 * and sequences and formatted strings non-empty. Null is false, bools pass through, and any other
 * object is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class ToVisibilityConverter : GenericConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // IEnumerable<object> matches through covariance only for sequences of reference
            // types, so a List<int> falls to the default and is true even when empty. Long and
            // decimal are also true, even at zero.
            var result = value switch
            {
               null => false,
               int number => number > 0,
               double number => number > 0,
               float number => number > 0,
               bool boolean => boolean,
               string text => !string.IsNullOrWhiteSpace(text),
               IEnumerable<object> enumerable => enumerable.Any(),
               FormattedString formatted => formatted.Spans.Any(),
               _ => true
            };
      
            var flagString = parameter as string ?? string.Empty;
            // Any parameter containing "i" inverts the result: null with "i" gives true.
            if (flagString.Contains("i"))
            {
                result = !result;
            }
            return result;
        }
    }
}
