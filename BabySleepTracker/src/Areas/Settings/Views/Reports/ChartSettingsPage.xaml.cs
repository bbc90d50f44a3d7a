/*
 * Builds the chart settings page from its compiled XAML, adds a back button only on iOS, then
 * places the page's banner within the root grid.
 */
using BabySleepTracker.Areas.Settings.ViewModels.Reports;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Views.Reports
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChartSettingsPage : PageWithBanner
	{
		public ChartSettingsPage()
		{
			InitializeComponent ();

			if (DeviceHelper.IsIos)
				this.CreateBackButton();

			// InitializeComponent assigns grdRoot, so the banner can only be placed after that
			// call.
			LocateBanner(grdRoot, 1);
		}
	}
}
