/*
 * Builds the sleep settings page from its XAML, adds a back button on iOS, then hands the root
 * grid to the banner logic.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BabySleepTracker.Infrastructure.Helpers.DeviceHelper;

namespace BabySleepTracker.Areas.Settings.Sleeps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepsSettingsPage : PageWithBanner
    {
        public SleepsSettingsPage()
        {
            InitializeComponent();

            if (IsIos)
                ContentPageExtensions.CreateBackButton(this);

            // grdRoot is assigned by InitializeComponent, so this call must come after it.
            LocateBanner(grdRoot, 1);
        }
    }
}
