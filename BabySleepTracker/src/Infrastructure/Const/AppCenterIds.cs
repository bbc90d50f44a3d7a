/*
 * Supplies App Center key strings per platform; the Android key is chosen from the store this
 * build is published to.
 */
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Const
{
    public static class AppCenterIds
    {
        // properties
        public static string AppleKey => "ios=APPCENTER_IOS_SECRET;";

        /// <summary>
        /// Evaluated on every read, so it follows the current StoreForPublish; any store other than
        /// RuStore or AppGallery gets the default key.
        /// </summary>
        public static string DroidKey => AppPreferences.StoreForPublish switch
        {
            StoreEnum.RuStore => "android=APPCENTER_ANDROID_RUSTORE_SECRET;",
            StoreEnum.AppGallery => "android=APPCENTER_ANDROID_APPGALLERY_SECRET;",
            _ => "android=APPCENTER_ANDROID_SECRET;"
        };
    }
}
