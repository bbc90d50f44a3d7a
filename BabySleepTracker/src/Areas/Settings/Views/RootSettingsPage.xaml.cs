/*
 * Builds the settings root page from compiled XAML, adds a back button on iOS only, then places
 * the banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootSettingsPage
        : PageWithBanner
    {
        public RootSettingsPage()
        {
            // Must run first, because it assigns grdRoot, which LocateBanner uses below.
            InitializeComponent();
            
            if (Infrastructure.Helpers.DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);
        }
    }
}
