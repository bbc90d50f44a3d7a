/*
 * Settings row that combines a leading tinted icon with a title and optional detail in one label,
 * followed by a disclosure arrow in a three-column grid. Text and Detail together rebuild the
 * label's formatted text and adjust the padding, while Icon and TintColor each go straight to the
 * leading image. Every child is vertically centered, so a two-part label keeps the icon and arrow
 * aligned to its middle.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithVerticalDetailAndIcon : SettingButtonBase
    {
        // properties
        public static readonly BindableProperty DetailProperty = BindableProperty.Create
            (nameof(Detail), typeof(string), typeof(SettingButtonWithVerticalDetailAndIcon), null, BindingMode.TwoWay);

        public static readonly BindableProperty IconProperty = BindableProperty.Create
            (nameof(Icon), typeof(ImageSource), typeof(SettingButtonWithVerticalDetailAndIcon), null, BindingMode.TwoWay);

        public static readonly BindableProperty TintColorProperty = BindableProperty.Create
            (nameof(TintColor), typeof(Color), typeof(SettingButtonWithVerticalDetailAndIcon), null, BindingMode.TwoWay);

        // fields
        private readonly TintedImage _imgPrimary;
        private readonly Label _lbl;

        // #### Life circle
        public SettingButtonWithVerticalDetailAndIcon()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            this.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.InputLight, Colors.InputDark);
            // The 24-unit first column fits the icon's size, the star column holds the label, and
            // the auto column sizes to the 18-unit arrow.
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grd.ColumnSpacing = 12;
            // This padding lasts only until the first Text or Detail change, which sets it to 12
            // by 8 or 12 all around.
            Padding = new Thickness(12);

            _imgPrimary = new TintedImage()
                .Size(24)
                .CenterVertical()
                .Column(0);
            Grd.Children.Add(_imgPrimary);

            // The label has no font or color of its own, because the span factory supplies them
            // for each span.
            _lbl = new Label()
                .CenterVertical()
                .Column(1);
            Grd.Children.Add(_lbl);

            TintedImage img = new TintedImage { Source = Icons.DisclosureIcon }
                .Size(18)
                .CenterVertical()
                .Column(2);
            img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            Grd.Children.Add(img);
        }

        // #### Methods
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Text):
                // Either property rebuilds the full string from the current Text and Detail, so
                // the spans never carry a stale value.
                case nameof(Detail):
                {
                    FormattedString formatted = new FormattedString();
                    formatted.Spans.Add(SpanFactory.Primary(Text, FontSizes.Header));
                    // Null, empty or whitespace-only Detail shows the title alone. For example,
                    // Detail "Off" adds two LineBreak spans and a secondary span, and the padding
                    // becomes 12 horizontal and 8 vertical.
                    if (!string.IsNullOrWhiteSpace(Detail))
                    {
                        formatted.Spans.Add(new LineBreak(3));
                        formatted.Spans.Add(new LineBreak(3));
                        formatted.Spans.Add(SpanFactory.Secondary(Detail, FontSizes.Header));
                        Padding = new Thickness(12d, 8d);
                    }
                    else
                    {
                        // Single-part label: equal 12 padding on all sides.
                        Padding = new Thickness(12d);
                    }

                    _lbl.FormattedText = formatted;
                    break;
                }
                case nameof(Icon):
                {
                    // The source goes only to the leading image; the arrow keeps the disclosure
                    // icon it was given in the constructor.
                    _imgPrimary.Source = Icon;
                    break;
                }
                case nameof(TintColor):
                {
                    // Overrides only the leading icon's tint; the arrow's theme colors from the
                    // constructor stay as they are.
                    _imgPrimary.TintColor = TintColor;
                    break;
                }
            }

            // The base call runs for every name, including those handled above.
            base.OnPropertyChanged(propertyName);
        }
    }
}
