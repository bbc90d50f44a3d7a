/*
 * Maps a bool to the localized On or Off text.
 */
using System;
using System.Globalization;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class OnOffConverter : GenericConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value makes the unboxing cast throw.
            return (bool)value ? LocalizedResources.On : LocalizedResources.Off;
        }
    }
}
