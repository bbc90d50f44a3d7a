/*
 * Tints a tappable rounded border with translucent versions of a light and a dark colour,
 * switching between them with the app theme through the inherited NormalColorProperty.
 */
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls;

public sealed class BorderWithOpacityBackground: BorderWithTap
{
    public BorderWithOpacityBackground()
    {
        CornerRadius = Dimensions.ContentFrameCorners;
        Padding = Dimensions.InputLayoutPadding;
    }
    
    public static readonly BindableProperty ColorModelProperty = BindableProperty.Create(
        propertyName: nameof(ColorModel),
        returnType: typeof(LightDarkModel),
        declaringType: typeof(BorderWithOpacityBackground),
        defaultValue: new LightDarkModel());

    public LightDarkModel ColorModel
    {
        get => (LightDarkModel)GetValue(ColorModelProperty);
        set => SetValue(ColorModelProperty, value);
    }
    
    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        // Runs only when ColorModel is assigned a new non-null value: the shared default instance
        // never reaches this branch, and null leaves the previous tint in place.
        if (propertyName == nameof(ColorModel) && ColorModel is not null)
        {
            var lightColor = ColorModel.Light.WithAlpha(0x18);
            // Dark theme uses alpha 0x30, twice the light theme's 0x18.
            var darkColor = ColorModel.Dark.WithAlpha(0x30);
            
            this.SetAppThemeColor(NormalColorProperty, lightColor, darkColor);
        }

        base.OnPropertyChanged(propertyName);
    }
}
