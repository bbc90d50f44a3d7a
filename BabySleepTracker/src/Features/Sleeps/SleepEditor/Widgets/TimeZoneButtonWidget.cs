/*
 * Wraps one label in a tappable input border and copies the bindable Text value into it on every
 * change.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Renderers;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepEditor.Widgets
{
    public sealed class TimeZoneButtonWidget : InputBorderWithTap
    {
        /// <summary>
        /// Defaults to null; the one-way binding means taps never write back to the source.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(TimeZoneButtonWidget),
            null, BindingMode.OneWay);

        private readonly Label _lbl;

        public TimeZoneButtonWidget()
        {
            // Text is still null during construction; later values reach the label through
            // OnPropertyChanged.
            _lbl = new CustomLabel {FontWeight = FontWeightTypeEnum.Medium, Text = Text}.Center().FontSize(FontSizes.Button);
            _lbl.PrimaryTextColor();
            Content = _lbl;
        }

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Other property names go straight to the base without touching the label.
            if (propertyName == nameof(Text))
            {
                _lbl.Text = Text;
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
