using BabySleepTracker.Infrastructure.Controls.Renderers;

namespace BabySleepTracker.Infrastructure.Controls;

/// <summary>
/// Это заменитель Frame бывший Xamarin.CommunityToolkit.UI.Views.MaterialFrame, но не имеющий стилей Material.
/// Это просто альтернатива в случаях если нет необходимости в стилях Material и HasShadow не действует корректно!
/// </summary>
public class Border2 : CustomFrame
{
    /// <summary>
    /// Like Border, but built on CustomFrame and with no CornerRadius set.
    /// </summary>
    public Border2()
    {
        HasShadow = false;
        Padding = new Xamarin.Forms.Thickness(0);
        IsClippedToBounds = true;
        BackgroundColor = Xamarin.Forms.Color.Transparent;
    }
}

/// <summary>
/// A plain Frame with no shadow, padding or background. Content is clipped to the frame's bounds.
/// </summary>
public class Border: Xamarin.Forms.Frame
{
    public Border()
    {
        CornerRadius = 0;
        HasShadow = false;
        Padding = new Xamarin.Forms.Thickness(0);
        IsClippedToBounds = true;
        BackgroundColor = Xamarin.Forms.Color.Transparent;
    }
}
