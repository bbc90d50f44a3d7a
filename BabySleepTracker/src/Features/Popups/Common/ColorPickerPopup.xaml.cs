/*
 * Lets the user pick a color with red, green and blue sliders, starting from a hex string, in a
 * popup that returns a string result. The constructor wires cancel and confirm to the base popup's
 * commands and seeds the BindingContext view model with the hex. Each slider change is rounded and
 * written to its channel on that view model.
 */
using System;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPopup : PopupBaseWithResult<string>
    {
        public ColorPickerPopup(string hex, string text)
        {
            InitializeComponent();
            SetContentAppearance(ctrlContent);

            // A null caption falls back to the localized default color label.
            lblText.Text = text ?? BabySleepTracker.Resources.LocalizedResources.TextColor;

            //thumb won't work correctly in android without manual implementation
            if (DeviceHelper.IsAndroid)
            {
                // Each thumb takes the light or dark secondary text color, depending on the
                // current app theme.
                sldRed.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight,
                    BabySleepTracker.Resources.Colors.SecondaryTextDark);
                sldGreen.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight,
                    BabySleepTracker.Resources.Colors.SecondaryTextDark);
                sldBlue.SetAppThemeColor(Slider.ThumbColorProperty, BabySleepTracker.Resources.Colors.SecondaryTextLight,
                    BabySleepTracker.Resources.Colors.SecondaryTextDark);
            }

            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            ((ColorPickerPopupViewModel) BindingContext).Init(hex);
        }

        private void Slider_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Math.Round rounds halves to even, so 127.5 gives 128 and 128.5 also gives 128.
            int v = (int) Math.Round(e.NewValue);
            ((ColorPickerPopupViewModel) BindingContext).Red = v;
        }

        private void SldGreen_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            int v = (int) Math.Round(e.NewValue);
            ((ColorPickerPopupViewModel) BindingContext).Green = v;
        }

        private void SldBlue_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            int v = (int) Math.Round(e.NewValue);
            ((ColorPickerPopupViewModel) BindingContext).Blue = v;
        }
    }
}
