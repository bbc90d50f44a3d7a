/*
 * Code-behind for the adviser list page, which builds its XAML and then places the page banner
 * inside the root grid.
 */
using BabySleepTracker.Areas.Adviser.AdviserList.Infrastructure;
using BabySleepTracker.Areas.Adviser.AdviserList.ViewModels;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Adviser.AdviserList.Pages
{
    public partial class AdviserListPage : PageWithBanner
    {
        public AdviserListPage()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because grdRoot exists only once the XAML
            // has loaded.
            LocateBanner(grdRoot, 1);
        }
    }
}
