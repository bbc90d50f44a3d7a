/*
 * Shows the ad banner only when there is a network connection and the app is the free version; a
 * null banner is left untouched.
 */
using BabySleepTracker.Infrastructure.Controls.Ads;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class AdmobBannerHelper
{
    public static void CheckBannerVisibility(AdvBannerBase banner)
    {
        if (banner is not null)
        {
            var hasConnection = NetworkHelper.HasConnection;
            if (hasConnection)
            {
                hasConnection = DeviceHelper.OnPlatform(AppFeatures.IsFreeVersion, AppFeatures.IsFreeVersion);
            }

            banner.IsVisible = hasConnection;
        }
    }
}
