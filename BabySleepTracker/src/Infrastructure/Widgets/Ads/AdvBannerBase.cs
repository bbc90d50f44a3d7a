/*
 * Base view for ad banners that keeps the ad unit id and sets a background color following the
 * app's light or dark theme.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Ads
{
    public abstract class AdvBannerBase : View
    {
        protected AdvBannerBase(string adUnitId, Color colorLight, Color colorDark)
        {
            AdUnitId = adUnitId;
            this.SetAppThemeColor(BackgroundColorProperty, colorLight, colorDark);
        }

        public string AdUnitId { get; }
    }
}
