/*
 * Tappable counterpart of InputBorder: same corner radius and padding, but the input theme colors
 * go to BorderWithTap's NormalColorProperty instead of BackgroundColor.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Borders
{
    public class InputBorderWithTap : BorderWithTap
    {
        // #### Life circle
        public InputBorderWithTap()
        {
            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = Dimensions.InputLayoutPadding;
        }
    }
}
