/*
 * Lets the user choose a color with separate red, green and blue sliders and returns it as a
 * string result through the popup base. The constructor builds the view, wires the buttons to the
 * base class commands and seeds the view model with the starting hex. Each slider handler rounds
 * its value to a whole number and stores it in the matching view model channel.
 */
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ColorPickerPopup : PopupBaseWithResult<string>
	{
        public ColorPickerPopup(string hex)
		{
			InitializeComponent();

            SetContentAppearance(ctrlContent);

            // Only on Android, the thumb colors follow the light or dark app theme.
            if (Infrastructure.Helpers.DeviceHelper.IsAndroid)
            {
                sldRed.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight, BabySleepTracker.Resources.Colors.SecondaryTextDark);
                sldGreen.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight, BabySleepTracker.Resources.Colors.SecondaryTextDark);
                sldBlue.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight, BabySleepTracker.Resources.Colors.SecondaryTextDark);
            }

            // Cancel and confirm reuse the base popup's dismiss and confirm commands.
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            (BindingContext as ColorPickerPopupViewModel).Init(hex);
        }

        private void Slider_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Math.Round uses banker's rounding by default, so 127.6 becomes 128, 126.5 becomes
            // 126 and 127.5 becomes 128.
            var value = (int)System.Math.Round(e.NewValue);

            (BindingContext as ColorPickerPopupViewModel).Red = value;
        }

        private void SldGreen_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            var value = (int)System.Math.Round(e.NewValue);

            (BindingContext as ColorPickerPopupViewModel).Green = value;
        }

        private void SldBlue_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            var value = (int)System.Math.Round(e.NewValue);

            (BindingContext as ColorPickerPopupViewModel).Blue = value;
        }
    }
}
