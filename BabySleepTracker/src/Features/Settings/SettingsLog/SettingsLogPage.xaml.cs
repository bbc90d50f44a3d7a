/*
 * Builds the compiled XAML page for the daily log view and, on iOS only, adds a custom back
 * button.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsLogPage
    {
        public SettingsLogPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the XAML-declared content already exists.
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
        }
    }
}
