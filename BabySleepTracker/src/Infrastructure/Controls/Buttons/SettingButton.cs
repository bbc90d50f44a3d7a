/*
 * Builds tappable settings rows. SettingButtonBase creates the layout grid as Content and exposes
 * a bindable Text. SettingButton fills that grid with a label in a star column and a disclosure
 * icon in an auto column. Text reaches the label only through OnPropertyChanged, so the label
 * starts empty until Text is set.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public sealed class SettingButton : SettingButtonBase
    {
        // fields
        private readonly Label _lbl;

        // #### Life circle

        public SettingButton()
        {
            CornerRadius = Dimensions.ContentFrameCorners;
            this.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.InputLight, Colors.InputDark);
            // Grd already exists here because the base constructor runs first. Column 0 takes the
            // leftover width for the label, and column 1 sizes to the 18-unit icon.
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Padding = new Thickness(12);
            Grd.ColumnSpacing = 12;

            _lbl = new Label()
                .CenterVertical()
                .FontSize(FontSizes.Header);
            _lbl.PrimaryTextColor();
            Grd.Children.Add(_lbl);

            TintedImage img = new TintedImage { Source = Icons.DisclosureIcon }
                .Size(18)
                .Column(1);
            // The disclosure icon uses the secondary text colors for each theme, apart from the
            // label's primary color.
            img.SetAppThemeColor(TintedImage.TintColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            Grd.Children.Add(img);
        }

        // #### Methods

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            switch (propertyName)
            {
                // Copies each change of Text onto the label; other property names only reach the
                // base.
                case nameof(Text):
                {
                    _lbl.Text = Text;
                    break;
                }
            }

            base.OnPropertyChanged(propertyName);
        }
    }


    public abstract class SettingButtonBase : BorderWithTap
    {
        // properties
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(SettingButtonBase), null, BindingMode.TwoWay);

        // fields
        protected readonly Grid Grd;

        // #### Life circle
        protected SettingButtonBase()
        {
            // Created in the base constructor so every derived constructor can add columns and
            // children to it before anything else.
            Grd = new Grid();
            Content = Grd;
        }

        // #### methods
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
