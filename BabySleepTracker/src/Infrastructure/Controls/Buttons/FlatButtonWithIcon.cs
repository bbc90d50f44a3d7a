/*
 * Builds a flat button row with a caller-supplied leading icon, a caption title and a trailing
 * disclosure icon, on a background that follows the light or dark app theme. Icon and TintColor
 * are bindable, and OnPropertyChanged forwards them to the leading image. It also copies Text to
 * the label and turns ButtonType into the disclosure icon's visibility. The leading image stays
 * empty until Icon is set.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Controls.Buttons;

namespace BabySleepTracker.Infrastructure.Controls.Buttons;

public sealed class FlatButtonWithIcon : FlatButtonBase {
    public static readonly BindableProperty IconProperty
        = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(FlatButtonWithIcon));
    
    /// <summary>
    /// Applied only to the leading image, while the disclosure icon keeps its theme tint.
    /// </summary>
    public static readonly BindableProperty TintColorProperty
        = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(FlatButtonWithIcon));
    
    private readonly TintedImage _imgPrimary;
    private readonly Label _lbl;
    private readonly TintedImage _img;
    
    public FlatButtonWithIcon() {
        CornerRadius = BabySleepTracker.Resources.Dimensions.ContentFrameCorners;
        this.SetAppThemeColor(NormalColorProperty, BabySleepTracker.Resources.Colors.InputLight, BabySleepTracker.Resources.Colors.InputDark);
     
        // The fixed 24-unit first column matches the 24x24 leading image, so the title starts at
        // the same position whether or not Icon is set.
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(24)});
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Star});
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Auto});

        Padding = new Thickness(12);
        Grd.ColumnSpacing = 12;
        
        _imgPrimary = new TintedImage {HeightRequest = 24, WidthRequest = 24}.Column(0);
        Grd.Children.Add(_imgPrimary);
        
        // The label is created first and then styled in a separate chained call. The markup
        // helpers return the same label, so _lbl holds the configured instance.
        _lbl = new Label();
        _lbl.CenterVertical()
            .Font(size: XamarinForms.Core.Helpers.FontHelper.CaptionFontSize)
            .PrimaryTextColor()
            .Column(1);
        
        Grd.Children.Add(_lbl);

        _img = new TintedImage
            {
                HeightRequest = 18,
                WidthRequest = 18,
                Source = BabySleepTracker.Resources.Icons.DisclosureIcon
            };
        _img.SetAppThemeColor(
            TintedImage.TintColorProperty,
            BabySleepTracker.Resources.Colors.SecondaryTextLight,
            BabySleepTracker.Resources.Colors.SecondaryTextDark);
        _img.Column(2);

        Grd.Children.Add(_img);
    }

    public ImageSource Icon {
        get => (ImageSource) GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }
    
    public Color TintColor {
        get => (Color) GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
    
    protected override void OnPropertyChanged(string propertyName = null) {
        switch (propertyName) {
            case nameof(Text):
                _lbl.Text = Text;
                break;
            case nameof(ButtonType):
                _img.IsVisible = ButtonType != ButtonType.Faceless;
                break;
            case nameof(Icon):
                _imgPrimary.Source = Icon;
                break;
            case nameof(TintColor):
                // TintColor reaches the leading image only through a change notification, so a
                // value that never differs from the property's default is never copied.
                _imgPrimary.TintColor = TintColor;
                break;
        }
        
        base.OnPropertyChanged(propertyName);
    }
}
