/*
 * A button with the shared frame corner radius, 16 by 10 padding and a primary text colour that
 * follows the light or dark theme; it sets no background colour of its own.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class TransparentButton : CustomButtonBase
    {
        public TransparentButton()
        {
            CornerRadius = Dimensions.ContentFrameCorners;

            Padding = new Thickness(16, 10);

            this.SetAppThemeColor(TextColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
        }
    }
}
