/*
 * Settings row whose single label shows a title and an optional detail, followed by a disclosure
 * arrow. A change to either Text or Detail rebuilds the label's whole formatted text from both
 * values. The padding also changes, depending on whether a detail is present.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithVerticalDetail : SettingButtonBase
    {
        // properties
        public static readonly BindableProperty DetailProperty = BindableProperty.Create
            (nameof(Detail), typeof(string), typeof(SettingButtonWithVerticalDetail), null, BindingMode.TwoWay);

        // fields
        private readonly Label _lbl;

        // #### Life circle
        public SettingButtonWithVerticalDetail()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            this.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.InputLight, Colors.InputDark);
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grd.ColumnSpacing = 8;
            // This starting padding matches the detail case; the first change of Text or Detail
            // resets it to fit the content.
            Padding = new Thickness(12d, 8d);

            _lbl = new Label()
                .CenterVertical()
                .Column(0);
            Grd.Children.Add(_lbl);

            TintedImage img = new TintedImage { Source = Icons.DisclosureIcon }
                .Size(18)
                .CenterVertical()
                .Column(1);
            img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            Grd.Children.Add(img);
        }

        // #### Methods
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Text):
                // Both names share one branch because the spans depend on both values, so a change
                // to either one rebuilds the whole string.
                case nameof(Detail):
                {
                    FormattedString formatted = new FormattedString();
                    formatted.Spans.Add(SpanFactory.Primary(Text, FontSizes.Header));
                    // A whitespace-only or null Detail counts as absent. For example, Detail " "
                    // gives only the title span and 12 padding on every side.
                    if (!string.IsNullOrWhiteSpace(Detail))
                    {
                        // Two LineBreak spans separate the title from the secondary detail span.
                        formatted.Spans.Add(new LineBreak(3));
                        formatted.Spans.Add(new LineBreak(3));
                        formatted.Spans.Add(SpanFactory.Secondary(Detail, FontSizes.Header));
                        // With a detail the vertical padding drops to 8 and the horizontal stays
                        // 12; without one it is 12 all around.
                        Padding = new Thickness(12d, 8d);
                    }
                    else
                    {
                        Padding = new Thickness(12d);
                    }

                    _lbl.FormattedText = formatted;
                    break;
                }
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
