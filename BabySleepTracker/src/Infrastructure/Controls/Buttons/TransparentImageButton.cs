/*
 * Image button with a transparent resting color, small rounded corners and thin padding, tinted
 * with the theme's primary colors in light and dark mode.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class TransparentImageButton : CustomImageButtonBase
    {
        // #### Life circle

        public TransparentImageButton()
        {
            CornerRadius = 4f;
            Padding = new Thickness(2);

            NormalColor = Color.Transparent;
            this.SetAppThemeColor(TintColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
        }
    }
}
