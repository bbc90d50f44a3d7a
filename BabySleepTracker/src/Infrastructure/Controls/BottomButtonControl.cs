using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    /// <summary>
    /// Full-width primary button at the bottom of an editor page; ButtonCommand is another name
    /// for Command.
    /// </summary>
    public sealed class BottomButtonControl : CustomButtonBase
    {
        public static readonly BindableProperty ButtonCommandProperty = CommandProperty;

        // #### Life circle

        public BottomButtonControl()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = new Thickness(16, 14);
            this.SetAppThemeColor(NormalColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
            this.SetAppThemeColor(TextColorProperty, Colors.PrimaryInverseTextLight, Colors.PrimaryInverseTextDark);
        }
    }
}
