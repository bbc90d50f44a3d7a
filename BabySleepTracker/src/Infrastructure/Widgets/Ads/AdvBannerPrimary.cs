/*
 * Sealed banner variant with no members of its own, so only its type sets it apart from other
 * AdvBannerBase subclasses.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Ads
{
    public sealed class AdvBannerPrimary : AdvBannerBase
    {
        public AdvBannerPrimary(string adUnitId, Color colorLight, Color colorDark)
            : base(adUnitId, colorLight, colorDark)
        {
        }
    }
}
