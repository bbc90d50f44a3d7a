/*
 * Builds the chart settings page from its XAML, adds a back button on iOS only, then places the
 * banner in the root grid.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsChart
{
    using Infrastructure.Extensions;
    using Infrastructure.Helpers;
    using Infrastructure.Pages;

    /// <summary>
    /// Page of Settings App
    /// </summary>
    public partial class ChartSettingsPage : PageWithBanner
    {
        public ChartSettingsPage()
        {
            this.InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            // Runs after InitializeComponent, which creates grdRoot from the XAML.
            this.LocateBanner(this.grdRoot, 1);
        }
    }
}
