/*
 * Builds an event settings page from its XAML layout, adds a back button only on iOS, then hands
 * the root grid to the banner placement.
 */
using BabySleepTracker.Features.Settings.SettingsEvents;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsEvents.Main;

public partial class EventSettingsPage : PageWithBanner
{
    public EventSettingsPage()
    {
        InitializeComponent();

        if (DeviceHelper.IsIos)
        {
            this.CreateBackButton();
        }
        
        // Runs after InitializeComponent, since grdRoot is only set once the XAML layout has
        // loaded.
        LocateBanner(grdRoot, 1);
    }
}
