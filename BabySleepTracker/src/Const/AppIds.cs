/*
 * Holds the app's store identifiers; AppGalleryId is a full web address, while the other two are
 * bare identifiers.
 */
namespace BabySleepTracker.Const
{
    public static class AppIds
    {
        public static string AppStoreId => "<APP_STORE_APP_ID>";
        public static string GooglePlayId => "<GOOGLE_PLAY_PACKAGE_ID>";
        public static string AppGalleryId => "https://appgallery.huawei.ru/#/app/<APPGALLERY_APP_ID>";
    }
}
