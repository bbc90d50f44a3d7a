/*
 * Resolves the Yandex banner identifier from the store the build is published to, and returns a
 * demo identifier in debug builds; the per-store values are private, so callers only see BannerId.
 */
using BabySleepTracker.Data.Models.Enums;

namespace BabySleepTracker.Const.Ads
{
    public static class YandexIds
    {
        public static string BannerId
        {
            get
            {
                if (App.IsDebug)
                    return "demo-banner-yandex";

                // Any StoreForPublish value outside the four listed stores yields an empty string
                // rather than an exception.
                return Data.Infrastructure.Settings.AppSettings.StoreForPublish switch
                {
                    StoreEnum.AppStore => AppStore,
                    StoreEnum.GooglePlay => GooglePlay,
                    StoreEnum.AppGallery => AppGallery,
                    StoreEnum.RuStore => RuStore,
                    _ => string.Empty
                };
            }
        }

        private static string AppStore => "<YANDEX_APPSTORE_BANNER_ID>";

        private static string GooglePlay => "<YANDEX_GOOGLEPLAY_BANNER_ID>";

        private static string AppGallery => "<YANDEX_APPGALLERY_BANNER_ID>";

        private static string RuStore => "<YANDEX_RUSTORE_BANNER_ID>";
    }
}
