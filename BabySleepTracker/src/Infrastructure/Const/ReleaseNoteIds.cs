/*
 * Names the two billing-help release-note entries, one per platform.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class ReleaseNoteIds
    {
        public static string BillingHelpIos => "billing_ios";
        public static string BillingHelpDroid => "billing_droid";
    }
}
