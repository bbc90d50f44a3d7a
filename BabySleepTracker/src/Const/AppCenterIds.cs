/*
 * Builds App Center app secret strings in the platform=value; form: the iOS string is fixed, and
 * the Android string is chosen by publishing store.
 */
using BabySleepTracker.Data.Infrastructure;
using BabySleepTracker.Data.Models.Enums;

namespace BabySleepTracker.Const
{
    public static class AppCenterIds
    {
        public static string AppleKey => "ios=<APPCENTER_IOS_SECRET>;";

        public static string DroidKey
        {
            get
            {
                // AppGallery and RuStore get their own secrets; every other store, AppStore
                // included, falls through to the Google Play secret.
                return Data.Infrastructure.Settings.AppSettings.StoreForPublish switch
                {
                    StoreEnum.AppGallery => "android=<APPCENTER_APPGALLERY_SECRET>;",
                    StoreEnum.RuStore => "android=<APPCENTER_RUSTORE_SECRET>;",
                    _ => "android=<APPCENTER_GOOGLEPLAY_SECRET>;"
                };
            }
        }
    }
}
