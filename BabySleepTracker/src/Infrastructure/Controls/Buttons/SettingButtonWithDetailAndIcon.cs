/*
 * A settings row button with a leading tinted icon, then a label holding the caption and an
 * optional detail, then a disclosure arrow. OnPropertyChanged is the only place the child views
 * are updated. Text and Detail rebuild the label's FormattedString together, while Icon and
 * TintColor go straight to the icon image. The padding follows whether a detail line is shown.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithDetailAndIcon : SettingButtonBase
    {
        private readonly TintedImage _imgPrimary;
        private readonly Label _lbl;
        public SettingButtonWithDetailAndIcon()
        {
            CornerRadius = Dimensions.ContentFrameCorners;

            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);

            // The first column is fixed at 24 to match the icon size. The star column gives the
            // label all the remaining width, and the arrow column sizes to its content.
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Grd.ColumnSpacing = 12;
            Padding = 12;

            // Unlike the other cells, the icon has no theme tint set here, so its colour comes
            // only from TintColor.
            _imgPrimary = new TintedImage().Size(24).CenterVertical().Column(0);
            Grd.Children.Add(_imgPrimary);

            // No font size is set on the label itself, because each span carries its own size.
            _lbl = new Label()
              .CenterVertical()
              .Column(1)
              .Invoke(lbl => lbl.PrimaryTextColor());
            Grd.Children.Add(_lbl);

            TintedImage imgDisclosure = new TintedImage()
                .Size(18)
                .CenterVertical()
                .Column(2)
                .Invoke(img => img.Source = Icons.DisclosureIcon)
                .Invoke(img => img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark));
            Grd.Children.Add(imgDisclosure);
        }

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingButtonWithDetailAndIcon), null);
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(SettingButtonWithDetailAndIcon), null, BindingMode.OneWay);
        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(SettingButtonWithDetailAndIcon), null, BindingMode.OneWay);
        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Text):
                // Either property change rebuilds the full text from both current values, so the
                // two never fall out of step.
                case nameof(Detail):
                    FormattedString fs = new FormattedString();

                    fs.Spans.Add(new Span().Text(Text).FontSize(FontHelper.CaptionFontSize).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
                    // A blank or whitespace-only Detail leaves just the caption and resets the
                    // padding to 12 on every side. A real detail adds two line-break spans and the
                    // detail span, and the vertical padding becomes 8.
                    if (!string.IsNullOrWhiteSpace(Detail))
                    {
                        fs.Spans.Add(new LineBreak(4));
                        fs.Spans.Add(new LineBreak(4));
                        fs.Spans.Add(new Span().Text(Detail).FontSize(FontHelper.PrimaryTextFontSize).TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));

                        Padding = new Thickness(12, 8);
                    }
                    else
                    {
                        Padding = 12;
                    }

                    _lbl.FormattedText = fs;
                    break;
                // Icon and TintColor affect only the image, so changing them leaves the label and
                // the padding untouched.
                case nameof(Icon):
                    _imgPrimary.Source = Icon;
                    break;
                case nameof(TintColor):
                    _imgPrimary.TintColor = TintColor;
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
