/*
 * Multi-binding converter that yields true when every bound value is a bool and at least one is
 * true, or at least one is false when the parameter is "i".
 */
using System.Globalization;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.XamlConverters;

public sealed class AnyMultiConverter : IMultiValueConverter
{
    #region IMultiValueConverter implementation
    
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Any non-bool value, null included, gives false, and an empty array also gives false,
        // since Any finds nothing.
        var boolValues = values.OfType<bool>().ToArray();
        
        return parameter?.ToString() == "i"
            ? boolValues.Length == values.Length && boolValues.Any(x => x == false)
            : boolValues.Length == values.Length && boolValues.Any(x => x);
    }
    
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
    
    #endregion
}
