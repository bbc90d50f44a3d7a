/*
 * A popup exposes a command that dismisses it.
 */
using System.Windows.Input;

namespace BabySleepTracker.Infrastructure.Controls.Popups
{
    public interface IPopup
    {
        ICommand DismissCommand { get; }
    }
}
