/*
 * Renders a nullable TimeSpan as a one-span FormattedString at caption size. Any value, zero
 * included, shows as bold primary "hh:mm", while null shows the localized Time placeholder in
 * non-bold secondary style.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Factories;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class TimeFormattedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var timeValue = (TimeSpan?) value;
            var result = new FormattedString();
            // Unlike NotificationsTimeFormattedConverter, this checks only for null, so a zero
            // span shows "00:00".
            if (timeValue != null)
            {
                // The hh format is the hours component, so whole days are left out: 1 day 3 hours
                // shows "03:00".
                result.Spans.Add(SpanBuilderFacade.CreatePrimarySpan(timeValue.Value.ToString(@"hh\:mm"), 
                    FontHelper.CaptionFontSize, 
                    bold:true));
            }
            else
            {
                result.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(LocalizedResources.Time, 
                    FontHelper.CaptionFontSize, 
                    bold:false));
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
