/*
 * Sealed banner variant with no members of its own, so only its type sets it apart from other
 * AdvBannerBase subclasses.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Ads
{
    public sealed class AdvBannerSecondary : AdvBannerBase
    {
        public AdvBannerSecondary(string adUnitId, Color colorLight, Color colorDark)
            : base(adUnitId, colorLight, colorDark)
        {
        }
    }
}
