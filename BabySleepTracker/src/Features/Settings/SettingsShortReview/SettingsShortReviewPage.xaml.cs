/*
 * Builds a settings page that adds its own back button only on iOS and places the shared banner
 * inside its root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsShortReview
{
    public partial class SettingsShortReviewPage : PageWithBanner
    {
        public SettingsShortReviewPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // grdRoot comes from the XAML markup and is set by InitializeComponent, so this call
            // must stay after it.
            LocateBanner(grdRoot, 1);
        }
    }
}
