/*
 * Builds the quick-actions settings page from its compiled XAML, adds a back button on iOS only,
 * then hands the root grid to the inherited banner placement.
 */
using BabySleepTracker.Areas.Settings.ViewModels;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickActionsSettingsPage : PageWithBanner
    {
        public QuickActionsSettingsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // This must follow InitializeComponent, because grdRoot is only assigned once the XAML
            // loads.
            LocateBanner(grdRoot, 1);
        }
    }
}
