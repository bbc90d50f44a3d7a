/*
 * Billing settings page that, on iOS only, adds a back button when a shared static flag asks for
 * one, then clears the flag.
 */
using XamarinForms.Core.Extensions;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.Billing
{
    public partial class BillingSettingsPage : SleepTrackerPage
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the page.
        /// </summary>
        public static bool WithBackButton { get; set; } = false;

        public BillingSettingsPage()
        {
            InitializeComponent();

            if (XamarinForms.Core.Helpers.DeviceHelper.IsIos && WithBackButton)
            {
                // Cleared first so the request applies to only the next page built.
                WithBackButton = false;
                this.CreateBackButton();
            }
        }
    }
}
