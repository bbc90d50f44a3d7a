/*
 * Identifies the app store, numbered from zero with GooglePlay first.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum StoreEnum
    {
        GooglePlay = 0,
        AppGallery,
        AppStore,
        RuStore
    }
}
