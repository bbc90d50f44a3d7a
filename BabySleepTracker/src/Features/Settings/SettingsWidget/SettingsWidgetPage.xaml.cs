/*
 * Settings page that loads its XAML, then hands element grd and 3 to the inherited LocateBanner.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsWidget;

public partial class SettingsWidgetPage : PageWithBanner
{
	public SettingsWidgetPage()
	{
		InitializeComponent();
		// Must follow InitializeComponent, which assigns grd from the XAML.
		LocateBanner(grd, 3);
	}
}
