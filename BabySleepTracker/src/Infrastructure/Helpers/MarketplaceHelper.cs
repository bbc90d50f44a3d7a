/*
 * Sends the user to the app's store listing to rate it. At one fixed launch count it also asks for
 * a review, using either the native review flow or a confirmation followed by the store's web
 * page, depending on the platform and the configured publishing store.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Plugin.StoreReview;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class MarketplaceHelper
    {
        public static async Task RateAsync()
        {
            // The iOS check comes first, so on iOS the App Store page opens whatever
            // StoreForPublish holds. Every store other than Google Play and AppGallery falls to
            // the RuStore page, and failures are not caught here.
            if (DeviceHelper.IsIos)
            {
                CrossStoreReview.Current.OpenStoreReviewPage(AppIds.AppStoreId);
            }
            else if (AppPreferences.StoreForPublish == StoreEnum.GooglePlay)
            {
                CrossStoreReview.Current.OpenStoreReviewPage(AppIds.GooglePlayId);
            }
            else if (AppPreferences.StoreForPublish == StoreEnum.AppGallery)
            {
                await Launcher.OpenAsync("https://appgallery.huawei.com/#/app/APPGALLERY_APP_ID");
            }
            else
            {
                await Launcher.OpenAsync("https://www.rustore.ru/catalog/app/RUSTORE_APP_ID");
            }
        }

        public static async Task RequestReviewAsync()
        {
            try
            {
                // Only an open count of exactly 50 goes on, so the request appears on that one
                // launch and not afterwards.
                if (AppPreferences.AppOpenedCount != 50) return;

                if (AppPreferences.StoreForPublish == StoreEnum.AppStore || AppPreferences.StoreForPublish == StoreEnum.GooglePlay)
                {
                    await CrossStoreReview.Current.RequestReview(false);
                }
                else
                {
                    // For the other stores the user must confirm first; if they decline, the
                    // method returns without opening anything.
                    if (!await PopupManager.ShowConfirmationAsync(LocalizedResources.RequestReview_Title,
                        LocalizedResources.RequestReview_Body)) return;

                    if (AppPreferences.StoreForPublish == StoreEnum.AppGallery)
                    {
                        await Launcher.OpenAsync("https://appgallery.huawei.com/#/app/APPGALLERY_APP_ID");
                    }
                    else
                    {
                        await Launcher.OpenAsync("https://www.rustore.ru/catalog/app/RUSTORE_APP_ID");
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so a failed review request never reaches the
                // caller.
                LogService.Current.Error(exception);
            }
        }
    }
}
