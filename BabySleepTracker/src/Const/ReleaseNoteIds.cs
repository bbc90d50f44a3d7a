/*
 * Unique identifiers for the billing-help release notes that Version53Migration inserts.
 */
namespace BabySleepTracker.Const
{
    public static class ReleaseNoteIds
    {
        public static string BillingHelpIos => "billing_ios";

        public static string BillingHelpDroid => "billing_droid";
    }
}
