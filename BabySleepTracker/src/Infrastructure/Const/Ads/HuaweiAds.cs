/*
 * Returns Huawei ad unit ids for banner and rewarded ads, using fixed test ids while App.IsDebug
 * is set.
 */
namespace BabySleepTracker.Infrastructure.Const.Ads
{
    public static class HuaweiAds
    {
        public static string BannerId
        {
            get
            {
                // Release builds take the production id.
                if (!App.IsDebug)
                    return "HUAWEI_BANNER_ID";

                return "testw6vs28auh3";
            }
        }

        public static string RewardedId
        {
            get
            {
                if (!App.IsDebug)
                    return "HUAWEI_REWARDED_ID";

                return "testx9dtjwj8hp";
            }
        }
    }
}
