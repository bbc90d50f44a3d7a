/*
 * Builds the menu page from its compiled XAML, then has the inherited banner placed inside the
 * root grid.
 */
using BabySleepTracker.Features.Settings;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : PageWithBanner
    {
        public MenuPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which assigns grdRoot from the XAML.
            LocateBanner(grdRoot, 1);
        }
    }
}
