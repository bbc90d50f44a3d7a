/*
 * Builds a flat button row on FlatButtonBase, with a caption-sized title label on the left and a
 * small disclosure icon on the right. The background and the icon tint follow the light or dark
 * app theme. The constructor lays out both children once in the base class's Grd.
 * OnPropertyChanged then pushes later changes of Text and ButtonType into them.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Controls.Buttons;

namespace BabySleepTracker.Infrastructure.Controls.Buttons;

public sealed class FlatButton : XamarinForms.Core.Controls.Buttons.FlatButtonBase {
    private readonly Label _lbl;
    private readonly Image _img;
    
    public FlatButton() {
        CornerRadius = BabySleepTracker.Resources.Dimensions.ContentFrameCorners;
        
        this.SetAppThemeColor(
            NormalColorProperty,
            BabySleepTracker.Resources.Colors.InputLight,
            BabySleepTracker.Resources.Colors.InputDark);
        
        // The Star column gives the label all spare width, and the Auto column sizes to the
        // 18-unit icon.
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Star});
        Grd.ColumnDefinitions.Add(new ColumnDefinition {Width = GridLength.Auto});

        Padding = new Thickness(12);
        Grd.ColumnSpacing = 12;
        
        _lbl = new Label()
            .CenterVertical()
            .Font(size: XamarinForms.Core.Helpers.FontHelper.CaptionFontSize);
        _lbl.PrimaryTextColor();
        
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
        _img.Column(1);

        Grd.Children.Add(_img);
    }

    protected override void OnPropertyChanged(string propertyName = null) {
        switch (propertyName) {
            case nameof(Text):
                _lbl.Text = Text;
                break;
            case nameof(ButtonType):
                // Faceless hides the disclosure icon, and any other ButtonType shows it again.
                _img.IsVisible = ButtonType != ButtonType.Faceless;
                break;
        }
        
        // Base is still called so that its own handling of every property, including these, runs
        // after the children are updated.
        base.OnPropertyChanged(propertyName);
    }
}
