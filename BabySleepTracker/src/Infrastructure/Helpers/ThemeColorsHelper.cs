/*
 * Binds control colors to light and dark theme values, so they switch when the app theme changes.
 * Also picks a text color that contrasts with a given color.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ThemeColorsHelper
    {
        public static void PageBackground(this VisualElement layout)
        {
            layout.SetAppThemeColor(VisualElement.BackgroundColorProperty, Colors.PageLight, Colors.PageDark);
        }

        /// <summary>
        /// Returns the label as a View so the call can be chained while building a view.
        /// </summary>
        public static View PrimaryTextColor(this Label lbl)
        {
            lbl.SetAppThemeColor(Label.TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
            return lbl;
        }

        public static View SecondaryTextColor(this Label lbl)
        {
            lbl.SetAppThemeColor(Label.TextColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            return lbl;
        }

        public static Color GetTextColorByColor(this Color color)
        {
            // A color that ColorHelper reports as dark gets the dark-theme primary text color; any
            // other gets the light-theme one.
            return ColorHelper.IsDark(color) ? Colors.PrimaryTextDark : Colors.PrimaryTextLight;
        }
    }
}
