/*
 * Sends the user to subscription management for the given store: Apple and Google open their
 * account subscription pages through Launcher, and every other StoreEnum value goes to the
 * platform's IHmsBillingService.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BabySleepTracker.Data.Models.Enums;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class SubscriptionHelper
    {
        public static async Task OpenSubscriptionPageAsync(StoreEnum store)
        {
            if (store == StoreEnum.Apple)
                await Launcher.OpenAsync("https://apps.apple.com/account/subscriptions");
            else if (store == StoreEnum.Google)
                await Launcher.OpenAsync("https://play.google.com/store/account/subscriptions");
            else
                DependencyService.Get<PlatformServices.IHmsBillingService>().OpenSubscriptionsManagement();
        }
    }
}
