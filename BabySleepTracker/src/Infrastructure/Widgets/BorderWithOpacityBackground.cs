/*
 * Tints a tappable rounded border from a hex color string: each ColorHex change turns the parsed
 * color into a translucent fill for both light and dark themes, falling back to the theme input
 * colors.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Widgets.Layouts;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets;

public sealed class BorderWithOpacityBackground : BorderWithTap
{
    public static readonly BindableProperty ColorHexProperty =
        BindableProperty.Create(
            nameof(ColorHex),
            typeof(string),
            typeof(BorderWithOpacityBackground),
            string.Empty,
            BindingMode.OneWay);

    public BorderWithOpacityBackground()
    {
        CornerRadius = BabySleepTracker.Resources.Dimensions.ContentFrameCorners;
        Padding = BabySleepTracker.Resources.Dimensions.InputLayoutPadding;
    }

    public string ColorHex
    {
        get => (string)GetValue(ColorHexProperty);
        set => SetValue(ColorHexProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        if (propertyName == nameof(ColorHex))
        {
            var color = ColorHelper.SafeParse(ColorHex);

            Color lightNormal, darkNormal;
            // A transparent parse result falls back to the theme input colors instead of an
            // invisible tint.
            if (ColorHelper.IsTransparent(color))
            {
                lightNormal = BabySleepTracker.Resources.Colors.InputLight;
                darkNormal = BabySleepTracker.Resources.Colors.InputDark;
            }
            else
            {
                // The same color at two fixed alpha values, with the higher value of 48 for the
                // dark theme.
                lightNormal = color.WithAlpha(24);
                darkNormal = color.WithAlpha(48);
            }

            // Both variants are registered so the normal color follows app theme changes without
            // this handler running again.
            this.SetAppThemeColor(NormalColorProperty, lightNormal, darkNormal);
        }

        // Every property change, ColorHex included, is still passed to the base handler.
        base.OnPropertyChanged(propertyName);
    }
}
