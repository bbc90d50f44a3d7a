/*
 * Returns the Yandex banner unit id: a demo id in debug builds, and otherwise the id for the store
 * named by AppPreferences.StoreForPublish.
 */
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Const.Ads
{
    public static class YandexIds
    {
        public static string BannerId
        {
            get
            {
                string id;
                // Debug takes precedence over the store setting, so a debug build gets the demo id
                // for every store.
                if (App.IsDebug)
                    id = "demo-banner-yandex";
                else
                    id = AppPreferences.StoreForPublish switch
                    {
                        StoreEnum.AppStore => AppStore,
                        StoreEnum.GooglePlay => GooglePlay,
                        StoreEnum.AppGallery => AppGallery,
                        StoreEnum.RuStore => RuStore,
                        _ => string.Empty,
                    };
                // A store value outside the four listed arms yields string.Empty.
                return id;
            }
        }

        private static string AppStore => "YANDEX_BANNER_ID_APPSTORE";
        private static string GooglePlay => "YANDEX_BANNER_ID_GOOGLEPLAY";
        private static string AppGallery => "YANDEX_BANNER_ID_APPGALLERY";
        private static string RuStore => "YANDEX_BANNER_ID_RUSTORE";

    }
}
