/*
 * Turns a nullable DateTime into a FormattedString with one span at caption size. A date becomes
 * bold primary text, and a missing date becomes the localized Date placeholder in non-bold
 * secondary style.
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
    public sealed class DateFormattedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dateValue = (DateTime?) value;
            var result = new FormattedString();
            if (dateValue.HasValue)
            {
                // A null parameter falls back to "dd MMM", so 5 March prints as "05 Mar" in an
                // English culture. Month names come from the thread's current culture, not from
                // the culture argument.
                var format = parameter?.ToString()??"dd MMM";
                result.Spans.Add(SpanBuilderFacade.CreatePrimarySpan(dateValue.Value.ToString(format), 
                    FontHelper.CaptionFontSize, 
                    bold:true));
            }
            else
            {
                result.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(LocalizedResources.Date, 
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
