/*
 * Sets up the settings root page by loading its XAML, adding a back button on iOS only, and
 * handing the root grid to the inherited banner placement.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsRoot
{
    public partial class SettingsRootPage : PageWithBanner
    {
        public SettingsRootPage()
        {
            // Must run first, because it assigns grdRoot, which LocateBanner uses below.
            InitializeComponent();
            
            if (DeviceHelper.IsIos)
                this.CreateBackButton();
            
            LocateBanner(grdRoot, 1);
        }
    }
}
