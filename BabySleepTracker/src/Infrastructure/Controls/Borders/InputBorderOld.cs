/*
 * A Border with a light or dark theme background, a corner radius of 10 and the shared input
 * padding, used to frame input areas.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Borders
{
    public class InputBorderOld : Border
    {
        public InputBorderOld()
        {
            this.SetAppThemeColor(BackgroundColorProperty, Colors.InputLight, Colors.InputDark);

            CornerRadius = 10;
            Padding = Dimensions.InputLayoutPadding;
        }
    }
}
