/*
 * Sets up the sleep export page after its XAML loads: adds a back button on iOS only, places the
 * banner in grdRoot and pads stkContent.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport
{
    public partial class SleepExcelExportPage : PageWithBanner
    {
        public SleepExcelExportPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            // Padding is computed per page by PageHelper, presumably to keep content clear of a
            // bottom button.
            stkContent.Padding = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
