/*
 * Sets up the export page after its XAML loads: adds a back button on iOS, puts the banner in grid
 * row 1 between the scrolling form and the bottom button, and spaces that button.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.ExcelExport.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsExportPage : PageWithBanner
    {
        public EventsExportPage()
        {
            // Must run first, because it creates grdRoot and btnAction, which are used below.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
