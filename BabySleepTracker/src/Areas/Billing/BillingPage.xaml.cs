/*
 * Loads the billing page from its markup and, only when running on iOS, adds a back button
 * afterwards.
 */
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Billing
{
    public partial class BillingPage : SleepTrackerPage
    {
        public BillingPage()
        {
            InitializeComponent();

            // On other platforms this constructor adds no back button.
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
        }
    }
}
