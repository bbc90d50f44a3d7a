/*
 * Builds the About page from its compiled XAML, adds a back button only on iOS, and then places
 * the banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LocalizedResources = BabySleepTracker.Resources.LocalizedResources;

namespace BabySleepTracker.Features.About
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : PageWithBanner
    {
        public AboutPage()
        {
            InitializeComponent();
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            // This must run after InitializeComponent, because that call assigns grdRoot from the
            // XAML.
            LocateBanner(grdRoot, 1);
        }
    }
}
