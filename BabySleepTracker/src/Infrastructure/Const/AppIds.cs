/*
 * Holds fixed store identifiers: an App Store id, a Google Play package id and an AppGallery page
 * link.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class AppIds
    {
        // properties
        public static string AppStoreId => "APP_STORE_ID";
        public static string GooglePlayId => "GOOGLE_PLAY_PACKAGE_ID";
        public static string AppGalleryId => "https://appgallery.huawei.ru/#/app/APP_GALLERY_ID";
    }
}
