/*
 * Turns a bound DateTime or null into display text through StringManager, using the converter
 * parameter, if any, as the format string.
 */
using System.Globalization;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.XamlConverters;

public sealed class DateFormattedConverter : GenericConverter
{
    #region Inherited members
    
    /// <summary>
    /// A non-null value that is not a DateTime makes the cast throw.
    /// </summary>
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return StringManager.GetDateInputFormattedString(input: (DateTime?)value, format: parameter?.ToString());
    }
    
    #endregion
}
