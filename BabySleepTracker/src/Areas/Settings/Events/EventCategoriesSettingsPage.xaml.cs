/*
 * Sets up the event categories settings page once its XAML loads: adds a back button on iOS only,
 * places the banner in the root grid and spaces the bottom action button.
 */
using BabySleepTracker.Areas.Settings.Cells;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Events
{
    public partial class EventCategoriesSettingsPage : PageWithBanner
    {
        public EventCategoriesSettingsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // These calls must follow InitializeComponent, which assigns grdRoot and btnAction
            // from the XAML.
            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
