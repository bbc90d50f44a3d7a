/*
 * Tappable counterpart of InputBorder that applies the same corner radius and padding, but puts
 * the theme input color on NormalColor instead of BackgroundColor.
 */
using BabySleepTracker.Infrastructure.Widgets.Layouts;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Borders
{
    public class InputBorderWithTap : BorderWithTap
    {
        public InputBorderWithTap()
        {
            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = Dimensions.InputLayoutPadding;
        }
    }
}
