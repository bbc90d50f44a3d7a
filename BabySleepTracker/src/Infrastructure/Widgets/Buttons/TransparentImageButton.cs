/*
 * Image button with a transparent normal color, slightly rounded corners and two units of padding,
 * whose tint follows the light or dark primary color.
 */
using BabySleepTracker.Resources;

using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Buttons
{
    public sealed class TransparentImageButton : CustomImageButtonBase
    {
        public TransparentImageButton()
        {
            CornerRadius = 4f;
            Padding = new Thickness(2);
            NormalColor = Color.Transparent;
            this.SetAppThemeColor(TintColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
        }
    }
}
