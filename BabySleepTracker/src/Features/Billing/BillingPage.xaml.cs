/*
 * Builds the billing page from its compiled XAML layout and, only when running on iOS, adds a back
 * button to it.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Billing
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillingPage : SleepTrackerPage
    {
        public BillingPage()
        {
            // Runs first so the XAML-defined content is in place before any iOS-only button is
            // added.
            InitializeComponent();

            if(DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
        }
    }
}
