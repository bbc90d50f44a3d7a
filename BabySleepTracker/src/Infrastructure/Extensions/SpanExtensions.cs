/*
 * Fluent setters for a span built in code: its text, font size with attributes, and a text colour
 * for the light and the dark theme.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class SpanExtensions
    {
        public static Span Text(this Span span, string text)
        {
            span.Text = text;
            return span;
        }

        public static Span Font(this Span span, double size, FontAttributes attributes = FontAttributes.None)
        {
            span.FontSize = size;
            span.FontAttributes = attributes;
            return span;
        }

        public static Span TextColor(this Span span, Color light, Color dark)
        {
            span.SetAppThemeColor(Span.TextColorProperty, light, dark);
            return span;
        }
    }
}
