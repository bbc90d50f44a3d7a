/*
 * Maps purchasable products to store product identifiers. The full-version purchase resolves per
 * platform, while each subscription uses one identifier on both platforms.
 */
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Const
{
    public static class BillingIds
    {
        /// <summary>
        /// The old and current full-version products share the iOS identifier and differ only on
        /// Android.
        /// </summary>
        public static string SleepTrackerFullVersionOld => DeviceHelper.OnPlatform(
            ios: IosFullVersionPurchase,
            android: AndroidFullVersionPurchase);

        public static string SleepTrackerFullVersion => DeviceHelper.OnPlatform(
            ios: IosFullVersionPurchase,
            android: AndroidFullVersion2Purchase);
        
        private static string IosFullVersionPurchase => "babyDream_no_ads";

        private static string AndroidFullVersionPurchase => "babydream_no_ads";
        public static string AndroidFullVersion2Purchase => "babysleeptracker_fullversion";

        /// <summary>
        /// Version54Migration compares purchase rows against these two subscription identifiers.
        /// </summary>
        public static string MonthWithStatsSubscription => "sub_month_1";
        public static string MonthWithStatsAndWidgetSubscription => "sub_month_1_new";
    }
}
