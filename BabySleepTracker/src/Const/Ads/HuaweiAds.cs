/*
 * Gives Huawei banner and rewarded ad identifiers, returning fixed test identifiers whenever
 * App.IsDebug is true and release identifiers otherwise.
 */
namespace BabySleepTracker.Const.Ads
{
    public static class HuaweiAds
    {
        public static string BannerId => App.IsDebug
            ? "testw6vs28auh3"
            : "<HUAWEI_BANNER_ID>";
        public static string RewardedId => App.IsDebug
            ? "testx9dtjwj8hp"
            : "<HUAWEI_REWARDED_ID>";
    }
}
