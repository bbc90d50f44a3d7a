/*
 * Code-behind for the startup loading page; its layout and view-model binding are declared in the
 * XAML.
 */
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.AppStartup.Loader
{
    public partial class LoaderPage : SleepTrackerPage
    {
        public LoaderPage()
        {
            // Builds the XAML-declared layout; without this call the page shows nothing.
            InitializeComponent();
        }

        public static string SleepFromWidgetKey => "SleepFromWidgetKey";
    }
}
