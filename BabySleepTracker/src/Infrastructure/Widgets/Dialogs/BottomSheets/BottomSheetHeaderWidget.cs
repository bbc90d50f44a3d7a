/*
 * Shows a bottom-sheet header as one label whose formatted text is rebuilt from the Text and
 * Detail properties. Whenever either changes, UpdateText builds a fresh FormattedString and
 * replaces the label's text with it. The string holds a bold title span, then, if Detail is set,
 * two line breaks and a smaller secondary span.
 */
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Dialogs.BottomSheets
{
    public sealed class BottomSheetHeaderWidget : ContentView
    {
        private readonly Label _lbl;

        public BottomSheetHeaderWidget()
        {
            // The inner label is created once; every update swaps its FormattedText rather than
            // the view.
            _lbl = new Label();
            Content = _lbl;
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(BottomSheetHeaderWidget),
            default(string),
            BindingMode.OneWay);

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(
            nameof(Detail),
            typeof(string),
            typeof(BottomSheetHeaderWidget),
            default(string),
            BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Text) || propertyName == nameof(Detail))
            {
                UpdateText();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void UpdateText()
        {
            var formattedText = new FormattedString();

            if (!string.IsNullOrEmpty(Text))
            {
                formattedText.Spans.Add(
                    SpanFactory.Primary(
                        Text,
                        DeviceHelper.OnPlatform(FontSizes.Header, 18d),
                        FontAttributes.Bold));
            }


            // With only Detail set, the result starts with the two line breaks, leaving blank
            // lines above the detail. With both empty, the label gets an empty formatted string.
            if (!string.IsNullOrEmpty(Detail))
            {
                // Two breaks leave one empty line between the title and the detail.
                formattedText.Spans.Add(new LineBreak());
                formattedText.Spans.Add(new LineBreak());
                formattedText.Spans.Add(
                    SpanFactory.Secondary(Detail, FontSizes.Hint));
            }

            _lbl.FormattedText = formattedText;
        }
    }
}
