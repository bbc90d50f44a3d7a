/*
 * A tappable border whose normal colour follows the app's light or dark theme. It takes the two
 * colours from a bindable `ColorModel`, which defaults to transparent for both.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.DayNotes.List.Widgets
{
    public sealed class NoteLayoutWidget : BorderWithTap
    {
        public static readonly BindableProperty ColorModelProperty = BindableProperty.Create(nameof(ColorModel),
            typeof(LightDarkModel), typeof(NoteLayoutWidget), new LightDarkModel(Color.Transparent, Color.Transparent),
            BindingMode.OneWay);
        public LightDarkModel ColorModel
        {
            get => (LightDarkModel)GetValue(ColorModelProperty);
            set => SetValue(ColorModelProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(ColorModel))
            {
                // The theme binding is set again each time `ColorModel` changes, so `NormalColor`
                // switches between the current `Light` and `Dark` values.
                this.SetAppThemeColor(NormalColorProperty, ColorModel.Light, ColorModel.Dark);
            }
            
            base.OnPropertyChanged(propertyName);
        }
    }
}
