/*
 * Loads this page's XAML, calls CreateBackButton only on iOS, then hands the root grid to
 * LocateBanner.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Views.Stats
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsSettingsPage : PageWithBanner
    {
        public StatsSettingsPage()
        {
            this.InitializeComponent();
            if (Infrastructure.Helpers.DeviceHelper.IsIos) this.CreateBackButton();
            // Must follow InitializeComponent, since grdRoot is assigned when the XAML loads.
            this.LocateBanner(this.grdRoot, 1);
        }
    }
}
