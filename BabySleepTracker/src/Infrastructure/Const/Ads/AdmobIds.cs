/*
 * Returns AdMob unit ids for banner, interstitial and rewarded ads, picking the id by platform.
 */
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Const.Ads
{
    public static class AdmobIds
    {
        public static string BannerId
        {
            get
            {
                // Every platform other than iOS gets the Android id.
                if (!DeviceHelper.IsIos)
                    return "ADMOB_BANNER_ID_ANDROID";

                return "ADMOB_BANNER_ID_IOS";
            }
        }

        /// <summary>
        /// The same choice is made through OnPlatform, with the iOS-named id passed first.
        /// </summary>
        public static string InterstitialKey => DeviceHelper.OnPlatform("ADMOB_INTERSTITIAL_ID_IOS",
                                                                        "ADMOB_INTERSTITIAL_ID_ANDROID");

        public static string RewardedId
        {
            get
            {
                // As for the banner, only iOS gets the iOS id.
                if (!DeviceHelper.IsIos)
                    return "ADMOB_REWARDED_ID_ANDROID";

                return "ADMOB_REWARDED_ID_IOS";
            }
        }
    }
}
