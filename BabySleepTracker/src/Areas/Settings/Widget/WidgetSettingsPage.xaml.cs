/*
 * Builds the widget settings page from its XAML and hands the inherited banner its place in the
 * page's grid.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Cells;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Widget
{
    public partial class WidgetSettingsPage : PageWithBanner
    {
        public WidgetSettingsPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the grd field is only set once the XAML has
            // loaded.
            LocateBanner(grd, 3);
        }
    }
}
