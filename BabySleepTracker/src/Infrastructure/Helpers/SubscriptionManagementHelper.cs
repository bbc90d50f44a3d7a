/*
 * Sends the user to manage the app's subscription, choosing the destination by the store passed
 * in.
 */
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Models.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class SubscriptionManagementHelper
    {
        /// <summary>
        /// AppStore and GooglePlay open a web page through the system launcher. AppGallery calls
        /// the billing service from DependencyService instead, and any other store value does
        /// nothing.
        /// </summary>
        public static async Task OpenSubscriptionPageAsync(StoreEnum store)
        {
            if (store == StoreEnum.AppStore)
            {
                await Launcher.OpenAsync("https://apps.apple.com/account/subscriptions");
                return;
            }

            if (store == StoreEnum.GooglePlay)
            {
                await Launcher.OpenAsync("https://play.google.com/store/account/subscriptions");
            }
            else if (store == StoreEnum.AppGallery)
            {
                var hmsService = DependencyService.Get<IHmsBillingService>();
                hmsService.OpenSubscriptionsManagement();
            }
            
        }
    }
}
