/*
 * Builds a two-line flat button. A caption title sits above a bold, tail-truncated detail, both in
 * the left column, and a disclosure icon on the right is centred vertically across both lines. The
 * background and the icon tint follow the light or dark app theme. The constructor lays out the
 * children once. OnPropertyChanged then copies Text and Detail into the labels and toggles the
 * icon by ButtonType.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Controls.Buttons;
using XamarinForms.Core.Controls.Renderers;

namespace BabySleepTracker.Infrastructure.Controls.Buttons;

public sealed class FlatButtonWithDetail2 : XamarinForms.Core.Controls.Buttons.FlatButtonBase {
    /// <summary>
    /// The name matches nameof(Detail), which OnPropertyChanged relies on to route changes to the
    /// detail label.
    /// </summary>
    public static readonly BindableProperty DetailProperty
        = BindableProperty.Create(nameof(Detail), typeof(string), typeof(FlatButtonWithDetail2));

    private readonly Label _lbl, _lblDetail;
    private readonly Image _img;
    
    public FlatButtonWithDetail2() {
        CornerRadius = BabySleepTracker.Resources.Dimensions.ContentFrameCorners;
        
        this.SetAppThemeColor(
            NormalColorProperty,
            BabySleepTracker.Resources.Colors.InputLight,
            BabySleepTracker.Resources.Colors.InputDark);
        
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Star});
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Auto});

        // Two Auto rows stack the title and the detail, each row sized to the height of its own
        // text.
        Grd.RowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});
        Grd.RowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});

        Grd.ColumnSpacing = 8;
        // The row gap comes from DeviceHelper.OnPlatform, so it is either 6 or 4 depending on the
        // platform.
        Grd.RowSpacing = XamarinForms.Core.Helpers.DeviceHelper.OnPlatform(6, 4);
        // Padding is 12 on the left and right and 8 on the top and bottom, which keeps the
        // two-line row compact.
        Padding = new Thickness(12, 8);

        _lbl = new Label {LineBreakMode = LineBreakMode.TailTruncation}
            .Column(0)
            .Row(0)
            .CenterVertical()
            .Font(size: XamarinForms.Core.Helpers.FontHelper.CaptionFontSize);
        _lbl.PrimaryTextColor();
        
        Grd.Children.Add(_lbl);

        _lblDetail = new CustomLabel {FontWeight = FontWeightTypeEnum.Bold, FontSize = XamarinForms.Core.Helpers.FontHelper.PrimaryTextFontSize, LineBreakMode = LineBreakMode.TailTruncation}
                     .Column(0)
                     .Row(1)
                     .CenterVertical();
        _lblDetail.SecondaryTextColor();
        
        Grd.Children.Add(_lblDetail);

        _img = new TintedImage
            {
                HeightRequest = 18,
                WidthRequest = 18,
                Source = BabySleepTracker.Resources.Icons.DisclosureIcon,
                VerticalOptions = LayoutOptions.Center
            };
        _img.SetAppThemeColor(
            TintedImage.TintColorProperty,
            BabySleepTracker.Resources.Colors.SecondaryTextLight,
            BabySleepTracker.Resources.Colors.SecondaryTextDark);
        // RowSpan(2), together with centred VerticalOptions, keeps the icon midway between the
        // title row and the detail row.
        _img.Column(1)
            .Row(0)
            .RowSpan(2);

        Grd.Children.Add(_img);
    }

    public string Detail {
        get => (string) GetValue(DetailProperty);
        set => SetValue(DetailProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null) {
        switch (propertyName) {
            case nameof(Text):
                _lbl.Text = Text;
                break;
            case nameof(Detail):
                _lblDetail.Text = Detail;
                break;
            case nameof(ButtonType):
                // Faceless hides the icon, and every other ButtonType shows it.
                _img.IsVisible = ButtonType != ButtonType.Faceless;
                break;
        }
        
        base.OnPropertyChanged(propertyName);
    }
}
