/*
 * Small color computations: transparency and darkness tests, a shade for the pressed state, the
 * first non-transparent background up the parent chain, safe parsing of a hex string, and the
 * light or dark variant of a pair for the running theme.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ColorHelper
    {
        /// <summary>
        /// The default color (nothing set) counts as transparent too.
        /// </summary>
        public static bool IsTransparent(Color color) => color.IsDefault || color.A <= 0;

        /// <summary>
        /// Dark when the perceived brightness is below one half.
        /// </summary>
        public static bool IsDark(Color color) => 0.299 * color.R + 0.587 * color.G + 0.114 * color.B < 0.5;

        /// <summary>
        /// Shifts the luminosity by the given percent: darker for a light color, lighter for a dark one.
        /// </summary>
        public static Color CalculatePressedColor(Color color, int percent)
        {
            var delta = percent / 100d;
            return color.AddLuminosity(IsDark(color) ? delta : -delta);
        }

        /// <summary>
        /// The background of the nearest parent that has one; the page color of the theme if none has.
        /// </summary>
        public static Color FindParentRealColor(Element element)
        {
            for (var parent = element?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is VisualElement visual && !IsTransparent(visual.BackgroundColor))
                {
                    return visual.BackgroundColor;
                }
            }

            return OnTheme(Colors.PageLight, Colors.PageDark);
        }

        /// <summary>
        /// Transparent for an empty or malformed hex string.
        /// </summary>
        public static Color SafeParse(string? hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
            {
                return Color.Transparent;
            }

            try
            {
                return Color.FromHex(hex);
            }
            catch
            {
                return Color.Transparent;
            }
        }

        public static Color OnTheme(Color light, Color dark) => ThemeHelper.IsLightTheme ? light : dark;
    }
}
