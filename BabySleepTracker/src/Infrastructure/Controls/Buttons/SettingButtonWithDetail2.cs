/*
 * A settings row button that shows a caption and an optional detail inside one label, with a
 * disclosure arrow after it. Whenever Text or Detail changes, OnPropertyChanged rebuilds the
 * label's whole FormattedString from both values. It also adjusts the padding to suit whether a
 * detail line is present.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithDetail2 : SettingButtonBase
    {
        private readonly Label _lbl;
        public SettingButtonWithDetail2()
        {
            CornerRadius = Dimensions.ContentFrameCorners;

            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);

            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Grd.ColumnSpacing = 8;
            // This padding holds only until Text or Detail first changes; the rebuild then chooses
            // between (12, 8) and 12.
            Padding = new Thickness(12, 8);

            _lbl = new Label()
              .CenterVertical()
              .FontSize(FontHelper.CaptionFontSize)
              .Column(0)
              .Invoke(lbl => lbl.PrimaryTextColor());
            Grd.Children.Add(_lbl);

            TintedImage imgDisclosure = new TintedImage()
                .Size(18)
                .CenterVertical()
                .Column(1)
                .Invoke(img => img.Source = Icons.DisclosureIcon)
                .Invoke(img => img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark));
            Grd.Children.Add(imgDisclosure);
        }

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingButtonWithDetail2), null);
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                // Both names share one branch because the formatted text always depends on both
                // current values, so changing either one rebuilds everything.
                case nameof(Text):
                case nameof(Detail):
                    FormattedString fs = new FormattedString();

                    fs.Spans.Add(new Span().Text(Text).FontSize(FontHelper.CaptionFontSize).TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
                    // A null, empty or whitespace-only Detail counts as absent. For example, Text
                    // "Theme" with Detail "Dark" gives four spans and padding of 12 horizontally
                    // and 8 vertically. With Detail " ", only the caption span is added and the
                    // padding is 12 on every side.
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
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
