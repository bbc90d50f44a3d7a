using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Diagnostics
{
	/// <summary>
	/// Shows the system log entries for a selected date.
	/// </summary>
	[XamlFilePath("Areas/Settings/Diagnostics/DiagnosticsPage.xaml")]
	public partial class DiagnosticsPage : SleepTrackerPage
	{
		public DiagnosticsPage()
		{
			InitializeComponent();

			// iOS has no hardware back button, so the page provides one
			if (DeviceHelper.IsIos)
			{
				this.CreateBackButton();
			}
		}
	}
}
