/*
 * Two states of the billing page: Default or Error.
 */
namespace BabySleepTracker.Areas.Billing.Models
{
    public enum BillingPageStateEnum
    {
        Default,
        Error
    }
}
