/*
 * Builds the time zone settings page from compiled XAML, adding a back button only on iOS, then
 * placing the banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.DateAndTime
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeZoneSettingsPage : PageWithBanner
    {
        public TimeZoneSettingsPage()
		{
			// Must run first, because it creates grdRoot, which LocateBanner uses below.
			InitializeComponent();
			if (DeviceHelper.IsIos)
				this.CreateBackButton();

			LocateBanner(grdRoot, 1);
		}
    }
}
