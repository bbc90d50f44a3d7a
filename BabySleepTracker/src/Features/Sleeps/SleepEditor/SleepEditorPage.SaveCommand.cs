/*
 * Pulls the save command from an optional sleep editor view model, paired with a flag telling
 * whether a view model was there.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Pages;
using NodaTime;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepEditor
{
    public partial class SleepEditorPage : PageWithBanner
    {
        private static (ICommand Command, bool) GetSaveCommand(SleepEditorViewModel? vm)
        {
            if (vm is { } vmX)
                return (vmX.SaveCommand, true);
            // With a null view model, default yields a null command and false.
            return default;
        }
    }
}
