/*
 * Sets up the events settings page: it loads the compiled XAML, adds a custom back button on iOS
 * only, and then places the inherited banner in the root grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsSettingsPage : PageWithBanner
    {
        public EventsSettingsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // This must follow InitializeComponent, because grdRoot is only assigned when the XAML
            // loads.
            LocateBanner(grdRoot, 1);
        }
    }
}
