/*
 * Sets a plain Frame with no corners, shadow, padding or background, and clipping its content.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets;

public class Border : Frame
{
    public Border()
    {
        CornerRadius = 0;
        HasShadow = false;
        Padding = new Thickness(0);
        IsClippedToBounds = true;
        BackgroundColor = Color.Transparent;
    }
}
