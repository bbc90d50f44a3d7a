/*
 * Builds the settings backup page from its XAML, adds a back button only on iOS, then hands the
 * root grid to the inherited banner placement.
 */
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Features.Settings.SettingsBackup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsBackupPage : PageWithBanner
    {
        public SettingsBackupPage()
        {
            // This must run first, because it creates grdRoot, which LocateBanner uses below.
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);
        }
    }
}
