/*
 * Code-behind for the ratio report settings page: it builds the compiled XAML layout, adds a
 * custom back button only on iOS, then places the banner in the root grid.
 */
using BabySleepTracker.Features.Settings.SettingsRatioReport;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BabySleepTracker.Infrastructure.Extensions.ContentPageExtensions;
using LocalizedResources = BabySleepTracker.Resources.LocalizedResources;

namespace BabySleepTracker.Features.Settings.SettingsRatioReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsRatioReportPage : PageWithBanner
    {

        public SettingsRatioReportPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // This runs after InitializeComponent so that grdRoot, a field the compiled XAML
            // assigns, is already set.
            LocateBanner(grdRoot, 1);
        }
    }
}
