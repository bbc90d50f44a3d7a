/*
 * Defines banner ad views that carry an ad unit id and a background color that follows the app's
 * light or dark theme. The two sealed subclasses add nothing to the base and differ only in type.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Ads
{
    public abstract class AdvBannerBase : View
    {
        protected AdvBannerBase(string adUnitId, Color colorLight, Color colorDark)
        {
            AdUnitId = adUnitId;
            // SetAppThemeColor switches the background between colorLight and colorDark whenever
            // the app theme changes.
            this.SetAppThemeColor(BackgroundColorProperty, colorLight, colorDark);
        }

        public string AdUnitId { get; }
    }

    public sealed class AdvBannerPrimary : AdvBannerBase
    {
        // #### Life circle

        public AdvBannerPrimary(string adUnitId, Color colorLight, Color colorDark) : base(adUnitId, colorLight, colorDark)
        {
        }
    }

    public sealed class AdvBannerSecondary : AdvBannerBase
    {
        // #### Life circle
        public AdvBannerSecondary(string adUnitId, Color colorLight, Color colorDark) : base(adUnitId, colorLight, colorDark)
        {
        }
    }
}
