/*
 * Code-behind that builds the page from its XAML, adds a back button on iOS only, then hands the
 * root grid to the banner placement.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsDateAndTime
{
    public partial class DateTimeSettingsPage : PageWithBanner
    {
        public DateTimeSettingsPage()
        {
            // Runs first because it creates grdRoot, which LocateBanner needs.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);
        }
    }
}
