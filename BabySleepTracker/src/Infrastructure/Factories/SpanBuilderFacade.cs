/*
 * Builds primary and secondary styled Spans by turning a bold flag into FontAttributes and handing
 * the text to SpanFactory. The overloads without a font size use FontHelper.SecondaryTextFontSize.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using System;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Factories
{
    public static class SpanBuilderFacade
    {
        public static Span CreatePrimarySpan(string text, double fontSize, bool bold = false)
        {
            var fontAttribute = bold ? FontAttributes.Bold : FontAttributes.None;
            var span = SpanFactory.Primary(text, fontSize, fontAttribute);
            return span;
        }

        /// <summary>
        /// A call with only a string and a bool resolves here; passing a double size picks the
        /// three-argument overload instead.
        /// </summary>
        public static Span CreateSecondarySpan(string text, bool bold = false)
        {
            return CreateSecondarySpan(text, FontHelper.SecondaryTextFontSize, bold);
        }

        /// <summary>
        /// Shorthand for bold secondary text at the default secondary font size.
        /// </summary>
        public static Span CreateBoldSecondarySpan(string text)
        {
            return CreateSecondarySpan(text, FontHelper.SecondaryTextFontSize, true);
        }

        public static Span CreateSecondarySpan(string text, double fontSize, bool bold = false)
        {
            var fontAttribute = bold ? FontAttributes.Bold : FontAttributes.None;
            return SpanFactory.Secondary(text, fontSize, fontAttribute);
        }
    }
}
