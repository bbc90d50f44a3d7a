/*
 * Builds the sleep settings page from its compiled XAML, adds a back button only on iOS, then
 * hands the root grid to the banner base class.
 */
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Settings.SettingsSleeps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepSettingsPage : PageWithBanner
    {
        public SleepSettingsPage()
        {
            // Must run first, because grdRoot is created here and LocateBanner needs it.
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);
        }
    }
}
