/*
 * Builds Xamarin.Forms spans for formatted text. Primary and Secondary supply fixed light and dark
 * text colours and default to the body or hint font size, while Default leaves the colours to the
 * caller. All three funnel into Build, which sets text, size and attributes and applies the colour
 * pair through SetAppThemeColor, so the text colour follows the app's light or dark theme.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Factories
{
    public static class SpanFactory
    {
        /// <summary>
        /// The text comes from ToString on any object, so passing null throws. A null
        /// fontAttributes becomes FontAttributes.None; a null fontSize is the size of main text
        /// (of secondary text for Secondary).
        /// </summary>
        public static Span Primary(object text, double? fontSize = null, FontAttributes? fontAttributes = default)
        {
            var primarySpan = Build(text.ToString(), fontSize ?? FontSizes.Body, fontAttributes ?? FontAttributes.None, 
                Colors.PrimaryTextLight, Colors.PrimaryTextDark);

            return primarySpan;
        }
        
        public static Span Secondary(object text, double? fontSize = null, FontAttributes? fontAttributes = default)
        {
            var primarySpan = Build(text.ToString(), fontSize ?? FontSizes.Hint, fontAttributes ?? FontAttributes.None, 
                Colors.SecondaryTextLight, Colors.SecondaryTextDark);

            return primarySpan;
        }
        
        /// <summary>
        /// Uses the body size when fontSize is null; if either colour is omitted no text colour is
        /// set, so the span keeps its unset text colour.
        /// </summary>
        public static Span Default(object text, double? fontSize = null, FontAttributes? fontAttributes = default,
            Color? timeStateLightTextColor = null, Color? timeStateDarkTextColor = null)
        {
            var primarySpan = Build(text.ToString(), fontSize ?? FontSizes.Body, fontAttributes ?? FontAttributes.None,
                timeStateLightTextColor, timeStateDarkTextColor);
            return primarySpan;
        }

        private static Span Build(string text, double fontSize,
            FontAttributes fontAttributes, Color? light, Color? dark)
        {
            var primarySpan = new Span
            {
                Text = text,
                FontSize = fontSize,
                FontAttributes = fontAttributes
            };
            
            // Both colours are required: a single one given alone is ignored rather than applied
            // to both themes.
            if (light is not null && dark is not null) 
                primarySpan.SetAppThemeColor(Span.TextColorProperty, light.Value, dark.Value);

            return primarySpan;
        }
    }
}
