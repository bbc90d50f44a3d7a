using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Button drawn in the primary colours while IsValid and in the input colours otherwise; the
    /// command still runs when invalid, so it can tell the user what is missing.
    /// </summary>
    public sealed class ButtonWithState : CustomButtonBase
    {
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(
            nameof(IsValid), typeof(bool), typeof(ButtonWithState), true,
            propertyChanged: (b, _, _) => ((ButtonWithState)b).UpdateColors());

        // #### Life circle

        public ButtonWithState()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            Padding = new Thickness(16, 10);
            UpdateColors();
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        private void UpdateColors()
        {
            if (IsValid)
            {
                this.SetAppThemeColor(NormalColorProperty, Colors.PrimaryLight, Colors.PrimaryDark);
                this.SetAppThemeColor(TextColorProperty, Colors.PrimaryInverseTextLight, Colors.PrimaryInverseTextDark);
            }
            else
            {
                this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);
                this.SetAppThemeColor(TextColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            }
        }
    }
}
