/*
 * Turns a bound permission status into its localized title.
 */
using System.Globalization;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.XamlConverters;

/// <summary>
/// Any bound value that is not a PermissionStatus, null included, yields string.Empty rather than a
/// title, so the label shows blank instead of the conversion throwing.
/// </summary>
public sealed class PermissionStatusConverter : GenericConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is PermissionStatus status ? L10nHelper.GetAppTransparencyTitle(status) : string.Empty;
    }
}
