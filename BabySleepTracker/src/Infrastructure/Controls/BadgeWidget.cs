/*
 * Shows a short bold caption on a small rounded border, copying the bindable Text into an inner
 * label and choosing the label's text colour from the background colour.
 */
using System.Runtime.CompilerServices;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls;

public sealed class BadgeWidget : Border
{
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        propertyName: nameof(Text),
        returnType: typeof(string),
        declaringType: typeof(BadgeWidget));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    private readonly Label _lbl;
    public BadgeWidget()
    {
        CornerRadius = 4;
        HeightRequest = 20;
        
        _lbl = new Label { LineBreakMode = LineBreakMode.NoWrap }
            .Font(size: FontSizes.Smallest, bold: true)
            .Center()
            .Margin(4, 0);
        
        this.PageBackground();
        Content = _lbl;
    }
    

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // The Border base constructor sets BackgroundColor before _lbl is assigned, so callbacks
        // can arrive while the label is still null.
        switch (propertyName)
        {
            case nameof(Text):
                if (_lbl != null)
                    _lbl.Text = Text;
                break;
            case nameof(BackgroundColor):
                // The same colour is passed for light and dark themes, so the text colour follows
                // only the background and not the app theme.
                _lbl?.SetAppThemeColor(Label.TextColorProperty, 
                    ThemeColorsHelper.GetTextColorByColor(BackgroundColor),
                    ThemeColorsHelper.GetTextColorByColor(BackgroundColor));
                break;
        }
        base.OnPropertyChanged(propertyName);
    }
}
