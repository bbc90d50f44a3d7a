/*
 * Builds the page from its XAML, adds a back button on iOS only, then hands its root grid and the
 * value 1 to LocateBanner.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsUserProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SyncSettingsPage : PageWithBanner
    {
        public SyncSettingsPage()
        {
            // Must run first, because grdRoot is only assigned from the XAML here.
            InitializeComponent();
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            LocateBanner(grdRoot, 1);
        }
    }
}
