/*
 * Loads the adviser list page from its XAML, adds a back button only on iOS, then places the
 * banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Advisers.List.Pages
{
	public partial class AdviserListPage : PageWithBanner
	{
		public AdviserListPage()
		{
			InitializeComponent();

			if (DeviceHelper.IsIos)
			{
				this.CreateBackButton();
			}

			LocateBanner(grdRoot, 1);
		}
	}
}
