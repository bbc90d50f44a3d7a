/*
 * Changes the status bar color to match a content background color.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IStatusBarService
    {
        void ChangeColor(Color contentBackgroundColor);
    }
}
