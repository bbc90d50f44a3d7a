/*
 * Supplies AdMob banner, interstitial and rewarded unit identifiers, picking the iOS or Android
 * value anew on every property read.
 */
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Const.Ads
{
    public static class AdmobIds
    {
        public static string BannerId => DeviceHelper.IsIos
            ? "<ADMOB_IOS_BANNER_ID>"
            : "<ADMOB_ANDROID_BANNER_ID>";

        /// <summary>
        /// Chooses through DeviceHelper.OnPlatform with named iOS and Android arguments rather than
        /// a ternary on IsIos.
        /// </summary>
        public static string InterstitialKey => DeviceHelper.OnPlatform(
            ios: "<ADMOB_IOS_INTERSTITIAL_ID>",
            android: "<ADMOB_ANDROID_INTERSTITIAL_ID>");

        public static string RewardedId => DeviceHelper.IsIos
            ? "<ADMOB_IOS_REWARDED_ID>"
            : "<ADMOB_ANDROID_REWARDED_ID>";
    }
}
