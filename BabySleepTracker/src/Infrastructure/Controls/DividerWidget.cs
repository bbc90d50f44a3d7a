/*
 * Thin horizontal separator line, half a unit tall by default, coloured with the separator pair
 * for the current light or dark theme.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class DividerWidget : BoxView
    {
        public DividerWidget() : this(0.5)
        {
        }

        public DividerWidget(double height = 0.5)
        {
            this.HeightRequest = height;
            this.SetAppThemeColor(BoxView.ColorProperty, Colors.SeparatorLight, Colors.SeparatorDark);
        }
    }
}
