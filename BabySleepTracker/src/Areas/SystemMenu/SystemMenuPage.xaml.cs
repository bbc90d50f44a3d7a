/*
 * Loads the page markup, then passes its root grid to the inherited banner placement.
 */
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.SystemMenu
{
    [Xamarin.Forms.Xaml.XamlFilePath("Areas/SystemMenu/SystemMenuPage.xaml")]
    public partial class SystemMenuPage : PageWithBanner
    {       
        public SystemMenuPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates grdRoot; 1 is a zero-based row
            // index.
            LocateBanner(grdRoot, 1);          
        }
    }
}
