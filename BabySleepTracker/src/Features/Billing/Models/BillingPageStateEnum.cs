/*
 * Two page states for billing: the normal view or an error.
 */
namespace BabySleepTracker.Features.Billing.Models
{
    public enum BillingPageStateEnum
    {
        Default,
        Error
    }
}
