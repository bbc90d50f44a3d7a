/*
 * Builds the notifications page from its XAML layout, adds a back button on iOS only, stores the
 * newest instance in Current and places the banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Notifications.List.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NotificationsListPage : PageWithBanner
{
    public static Page Current { get; private set; }

    public NotificationsListPage()
    {
        InitializeComponent();
        
        if (DeviceHelper.IsIos)
        {
            this.CreateBackButton();
        }

        Current = this;
        // Row 3 is the last Auto-height row of grdRoot and the XAML places nothing there, so the
        // banner sits below the tabs and the switched content.
        LocateBanner(grdRoot, 3);
    }
}
