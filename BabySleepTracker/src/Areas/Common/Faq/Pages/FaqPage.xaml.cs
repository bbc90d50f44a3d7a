/*
 * Builds the page's XAML content, then hands its root grid and the value 1 to the inherited
 * LocateBanner.
 */
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Common.Faq.Pages
{
    public partial class FaqPage : PageWithBanner
    {
        public FaqPage()
        {
            InitializeComponent();
            LocateBanner(grdRoot, 1);
        }
    }
}
