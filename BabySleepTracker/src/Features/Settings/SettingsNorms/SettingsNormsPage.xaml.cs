/*
 * Builds the norms settings page from its XAML and, on iOS only, adds a back button through the
 * CreateBackButton extension.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Settings.SettingsNorms
{
    public partial class SettingsNormsPage : PageWithBanner
    {
        public SettingsNormsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
        }
    }
}
