/*
 * Loads the diagnostics settings page from its XAML and, only on iOS, adds a back button through
 * an extension method.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Settings.SystemLog
{
    public partial class DiagnosticsPage : SleepTrackerPage
    {
        public DiagnosticsPage()
        {
            InitializeComponent();

            // Other platforms get no back button from this constructor.
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
        }
    }
}
