/*
 * A settings row button that shows its caption on the left and a detail value on the right,
 * followed by a disclosure arrow. The constructor builds the labels once, and OnPropertyChanged
 * copies Text and Detail into them.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithDetail : SettingButtonBase
    {
        private readonly Label _lbl;
        private readonly Label _lblDetail;
        public SettingButtonWithDetail()
        {
            CornerRadius = Dimensions.ContentFrameCorners;

            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);

            // Column 0 is Auto, so the caption takes its full width first. The detail in the star
            // column gets whatever width is left.
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Grd.ColumnSpacing = 8;
            Padding = 12;

            // There is no Column call here, so the caption sits in column 0 by default.
            _lbl = new Label()
              .CenterVertical()
              .FontSize(FontHelper.CaptionFontSize)
              .Invoke(lbl => lbl.PrimaryTextColor());
            Grd.Children.Add(_lbl);

            _lblDetail = new Label()
              .CenterVertical()
              .End()
              .FontSize(FontHelper.CaptionFontSize)
              .Column(1)
              .Invoke(lbl => lbl.SecondaryTextColor());
            // Because the detail only gets the leftover width, a long detail is cut at the end
            // rather than wrapping or pushing the arrow out of the row.
            _lblDetail.LineBreakMode = LineBreakMode.TailTruncation;
            Grd.Children.Add(_lblDetail);

            TintedImage imgDisclosure = new TintedImage()
                .Size(18)
                .Column(2)
                .Invoke(img => img.Source = Icons.DisclosureIcon)
                .Invoke(img => img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark));
            Grd.Children.Add(imgDisclosure);
        }

        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(SettingButtonWithDetail), null);
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                // The two properties map one-to-one onto the two labels. Any other name goes
                // straight through to the base.
                case nameof(Text):
                    _lbl.Text = Text;
                    break;
                case nameof(Detail):
                    _lblDetail.Text = Detail;
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }
    }

}
