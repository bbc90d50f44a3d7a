/*
 * Multi-binding converter that yields true only when every bound value is a bool and all are true,
 * or all are false when the parameter is "i".
 */
using System.Globalization;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.XamlConverters;

public class AllTrueMultiConverter : IMultiValueConverter
{
    #region IMultiValueConverter implementation
    
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-bool values such as null make the result false, while an empty values array gives
        // true in either mode.
        var boolValues = values.OfType<bool>().ToArray();
        
        return parameter?.ToString() == "i"
            ? boolValues.Length == values.Length && boolValues.All(x => x == false)
            : boolValues.Length == values.Length && boolValues.All(x => x);
    }
    
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
    
    #endregion
}
