/*
 * Widget settings page code-behind: loads the XAML layout, then passes its grid to LocateBanner.
 */
using Xamarin.Forms;
using BabySleepTracker.Areas.Settings.ViewModels;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Settings.Views
{
	public partial class WidgetSettingsPage
	{
		public WidgetSettingsPage()
		{
			InitializeComponent();

			// Must follow InitializeComponent, which assigns grd from the XAML.
			LocateBanner(grd, 3);
		}
	}
}
