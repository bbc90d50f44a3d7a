/*
 * Supplies the store product ids for the one-time full-version purchase and the two subscriptions,
 * choosing between platform ids through DeviceHelper.OnPlatform where the ids differ.
 */
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Const
{
    /// <summary>
    /// Id для покупок каждой платформы
    /// </summary>
    public static class BillingIds
    {
        /// <summary>
        /// Both full-version properties pass the same first, iOS-named id, so they can differ only
        /// in the second, Android-named argument.
        /// </summary>
        public static string SleepTrackerFullVersionOld => DeviceHelper.OnPlatform(IosFullVersionPurchase,
                                                                                   AndroidFullVersionPurchase);

        public static string SleepTrackerFullVersion => DeviceHelper.OnPlatform(IosFullVersionPurchase,
                                                                                AndroidFullVersion2Purchase);

        private static string IosFullVersionPurchase => "babyDream_no_ads";
        private static string AndroidFullVersionPurchase => "babydream_no_ads";
        public static string AndroidFullVersion2Purchase => "babysleeptracker_fullversion";
        /// <summary>
        /// Subscription ids are not switched by platform; the same string is returned everywhere.
        /// </summary>
        public static string MonthWithStatsSubscription => "sub_month_1";
        public static string MonthWithStatsAndWidgetSubscription => "sub_month_1_new";
    }
}
