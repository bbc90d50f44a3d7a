/*
 * Sets up the places settings page: loads its XAML, adds a back button on iOS only, places the
 * banner in the root grid and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.Settings.Views
{
    public partial class PlacesSettingsPage : PageWithBanner
    {
        public PlacesSettingsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);
            // This runs after InitializeComponent, which creates the named btnAction element.
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
