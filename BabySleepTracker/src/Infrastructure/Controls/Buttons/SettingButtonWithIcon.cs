/*
 * Settings row with a leading icon: a fixed 24-unit column for a tinted icon, a star column for
 * the text and an auto column for the disclosure arrow. Text, Icon and TintColor are bindable, and
 * OnPropertyChanged copies each one onto its own child view. The children therefore change only
 * when their property changes.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithIcon : SettingButtonBase
    {
        // properties
        public static readonly BindableProperty IconProperty = BindableProperty.Create
            (nameof(Icon), typeof(ImageSource), typeof(SettingButtonWithIcon), null, BindingMode.TwoWay);

        public static readonly BindableProperty TintColorProperty = BindableProperty.Create
            (nameof(TintColor), typeof(Color), typeof(SettingButtonWithIcon), null, BindingMode.TwoWay);

        // fields
        private readonly TintedImage _imgPrimary;
        private readonly Label _lbl;

        // #### Life circle
        public SettingButtonWithIcon()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            this.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.InputLight, Colors.InputDark);
            // The fixed 24 width matches the leading icon's size, the star column gives the label
            // all remaining width, and the auto column fits the 18-unit arrow.
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Padding = new Thickness(12);
            Grd.ColumnSpacing = 12;

            _imgPrimary = new TintedImage()
                .Size(24)
                .Column(0);
            Grd.Children.Add(_imgPrimary);

            _lbl = new Label();
            // The label is placed in column 1, between the icon and the arrow; the header font and
            // primary text color match SettingButton.
            _lbl.CenterVertical()
                .FontSize(FontSizes.Header)
                .PrimaryTextColor()
                .Column(1);
            Grd.Children.Add(_lbl);

            TintedImage img = new TintedImage { Source = Icons.DisclosureIcon }
                .Size(18)
                .Column(2);
            img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            Grd.Children.Add(img);
        }

        // #### Methods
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

        /// <summary>
        /// Each case forwards exactly one property to one child view. Names not listed fall through
        /// to the base with no local effect.
        /// </summary>
        protected override void OnPropertyChanged(string? propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Text):
                {
                    _lbl.Text = Text;
                    break;
                }
                case nameof(Icon):
                {
                    _imgPrimary.Source = Icon;
                    break;
                }
                case nameof(TintColor):
                {
                    // TintColor affects only the leading icon; the disclosure arrow keeps its
                    // theme tint set in the constructor.
                    _imgPrimary.TintColor = TintColor;
                    break;
                }
            }

            // Called after the switch for every name, so base handling of inherited properties
            // such as Content and CornerRadius still happens.
            base.OnPropertyChanged(propertyName);
        }
    }
}
