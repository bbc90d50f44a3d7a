/*
 * Stores the current time as the last rewarded-advertisement moment in app preferences, then
 * broadcasts a message so listeners can update banner visibility.
 */
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class RewardedAdvertisementHelper
    {
        public static void SaveRewardedState()
        {
            AppPreferences.LastAdvDate = NodaTimeHelper.Now;

            EventAggregator.SendMessage(new BannerUpdateVisibilityMessage());
        }
    }
}
