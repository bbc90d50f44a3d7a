/*
 * Holds the options for one toast message, and IsLong defaults to true.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.PlatformServices;

public sealed class ToastConfig
{
    public string Text { get; set; }
    public bool IsLong { get; set; } = true;
    public Color TextColor { get; set; }
    public Color BackgroundColor { get; set; }
}
