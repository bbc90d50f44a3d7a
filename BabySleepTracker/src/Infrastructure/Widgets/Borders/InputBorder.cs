/*
 * Border styled as an input field, with a background that follows the app theme and the shared
 * corner radius and padding from Dimensions.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Borders
{
    public class InputBorder : Border
    {
        public InputBorder()
        {
            this.SetAppThemeColor(BackgroundColorProperty, Colors.InputLight, Colors.InputDark);
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = Dimensions.InputLayoutPadding;
        }
    }
}
