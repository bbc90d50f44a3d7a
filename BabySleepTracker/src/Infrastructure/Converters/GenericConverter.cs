/*
 * Base for one-way value converters: subclasses implement the full Convert, and a one-argument
 * overload lets code call it directly.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Converters
{
    public abstract class GenericConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object Convert(object value)
        {
            // No target type and no parameter are passed, so subclasses fall back to their
            // defaults, with the current UI culture.
            return Convert(value, null, null, CultureInfo.CurrentUICulture);
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
