/*
 * Code-behind for the FAQ page: it builds the XAML layout, adds a back button on iOS only, then
 * positions the banner.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Faq.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FaqPage : PageWithBanner
{
    public FaqPage()
    {
        InitializeComponent();
        if (DeviceHelper.IsIos)
        {
            this.CreateBackButton();
        }
        // Runs after InitializeComponent, which assigns grdRoot.
        LocateBanner(grdRoot, 1);
    }
}
