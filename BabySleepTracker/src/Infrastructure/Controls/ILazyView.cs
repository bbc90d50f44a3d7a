/*
 * Describes a view whose content is created on demand by LoadView, with IsLoaded reporting whether
 * that has happened.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public interface ILazyView
    {
        View Content { get; set; }
        Color AccentColor { get; }
        bool IsLoaded { get; }

        void LoadView();
    }
}
