/*
 * Renders a nullable TimeSpan as a one-span FormattedString at caption size. A value that passes
 * IsGreatThanZero shows as bold primary "hh:mm", and anything else shows a non-bold secondary
 * "--:--" placeholder.
 */
using System;
using System.Globalization;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Converters
{
    public sealed class NotificationsTimeFormattedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var timeValue = (TimeSpan?) value;
            var result = new FormattedString();
            // Null and any value that IsGreatThanZero rejects, such as zero, both take the
            // placeholder branch.
            if (timeValue != null && timeValue.Value.IsGreatThanZero())
            {
                // The hh\:mm format reads only the hours and minutes components, so days are
                // dropped: 1 day 2 hours 30 minutes shows "02:30".
                result.Spans.Add(SpanBuilderFacade.CreatePrimarySpan(timeValue.Value.ToString(@"hh\:mm"), 
                    FontHelper.CaptionFontSize, 
                    bold:true));
            }
            else
            {
                result.Spans.Add(SpanBuilderFacade.CreateSecondarySpan("--:--", 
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
