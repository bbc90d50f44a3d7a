/*
 * Page constructor loads the XAML layout, adds a back button on iOS, hands the root grid to the
 * banner placement and pads the content stack.
 */
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Events.EventExcelExport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventExcelExportPage : PageWithBanner
    {
        public EventExcelExportPage()
        {
            InitializeComponent();

            // Other platforms get no back button from this constructor.
            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);

            // Runs after InitializeComponent, because the named XAML elements are only assigned
            // once the layout has loaded.
            stkContent.Padding = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
