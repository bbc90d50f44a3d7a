/*
 * Reads two layout sizes from the application resources once, when the class is first used, and
 * keeps them.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Resources;

public static class Dimensions
{
    public static float ContentFrameCorners { get; } = (float)Application.Current.Resources["ContentFrameCorners"];
    
    public static Thickness InputLayoutPadding { get; } = (Thickness)Application.Current.Resources["InputLayoutPadding"];
}
