/*
 * Exposes what a touchable layout needs for touch feedback: a busy flag, the resting color, a
 * background color and a command with its parameter.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Layouts.Helpers
{
    public interface ITouchableLayout
    {
        bool IsBusy { get; set; }
        Color NormalColor { get; }
        /// <summary>
        /// BackgroundColor is set-only here, so touch feedback can change it but cannot read it
        /// back.
        /// </summary>
        Color BackgroundColor { set; }
        ICommand Command { get; }
        object CommandParameter { get; }
    }
}
