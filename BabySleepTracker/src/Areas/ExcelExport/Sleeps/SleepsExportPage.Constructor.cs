using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.ExcelExport.Sleeps;

public partial class SleepsExportPage : PageWithBanner
{
    public SleepsExportPage()
    {
        InitializeComponent();

        BindingContext = new SleepsExportViewModel();
    }
}
