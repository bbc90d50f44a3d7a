/*
 * A settings row button with four cells: an icon, a caption, a numeric badge and a disclosure
 * arrow. It builds on the Grd grid and Text property supplied by SettingButtonBase. The
 * constructor builds the child views once and keeps references to those that change. After that,
 * OnPropertyChanged copies each bindable property onto its child view whenever the property
 * changes.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButtonWithCounter : SettingButtonBase
    {
        private readonly TintedImage _imgPrimary;
        private readonly Label _lbl;
        private readonly BadgeWidget _badgeWidget;
        public SettingButtonWithCounter()
        {
            CornerRadius = Dimensions.ContentFrameCorners;

            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);

            // Column 0 is fixed at 24 to match the icon size, and column 1 takes the remaining
            // width for the caption. The badge and the arrow take only the width they need.
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(24) });
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Padding = 12;
            Grd.ColumnSpacing = 12;

            // The primary tint is only the starting colour: a later TintColor change overwrites it
            // in OnPropertyChanged.
            _imgPrimary = new TintedImage().Size(24).Column(0)
                .Invoke(img => img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.PrimaryLight, Colors.PrimaryDark));
            Grd.Children.Add(_imgPrimary);

            _lbl = new Label()
              .CenterVertical()
              .FontSize(FontHelper.CaptionFontSize)
              .Column(1)
              .Invoke(lbl => lbl.PrimaryTextColor());
            Grd.Children.Add(_lbl);

            _badgeWidget = new BadgeWidget()
                .CenterVertical()
                .Size(20)
                .Column(2);
            Grd.Children.Add(_badgeWidget);

            TintedImage imgDisclosure = new TintedImage()
                .Size(18)
                .Column(3)
                .Invoke(img => img.Source = Icons.DisclosureIcon)
                .Invoke(img => img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark));
            Grd.Children.Add(imgDisclosure);
        }

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(SettingButtonWithCounter), null, BindingMode.OneWay);
        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(SettingButtonWithCounter), null, BindingMode.OneWay);
        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }

        /// <summary>
        /// The default of -1 raises no change event, so the badge keeps its own initial state until
        /// Counter is given a different value.
        /// </summary>
        public static readonly BindableProperty CounterProperty = BindableProperty.Create(nameof(Counter), typeof(int), typeof(SettingButtonWithCounter), -1, BindingMode.OneWay);
        public int Counter
        {
            get => (int)GetValue(CounterProperty);
            set => SetValue(CounterProperty, value);
        }

        /// <summary>
        /// Each case pushes one property onto its child view. base.OnPropertyChanged is still
        /// called for every name, so change notifications go on as usual.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Text):
                    _lbl.Text = Text;
                    break;
                case nameof(Icon):
                    _imgPrimary.Source = Icon;
                    break;
                case nameof(TintColor):
                    _imgPrimary.TintColor = TintColor;
                    break;
                case nameof(Counter):
                    // The text is always updated, but the badge only shows positive counts. For
                    // example, 3 shows "3", while 0 or -1 sets the text yet hides the badge.
                    _badgeWidget.Text = Counter.ToString();
                    _badgeWidget.IsVisible = Counter > 0;
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }
    }
}
