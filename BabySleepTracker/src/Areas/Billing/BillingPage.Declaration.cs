using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.Billing
{
    public partial class BillingPage : SleepTrackerPage
    {
    }
}
