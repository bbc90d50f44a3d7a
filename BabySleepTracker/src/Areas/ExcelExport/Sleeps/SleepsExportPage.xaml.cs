/*
 * Sets up the export page by loading its XAML, adding a back button on iOS only, placing the
 * banner in the root grid and setting the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps
{
    [XamlFilePath("Areas/ExcelExport/Sleeps/SleepsExportPage.xaml")]
    public partial class SleepsExportPage : PageWithBanner
    {
        public SleepsExportPage()
        {
            // Must run first, because the later steps use grdRoot and btnAction, which come from
            // the XAML.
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
